/*
 * Enumerates thirteen drawing views, each with a Description attribute giving its display label.
 */
using System;
using System.ComponentModel;


namespace WelraVo.Data.Model
{
    [Serializable]
    public enum Vista
    {
        /// <summary>
        /// Superior carries the label "Planta" and, as the first member, is the default value 0.
        /// </summary>
        [Description("Planta")]
        Superior,
        [Description("Inferior")]
        Inferior,
        [Description("Posterior")]
        Posterior,
        [Description("Frontal")]
        Frontal,
        [Description("Lateral Direita")]
        LateralDireita,
        [Description("Lateral Esquerda")]
        LateralEsquerda,
        [Description("Indefinida")]
        Indefinida,
        [Description("Unifilar Z")]
        UnifilarZ,
        [Description("Unifilar Z Invertida")]
        UnifilarZInvertida,
        [Description("Unifilar XY")]
        UnifilarXY,
        [Description("Unifilar ZX")]
        UnifilarZX,
        [Description("Tubo Prumada")]
        TuboPrumada,

        /// <summary>
        /// Vista3D is labelled "3D" and is the last member, at value 12.
        /// </summary>
        [Description("3D")]
        Vista3D
    }
}
