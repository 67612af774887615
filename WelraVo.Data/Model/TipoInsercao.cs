/*
 * Enumerates six insertion kinds, each with a Description attribute holding its display label;
 * Bloco is labelled "Insere" rather than by its name.
 */
using System;
using System.ComponentModel;

namespace WelraVo.Data.Model
{
    [Serializable]
    public enum TipoInsercao
    {
        [Description("Tubo")]
        Tubo,

        [Description("Tubo Flexível")]
        TuboFlexivel,

        [Description("Insere")]
        Bloco,

        [Description("Insere, Move ou Rotaciona")]
        BlocoMoveRotaciona,

        [Description("Tubo Unifilar")]
        TuboUnifilar,

        [Description("Tubo Unifilar Flexível")]
        TuboUnifilarFlexivel,
    }
}
