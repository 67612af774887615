/*
 * Wraps an Item model for binding. Codigo, Nome and ItemLinha read and write through to the model
 * and raise change notifications. The constructor copies the model's blocks (each wrapped in a
 * BlocoWrapper), its diameter types and its sub-items into new observable collections. The derived
 * values (counts, joined diameter names and the two view flags) are computed from those
 * collections, not from the model, and only reach the UI when UpdateDados is called. Equality and
 * hashing go by the model's Id.
 */
using WelraVo.Data.Model;
using WelraVo.Data.Wrapper;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace WelraVo.Cadastro.Data
{
    public class ItemWrapper : BindableBase, IWrapper<Item>, IEquatable<ItemWrapper>, IEqualityComparer<ItemWrapper>
    {
        public ObservableCollection<BlocoWrapper> Blocos { get; set; }

        /// <summary>
        /// True when at least one block has the UnifilarXY view; false when the collection is null
        /// or empty.
        /// </summary>
        public bool BlocoXY
        {
            get
            {
                if (Blocos == null)
                {
                    return false;
                }
                return Blocos.Any(x => x.Vista == Vista.UnifilarXY);
            }
        }

        public bool BlocoZ
        {
            get
            {
                if (Blocos == null)
                {
                    return false;
                }
                return Blocos.Any(x => x.Vista == Vista.UnifilarZ);
            }
        }

        public string Codigo
        {
            get { return Model.Codigo; }
            set
            {
                Model.Codigo = value;
                this.RaisePropertyChanged(nameof(Codigo));
            }
        }

        public string Diametros
        {
            get {
                // Null and empty both give an empty string, so bound text never shows null.
                if (DiametroTipos == null || DiametroTipos.Count <= 0)
                {
                    return "";
                }
                // Types named "A" and "B" give "A ; B".
                return string.Join(" ; ", DiametroTipos.Select(x => x.Nome));
            }
        }

        public ObservableCollection<DiametroTipo> DiametroTipos { get; set; }

        public long Id
        {
            get { return Model.Id; }
        }

        public ItemLinha ItemLinha
        {
            get { return Model.ItemLinha; }
            set
            {
                Model.ItemLinha = value;
                this.RaisePropertyChanged(nameof(ItemLinha));
            }
        }

        public Item Model { get; set; }

        public string Nome
        {
            get { return Model.Nome; }
            set
            {
                Model.Nome = value;
                this.RaisePropertyChanged(nameof(Nome));
            }
        }

        public int QtBlocos
        {
            get
            {
                if(Blocos == null)
                {
                    return 0;
                }
                return Blocos.Count;
            }
        }

        public int QtSubItens
        {
            get
            {
                if(SubItems == null)
                {
                    return 0;
                }
                return SubItems.Count;
            }
        }

        public ObservableCollection<SubItem> SubItems { get; set; }

        /// <summary>
        /// The model must not be null, since its collections are read directly. Null or empty model
        /// collections leave the wrapper's collections empty rather than null. These are separate
        /// instances, so adding to one does not add to the model's.
        /// </summary>
        public ItemWrapper(Item model)
        {
            Model = model;

            Blocos = new ObservableCollection<BlocoWrapper>();
            if (model.Blocos != null && model.Blocos.Count > 0)
            {
                foreach (Bloco bl in model.Blocos)
                {
                    Blocos.Add(new BlocoWrapper(bl));
                }
            }

            DiametroTipos = new ObservableCollection<DiametroTipo>();
            if (model.DiametroTipos != null && model.DiametroTipos.Count > 0)
            {
                foreach (DiametroTipo dt in model.DiametroTipos)
                {
                    DiametroTipos.Add(dt);
                }
            }

            SubItems = new ObservableCollection<SubItem>();
            if (model.SubItems != null && model.SubItems.Count > 0)
            {
                foreach (SubItem si in model.SubItems)
                {
                    SubItems.Add(si);
                }
            }
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ItemWrapper);
        }
        public bool Equals(ItemWrapper other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Two wrappers with the same Id are equal even when they wrap different model
            // instances.
            return other.Id == Id;
        }

        /// <summary>
        /// Unlike the instance Equals, two null arguments compare as not equal here.
        /// </summary>
        public bool Equals(ItemWrapper x, ItemWrapper y)
        {
            if (x is null || y is null)
            {
                return false;
            }
            return x.Id == y.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Throws on a null argument. Otherwise it uses the Id-based hash, so it agrees with both
        /// Equals overloads.
        /// </summary>
        public int GetHashCode(ItemWrapper obj)
        {
            return obj.GetHashCode();
        }

        public override string ToString()
        {
            return Nome;
        }
        /// <summary>
        /// Call this after changing Blocos, DiametroTipos or SubItems. Nothing here listens to
        /// those collections, so this is the only place the derived properties announce new values.
        /// </summary>
        public void UpdateDados()
        {
            this.RaisePropertyChanged(nameof(Diametros));
            this.RaisePropertyChanged(nameof(QtBlocos));
            this.RaisePropertyChanged(nameof(QtSubItens));
            this.RaisePropertyChanged(nameof(BlocoXY));
            this.RaisePropertyChanged(nameof(BlocoZ));
        }
    
    }
}
