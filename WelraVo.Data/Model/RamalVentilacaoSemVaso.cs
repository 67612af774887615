/*
 * Row giving a diameter Dn for the UHC range UhcMinimo to UhcMaximo, shaped like
 * RamalVentilacaoComVaso. Equality and hash leave Id out and use only the range and Dn, so two
 * rows with the same values but different Ids are equal.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    public class RamalVentilacaoSemVaso : IEntityId, IEquatable<RamalVentilacaoSemVaso>
    {
        public long Id { get; set; }

        public int UhcMinimo { get; set; }

        public int UhcMaximo { get; set; }

        public int Dn { get; set; }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as RamalVentilacaoSemVaso);
        }

        public bool Equals(RamalVentilacaoSemVaso other)
        {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            return this.UhcMinimo == other.UhcMinimo && this.UhcMaximo == other.UhcMaximo && this.Dn == other.Dn;
        }

        /// <summary>
        /// Uses the same three members as Equals, so any two equal rows produce the same hash code.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -1545063171;
            hashCode = hashCode * -1521134295 + this.UhcMinimo.GetHashCode();
            hashCode = hashCode * -1521134295 + this.UhcMaximo.GetHashCode();
            hashCode = hashCode * -1521134295 + this.Dn.GetHashCode();
            return hashCode;
        }
    }
}
