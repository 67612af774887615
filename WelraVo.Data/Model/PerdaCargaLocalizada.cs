/*
 * One table row keyed by an integer external diameter and an inch label, holding one double for
 * each fitting or valve column. The class overrides no equality, so two rows compare by reference
 * even when their Id and values match; the empty constructor leaves every value at zero until the
 * properties are set.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class PerdaCargaLocalizada : IEntityId
    {
        public long Id { get; set; }

        public int DiametroExterno { get; set; }

        public string DiametroPolegada { get; set; }

        public double Joelho90 { get; set; }

        public double Joelho45 { get; set; }

        public double Curva90 { get; set; }

        public double Curva45 { get; set; }

        public double Te90PassagemDireita { get; set; }

        public double Te90SaídaLado { get; set; }

        public double Te90SaídaBilateral { get; set; }

        public double EntradaNormal { get; set; }

        public double EntradaBorda { get; set; }

        public double SaidaCanalizacao { get; set; }

        public double ValvulaPeCrivo { get; set; }

        public double ValvulaRetencaoTipoLeve { get; set; }

        public double ValvulaRetencaoTipoPesado { get; set; }

        public double RegistroGloboAberto { get; set; }

        public double RegistroGavetaAberto { get; set; }

        public double RegistroAnguloAberto { get; set; }

        public PerdaCargaLocalizada()
        {
        }
    }
}
