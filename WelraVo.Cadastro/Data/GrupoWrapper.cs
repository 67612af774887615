/*
 * Wraps a Grupo for binding, passing Indice, Nome and Preferencial through to the model with
 * change notifications, and gives wrappers value equality by the model's Id so that separate
 * wrapper instances of one group compare equal.
 */
using WelraVo.Data.Model;
using WelraVo.Data.Wrapper;
using Prism.Mvvm;
using System;

namespace WelraVo.Cadastro.Data
{
    public class GrupoWrapper : BindableBase, IWrapper<Grupo>, IEquatable<GrupoWrapper> 
    {
        public long Id
        {
            get => Model.Id;
        }

        public long Indice
        {
            get => Model.Indice;
            set
            {
                Model.Indice = value; RaisePropertyChanged();
            }
        }

        public Grupo Model { get; set; }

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

        public GrupoWrapper(Grupo model)
        {
            Model = model;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as GrupoWrapper);
        }

        public bool Equals(GrupoWrapper other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two wrappers around different Grupo objects are equal when their Ids match;
            // GetHashCode uses the same Id, so hashing and equality agree.
            return other.Id == this.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            // Display text comes from the Grupo's own ToString.
            return Model.ToString();
        }
    }
}
