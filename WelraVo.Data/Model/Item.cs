/*
 * Catalog item entity that owns lists of blocks, diameter types and sub-items, and links to an
 * ItemLinha through IdItemLinha and the ItemLinha reference. Derived read-only members summarise
 * those links: a joined diameter label, counts that treat a null list as zero, and a tube flag
 * taken from the ItemLinha. Equality and hashing go by Id alone, and the class also serves as its
 * own IEqualityComparer<Item>.
 */
using WelraVo.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelraVo.Data.Model
{
    [Serializable]
    public class Item : IEntityId, IEquatable<Item>, IEqualityComparer<Item>
    {
        public virtual List<Bloco> Blocos { get; set; }

        public string Codigo { get; set; }

        /// <summary>
        /// Joins diameter type names with " ; ", so names A and B give "A ; B"; a null or empty
        /// list gives an empty string.
        /// </summary>
        public string Diametros
        {
            get
            {
                if (this.DiametroTipos == null || this.DiametroTipos.Count == 0)
                    return "";
                else
                    return string.Join(" ; ", this.DiametroTipos.Select(x => x.Nome));
            }
        }

        public virtual List<DiametroTipo> DiametroTipos { get; set; }

        public long Id { get; set; }

        public long IdItemLinha { get; set; }

        /// <summary>
        /// Needs ItemLinha to be loaded; the tube test itself lives in ItemLinha.IsTubo.
        /// </summary>
        public bool IsTubo
        {
            get
            {
                return this.ItemLinha.IsTubo;
            }
        }

        public virtual ItemLinha ItemLinha { get; set; }

        public string Nome { get; set; }

        public int QtBlocos
        {
            get
            {
                if (this.Blocos != null)
                    return this.Blocos.Count;
                else
                    return 0;
            }
        }

        public int QtSubItens
        {
            get
            {
                if (this.SubItems != null)
                    return this.SubItems.Count;
                else
                    return 0;
            }
        }

        public virtual List<SubItem> SubItems { get; set; }

        public Item()
        {
            this.Blocos = new List<Bloco>();
            this.DiametroTipos = new List<DiametroTipo>();
            this.SubItems = new List<SubItem>();
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Item);
        }

        public bool Equals(Item other)
        {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            return other.Id == this.Id;
        }

        /// <summary>
        /// Comparer form: if either argument is null the result is false, even when both are null;
        /// otherwise the Ids decide.
        /// </summary>
        public bool Equals(Item x, Item y)
        {
            if (x == null || y == null)
                return false;
            return x.Id == y.Id;
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        public int GetHashCode(Item obj)
        {
            return obj.GetHashCode();
        }

        public override string ToString()
        {
            return this.Nome;
        }
    }
}
