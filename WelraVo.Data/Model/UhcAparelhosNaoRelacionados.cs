/*
 * Row pairing a nominal diameter with a UHC value, compared and hashed by Id only.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    public class UhcAparelhosNaoRelacionados : IEntityId, IEquatable<UhcAparelhosNaoRelacionados>
    {
        public int DiametroNominal { get; set; }

        public long Id { get; set; }

        public int Uhc { get; set; }

        /// <summary>
        /// Rows with different Ids stay unequal even when diameter and Uhc match.
        /// </summary>
        public bool Equals(UhcAparelhosNaoRelacionados other)
        {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            return this.Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as UhcAparelhosNaoRelacionados);
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        /// <summary>
        /// Shows just the diameter, so 75 prints as "75" and the Uhc value is not shown.
        /// </summary>
        public override string ToString()
        {
            return this.DiametroNominal.ToString();
        }
    }
}
