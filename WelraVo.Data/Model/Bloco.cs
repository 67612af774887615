/*
 * Block entity identified by Id, holding a name, a list of Saida outlets, and insertion type and
 * view stored as strings with typed enum views over them. GetSaidas returns a rotated copy of the
 * outlets, and IsUnifilar classifies the block by its view.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class Bloco : IEntityId, IEquatable<Bloco>
    {
        public long Id { get; set; }
        public long IdItem { get; set; }
        public string Nome { get; set; }
        public virtual List<Saida> Saidas { get; set; }
        public string TipoInsercao { get; set; }
        /// <summary>
        /// Typed view over the TipoInsercao string. Reading parses it with ParseEnum and writing
        /// stores the enum name, so the string remains the stored form. VistaEnum follows the same
        /// pattern.
        /// </summary>
        public TipoInsercao TipoInsercaoEnum
        {
            get
            {
                return TipoInsercao.ParseEnum<TipoInsercao>();
            }
            set
            {
                TipoInsercao = value.ToString();
            }
        }
        public string Vista { get; set; }
        public Vista VistaEnum
        {
            get
            {
                return Vista.ParseEnum<Vista>();
            }
            set
            {
                Vista = value.ToString();
            }
        }

        public Bloco()
        {
            // Starts with an empty list so GetSaidas and callers can iterate without a null check.
            Saidas = new List<Saida>();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Bloco);
        }

        public bool Equals(Bloco other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality is by Id only. GetHashCode uses the same field, so equal blocks hash alike
            // in sets and groupings.
            return other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
        /// <summary>
        /// Retorna a rotação da saída original de um bloco.
        /// </summary>
        public List<Saida> GetSaidas(double angle)
        {
            List<Saida> listaSaidas = new List<Saida>();

            // One full turn in radians, used to bring rotated angles back under 2π.
            double maxAngle = 2 * Math.PI;
            foreach (Saida saida in Saidas)
            {
                // Builds new Saida objects instead of changing the stored ones, so the block's own
                // outlets keep their original angles.
                Saida novaSaida = new Saida(saida.Angulo + angle, saida.Distancia, saida.IsRoscavel, saida.DiametroTipo, saida.Unifilar);
                // Subtracts a single turn: an outlet at 5.5 rotated by 1.0 gives 6.5, which
                // becomes about 0.217.
                if (novaSaida.Angulo >= maxAngle)
                {
                    novaSaida.Angulo -= maxAngle;
                }
                listaSaidas.Add(novaSaida);
            }
            return listaSaidas;
        }

        public bool IsUnifilar()
        {
            // True only for the three unifilar views.
            return  VistaEnum == Model.Vista.UnifilarZInvertida 
                || VistaEnum == Model.Vista.UnifilarZ 
                || VistaEnum == Model.Vista.UnifilarXY;
        }


        public override string ToString()
        {
            return Nome;
        }
    }
}
