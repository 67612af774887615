/*
 * Table row giving a maximum flow for a diameter, stored as an integer external diameter plus an
 * inch label. Equality covers the three data values and not Id, with a matching hash and
 * null-aware == and != operators.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class VazoesMaximas : IEntityId, IEquatable<VazoesMaximas>
    {
        public long Id { get; set; }

        public int DiametroExterno { get; set; }

        public string DiametroPolegada { get; set; }

        public double VazaoMaxima { get; set; }

        /// <summary>
        /// DiametroExterno 25 with DiametroPolegada "3/4" gives "25 - 3/4"; a null label leaves the
        /// text after the dash empty.
        /// </summary>
        public string Diametro_DiametroPolegada
        {
            get { return string.Format("{0} - {1}", this.DiametroExterno, this.DiametroPolegada); }
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as VazoesMaximas);
        }

        public bool Equals(VazoesMaximas other)
        {
            // VazaoMaxima is compared as an exact double.
            return (object)other != null &&
                   this.DiametroExterno == other.DiametroExterno &&
                   this.DiametroPolegada == other.DiametroPolegada &&
                   this.VazaoMaxima == other.VazaoMaxima;
        }

        public override int GetHashCode()
        {
            var hashCode = 117969549;
            hashCode = hashCode * -1521134295 + DiametroExterno.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DiametroPolegada);
            hashCode = hashCode * -1521134295 + VazaoMaxima.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Both null compare equal, one null compares unequal, otherwise Equals decides.
        /// </summary>
        public static bool operator ==(VazoesMaximas left, VazoesMaximas right)
        {
            return EqualityComparer<VazoesMaximas>.Default.Equals(left, right);
        }

        public static bool operator !=(VazoesMaximas left, VazoesMaximas right)
        {
            return !(left == right);
        }
    }
}
