/*
 * Wraps a Linha model for binding. Each settable property writes straight to the model and raises
 * a change notification under its own name, with TipoLinha mapped to the model's TipoLinhaEnum. Id
 * is read-only, and equality and hashing use it, so wrappers sharing an Id count as one in sets
 * and lookups.
 */
using WelraVo.Data.Model;
using WelraVo.Data.Wrapper;
using Prism.Mvvm;
using System;

namespace WelraVo.Cadastro.Data
{
    public class LinhaWrapper : BindableBase, IWrapper<Linha>, IEquatable<LinhaWrapper>
    {
        public Grupo Grupo
        {
            get { return Model.Grupo; }
            set
            {
                Model.Grupo = value;
                this.RaisePropertyChanged(nameof(Grupo));
            }
        }

        public long Id
        {
            get { return Model.Id; }
        }

        public long Indice
        {
            get { return Model.Indice; }
            set
            {
                Model.Indice = value;
                this.RaisePropertyChanged(nameof(Indice));
            }
        }

        /// <summary>
        /// Replacing Model raises no notification, so bound views keep the old values until another
        /// property is set.
        /// </summary>
        public Linha Model { get; set; }

        public string Nome
        {
            get { return Model.Nome; }
            set
            {
                Model.Nome = value;
                this.RaisePropertyChanged(nameof(Nome));
            }
        }

        public TipoLinha TipoLinha
        {
            get { return Model.TipoLinhaEnum; }
            set
            {
                Model.TipoLinhaEnum = value;
                this.RaisePropertyChanged(nameof(TipoLinha));
            }
        }

        /// <summary>
        /// The model is stored as given, and every getter dereferences it, so a null model fails on
        /// first access.
        /// </summary>
        public LinhaWrapper(Linha model)
        {
            Model = model;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LinhaWrapper);
        }
        public bool Equals(LinhaWrapper other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }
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
