/*
 * Table row pairing an external diameter and an inch designation with a fixture name. Equality
 * compares those three fields, and the == and != operators follow it.
 */
using System;
using System.Collections.Generic;
using WelraVo.Data.Repositories.Interfaces;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class DiametrosMinimosSubRamais : IEntityId, IEquatable<DiametrosMinimosSubRamais>
    {
        public long Id { get; set; }
        public int DiametroExterno { get; set; }
        public string DiametroPolegada { get; set; }
        public string PecaUtilizacao { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as DiametrosMinimosSubRamais);
        }

        public bool Equals(DiametrosMinimosSubRamais other)
        {
            // Casting to object makes the null test a reference check, avoiding the overloaded ==
            // operator, which would call back into Equals. Id is left out, so rows with different
            // Ids but equal fields are equal.
            return (object)other != null &&
                   DiametroExterno == other.DiametroExterno &&
                   DiametroPolegada == other.DiametroPolegada &&
                   PecaUtilizacao == other.PecaUtilizacao;
        }

        public override int GetHashCode()
        {
            var hashCode = 791598133;
            hashCode = hashCode * -1521134295 + DiametroExterno.GetHashCode();
            // EqualityComparer<string>.Default returns 0 for a null string, so null fields hash
            // without throwing.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DiametroPolegada);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PecaUtilizacao);
            return hashCode;
        }

        public static bool operator ==(DiametrosMinimosSubRamais left, DiametrosMinimosSubRamais right)
        {
            // The default comparer treats two nulls as equal and one null as unequal before
            // calling Equals, so comparing with null never dereferences.
            return EqualityComparer<DiametrosMinimosSubRamais>.Default.Equals(left, right);
        }

        public static bool operator !=(DiametrosMinimosSubRamais left, DiametrosMinimosSubRamais right)
        {
            return !(left == right);
        }
    }
}
