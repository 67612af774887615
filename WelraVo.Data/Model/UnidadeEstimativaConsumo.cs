/*
 * Enumerates nineteen units in which a consumption estimate can be expressed, with each member's
 * integer value marked beside it.
 */
using System;

namespace WelraVo.Data.Model
{
    /// <summary>
    /// Values are implicit, so inserting a member mid-list shifts every marked value after it.
    /// </summary>
    [Serializable]
    public enum UnidadeEstimativaConsumo
    {
        /* 00 */ PerCapita,
        /* 01 */ PorDormitorio,
        /* 02 */ PorQuartoEmpregada,
        /* 03 */ PorOcupanteEfetivo,
        /* 04 */ PorAluno,
        /* 05 */ PorLeito,
        /* 06 */ PorHospede,
        /* 07 */ PorKgRoupaSeca,
        /* 08 */ PorCavalo,
        /* 09 */ PorRefeicao,
        /* 10 */ PorM2,
        /* 11 */ PorAutomovel,
        /* 12 */ PorCaminhao,
        /* 13 */ PorLugar,
        /* 14 */ PorOperario,
        /* 15 */ PorLitroLeite,
        /* 16 */ PorAnimalAbtido,
        /* 17 */ Sem,
        /* 18 */ LaminaDaguaCmDia,
    }
}
