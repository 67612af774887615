/*
 * An outlet of a Bloco, described by angle, distance, threading flag, diameter-type text and a
 * unifilar flag, with value-based equality and a readable ToString.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class Saida : IEntityId, IEquatable<Saida>
    {
        public double Angulo { get; set; }

        public virtual Bloco Bloco { get; set; }

        public string DiametroTipo { get; set; }

        public double Distancia { get; set; }

        public long Id { get; set; }

        public long IdBloco { get; set; }

        public bool IsRoscavel { get; set; }

        public bool Unifilar { get; set; }

        public Saida()
        {
        }

        /// <summary>
        /// Leaves Id, IdBloco and Bloco at their defaults, so the outlet is not tied to a block
        /// until those are set.
        /// </summary>
        public Saida(double angulo, double distancia, bool isRoscavel, string diametroTipo, bool unifilar)
        {
            this.Angulo = angulo;
            this.Distancia = distancia;
            this.IsRoscavel = isRoscavel;
            this.DiametroTipo = diametroTipo;
            this.Unifilar = unifilar;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Saida);
        }

        /// <summary>
        /// Equality leaves out Id; GetHashCode takes the same members.
        /// </summary>
        public bool Equals(Saida other)
        {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            // Angle and distance are compared as exact doubles, so values that differ only by
            // rounding, such as 0.1 + 0.2 against 0.3, are unequal.
            return this.Angulo == other.Angulo && this.Distancia == other.Distancia &&
                   this.IsRoscavel == other.IsRoscavel && this.Unifilar == other.Unifilar &&
                   this.DiametroTipo == other.DiametroTipo;
        }

        public override int GetHashCode()
        {
            int hashCode = 62569566;
            hashCode = hashCode * -1521134295 + this.Angulo.GetHashCode();
            hashCode = hashCode * -1521134295 + this.Distancia.GetHashCode();
            hashCode = hashCode * -1521134295 + this.IsRoscavel.GetHashCode();
            hashCode = hashCode * -1521134295 + this.Unifilar.GetHashCode();
            // A null DiametroTipo adds nothing to the hash; equal outlets still hash alike because
            // Equals needs both sides null.
            if (this.DiametroTipo != null)
                hashCode = hashCode * -1521134295 + this.DiametroTipo.GetHashCode();
            return hashCode;
        }

        public override string ToString()
        {
            // Angulo 90, Distancia 2, IsRoscavel true, DiametroTipo 25 and Unifilar false give
            // "An:90 Dist:2 IsRosc.:True Dia:25 Uni:False".
            return string.Format("An:{0} Dist:{1} IsRosc.:{2} Dia:{3} Uni:{4}",
                this.Angulo, this.Distancia, this.IsRoscavel, this.DiametroTipo, this.Unifilar);
        }
    }
}
