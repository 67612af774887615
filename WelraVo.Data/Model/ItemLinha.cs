/*
 * Entity linking an item to a Linha, with the item kind stored as text in TipoItem and read or
 * written as an enum through TipoItemEnum. Equality and hash use Id only.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class ItemLinha : IEntityId, IEquatable<ItemLinha>
    {
        public long Id { get; set; }

        public long IdLinha { get; set; }

        /// <summary>
        /// True for exactly four kinds: Tubo, TuboUnifilar, TuboFlexivel and TuboFlexivelUnifilar;
        /// any other kind gives false.
        /// </summary>
        public bool IsTubo
        {
            get
            {
                return (this.TipoItemEnum == WelraVo.Data.Model.TipoItem.Tubo || this.TipoItemEnum == WelraVo.Data.Model.TipoItem.TuboUnifilar ||
                        this.TipoItemEnum == WelraVo.Data.Model.TipoItem.TuboFlexivel || this.TipoItemEnum == WelraVo.Data.Model.TipoItem.TuboFlexivelUnifilar);
            }
        }

        public virtual Linha Linha { get; set; }

        public string Nome { get; set; }

        public bool Preferencial { get; set; }

        public string TipoItem { get; set; }

        /// <summary>
        /// The getter parses TipoItem ignoring case and gives the enum default when the text is
        /// null; the setter stores the enum name, so the two stay in step.
        /// </summary>
        public TipoItem TipoItemEnum
        {
            get { return this.TipoItem.ParseEnum<TipoItem>(); }
            set { this.TipoItem = value.ToString(); }
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ItemLinha);
        }

        public bool Equals(ItemLinha other)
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

        public ItemLinha()
        {
        }
    }
}
