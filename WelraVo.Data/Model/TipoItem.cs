using System;
using System.ComponentModel;

namespace WelraVo.Data.Model
{
    /// <summary>
    /// Kind of an item line, stored by name in ItemLinha.TipoItem. Conexao is value 0, the kind that
    /// a null TipoItem reads as; the four tube kinds make ItemLinha.IsTubo true.
    /// </summary>
    [Serializable]
    public enum TipoItem
    {
        [Description("Conexão")]
        Conexao,

        [Description("Tubo")]
        Tubo,

        [Description("Tubo Unifilar")]
        TuboUnifilar,

        [Description("Tubo Flexível")]
        TuboFlexivel,

        [Description("Tubo Flexível Unifilar")]
        TuboFlexivelUnifilar,
    }
}
