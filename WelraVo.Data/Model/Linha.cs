/*
 * Entity with a group link, an index, material and name, whose kind is kept as text in TipoLinha
 * and exposed as an enum by TipoLinhaEnum. Equality and hash use Id only, and ToString returns
 * Nome.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class Linha : IEntityId, IEquatable<Linha>
    {
        public virtual Grupo Grupo { get; set; }

        public long Id { get; set; }

        public long IdGrupo { get; set; }

        public long Indice { get; set; }

        public string Material { get; set; }

        public string Nome { get; set; }

        public bool Preferencial { get; set; }

        public string TipoLinha { get; set; }

        /// <summary>
        /// Parses case-insensitively and yields the enum default for null text; Enum.Parse throws
        /// on a name it does not know.
        /// </summary>
        public TipoLinha TipoLinhaEnum
        {
            get { return this.TipoLinha.ParseEnum<TipoLinha>(); }
            set { this.TipoLinha = value.ToString(); }
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Linha);
        }

        public bool Equals(Linha other)
        {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            return other.Id == this.Id;
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        public override string ToString()
        {
            return this.Nome;
        }
    }
}
