/*
 * Group entity with a name, an index and a Preferencial flag. Its Id is its identity when items
 * are grouped by group.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class Grupo : IEntityId, IEquatable<Grupo>
    {
        public long Id { get; set; }
        public long Indice { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Sorting key in TsHidroWrapperManager: groups where this is true come before those where
        /// it is false.
        /// </summary>
        public bool Preferencial { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as Grupo);
        }

        public bool Equals(Grupo other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Id equality, paired with an Id hash, lets separate Grupo instances with the same Id
            // fall into one LINQ group.
            return other.Id == Id;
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
