/*
 * Diameter type entity with a name and an external diameter, compared by Id and shown by its name.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class DiametroTipo : IEntityId, IEquatable<DiametroTipo>
    {
        public double DiametroExterno { get; set; }
        public long Id { get; set; }
        public string Nome { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as DiametroTipo);
        }

        public bool Equals(DiametroTipo other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Id alone decides equality, and GetHashCode hashes the same Id. Grouping or Distinct
            // over DiametroTipo therefore merges instances with equal Ids.
            return other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            // Returns Nome, which lists and wrappers display.
            return Nome;
        }
    }
}
