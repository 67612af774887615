/*
 * Enumerates nine building types, numbered by default from 0, with Manual last at 8.
 */
using System;

namespace WelraVo.Data.Model
{
    [Serializable]
    public enum TipoPredio
    {
        Predio,
        PredioLuxo,
        Residencial,
        ServicoPublico,
        ServicoIndustrial,
        PredioQuartoEmpregada,
        PredioAptZelador,
        Piscina,
        Manual
    }
}
