/*
 * Row holding a name in AparelhoSanitario, a minimum diameter and a double UHC number; equality
 * and hash go by Id only.
 */
using System;
using WelraVo.Data.Repositories.Interfaces;

namespace WelraVo.Data.Model
{
    public class UhcDnMinimo : IEntityId, IEquatable<UhcDnMinimo>
    {
        public string AparelhoSanitario { get; set; }

        public int DiametroMinimo { get; set; }

        public long Id { get; set; }

        public double NumeroUHC { get; set; }

        public bool Equals(UhcDnMinimo other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as UhcDnMinimo);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Returns AparelhoSanitario, so the row displays by that name and a null name gives a null
        /// string.
        /// </summary>
        public override string ToString()
        {
            return this.AparelhoSanitario;
        }
    }
}
