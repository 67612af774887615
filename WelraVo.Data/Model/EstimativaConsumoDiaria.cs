/*
 * Daily consumption estimate with a minimum and maximum, a building type and a unit. The building
 * type and unit are stored as strings with typed enum views. Estimates are compared by Id and
 * displayed by name.
 */
using System;
using WelraVo.Data.Repositories.Interfaces;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class EstimativaConsumoDiaria : IEntityId, IEquatable<EstimativaConsumoDiaria>
    {
        public double ConsumoMaximo { get; set; }
        public double ConsumoMinimo { get; set; }
        public long Id { get; set; }
        public string Nome { get; set; }
        public string TipoPredio { get; set; }
        /// <summary>
        /// Reads parse the stored string with ParseEnum and writes store the enum name, so
        /// TipoPredio remains the stored value.
        /// </summary>
        public TipoPredio TipoPredioEnum
        {
            get
            {
                return TipoPredio.ParseEnum<TipoPredio>();
                
            }
            set
            {
                TipoPredio = value.ToString();
            }
        }
        public string Unidade { get; set; }
        /// <summary>
        /// Same string-backed pattern as TipoPredioEnum, applied to the unit.
        /// </summary>
        public UnidadeEstimativaConsumo UnidadeEnum
        {
            get
            {
                return Unidade.ParseEnum<UnidadeEstimativaConsumo>();
            }
            set
            {
                Unidade = value.ToString();
            }
        }


        public override bool Equals(object obj)
        {
            return Equals(obj as EstimativaConsumoDiaria);
        }

        public bool Equals(EstimativaConsumoDiaria other)
        {
            // This type has no == overload, so other != null is a reference check. Equality then
            // rests on Id alone, matching GetHashCode.
            return other != null &&
                   Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return Nome;
        }
    }
}
