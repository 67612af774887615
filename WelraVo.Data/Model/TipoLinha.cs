/*
 * Enumerates eight line categories, each with a Description attribute holding its display label.
 */
using System;
using System.ComponentModel;

namespace WelraVo.Data.Model
{
    [Serializable]
    public enum TipoLinha
    {
        /// <summary>
        /// Outros is labelled "Diversos" and, as the first member, is this enum's default value 0.
        /// </summary>
        [Description("Diversos")]
        Outros,
        
        [Description("Esgoto - Tubos e Conexões")]
        EsgotoTubosConexoes,

        [Description("Esgoto - Caixas e Ralos")]
        EsgotoCaixasRalos,

        [Description("Água Fria - Caixa d'Agua")]
        CaixaDAgua,

        [Description("Água Fria/Quente - Soldável")]
        AguaFriaQuenteSoldavel,

        [Description("Água Fria/Quente - Roscável")]
        AguaFriaQuenteRoscavel,

        [Description("Registro e Válvulas")]
        RegistroValvulas,

        [Description("Águas Pluviais e Drenagem")]
        AguasPluviaisDrenagem,
    }
}
