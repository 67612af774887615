/*
 * Table row giving a maximum distance for a nominal diameter, compared by its Dn and distance
 * values rather than by Id.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    public class DistanciaMaxTuboVentilador : IEntityId, IEquatable<DistanciaMaxTuboVentilador>
    {
        public long Id { get; set; }
        public int Dn { get; set; }
        public double DistanciaMaxima { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as DistanciaMaxTuboVentilador);
        }

        public bool Equals(DistanciaMaxTuboVentilador other)
        {
            if(other == null)
            {
                return false;
            }

            if(ReferenceEquals(this, other))
            {
                return true;
            }
            // DistanciaMaxima is a double compared with ==, so 1.0 and 1.0000001 are different
            // rows.
            return Dn == other.Dn && DistanciaMaxima == other.DistanciaMaxima;
        }

        public override int GetHashCode()
        {
            // Combines the same two fields used by Equals, so equal rows get equal hashes.
            var hashCode = -192202295;
            hashCode = hashCode * -1521134295 + Dn.GetHashCode();
            hashCode = hashCode * -1521134295 + DistanciaMaxima.GetHashCode();
            return hashCode;
        }
    }
}
