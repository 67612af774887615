/*
 * Wraps an ItemLinha for binding, passing its properties through to the model with change
 * notifications, and compares wrappers by the model's Id; Clone makes a new wrapper carrying only
 * the name and item type.
 */
using WelraVo.Data.Model;
using WelraVo.Data.Wrapper;
using Prism.Mvvm;
using System;

namespace WelraVo.Cadastro.Data
{
    public class ItemLinhaWrapper : BindableBase, IWrapper<ItemLinha>, IEquatable<ItemLinhaWrapper>
    {
        public long Id
        {
            get => Model.Id;
        }

        public Linha Linha
        {
            get { return Model.Linha; }
            // Assigning a Linha also copies its Id into IdLinha; assigning null clears Linha but
            // leaves IdLinha at its previous value.
            set { Model.Linha = value; if (value != null) { Model.IdLinha = value.Id; } ; RaisePropertyChanged(); }
        }

        public ItemLinha Model { get; set; }

        public string Nome
        {
            get { return Model.Nome; }
            set { Model.Nome = value; RaisePropertyChanged(); }
        }

        public bool Preferencial
        {
            get { return Model.Preferencial; }
            set { Model.Preferencial = value; RaisePropertyChanged(); }
        }

        public TipoItem TipoItem
        {
            get { return Model.TipoItemEnum; }
            set { Model.TipoItemEnum = value; RaisePropertyChanged(); }
        }

        public ItemLinhaWrapper(ItemLinha model)
        {
            Model = model;
        }

        /// <summary>
        /// The clone wraps a new ItemLinha, so Linha, IdLinha, Preferencial and Id stay as a fresh
        /// ItemLinha has them.
        /// </summary>
        public ItemLinhaWrapper Clone() => new ItemLinhaWrapper(new ItemLinha()
        {
            Nome = this.Nome
           ,TipoItemEnum = this.TipoItem
        });

        public override bool Equals(object obj)
        {
            return Equals(obj as ItemLinhaWrapper);
        }

        public bool Equals(ItemLinhaWrapper other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other.Id == this.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            // Nome is the display text; a null Nome gives a null string.
            return this.Nome;
        }
    }
}
