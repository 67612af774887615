/*
 * Row pairing a minimum diameter with a UHC count, compared and hashed by Id only.
 */
using System;
using WelraVo.Data.Repositories.Interfaces;

namespace WelraVo.Data.Model
{
    public class RamaisEsgoto : IEntityId, IEquatable<RamaisEsgoto>
    {
        public int DiametroMinimo { get; set; }

        public long Id { get; set; }

        public int Uhc { get; set; }

        /// <summary>
        /// Two rows with equal values but different Ids are not equal.
        /// </summary>
        public bool Equals(RamaisEsgoto other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as RamaisEsgoto);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// DiametroMinimo 40 and Uhc 3 give "DNmin: 40 UHC: 3".
        /// </summary>
        public override string ToString()
        {
            return string.Format("DNmin: {0} UHC: {1}", DiametroMinimo, Uhc);
        }
    }
}
