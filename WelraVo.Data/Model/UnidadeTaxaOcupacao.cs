/*
 * Enumerates three units for an occupancy rate, valued 0 to 2.
 */
using System;

namespace WelraVo.Data.Model
{
    [Serializable]
    public enum UnidadeTaxaOcupacao
    {
        PessoaM2,

        CadeiraM2,

        Pessoa
    }
}
