/*
 * Wraps a Bloco for data binding: Id, Nome, TipoInsercao and Vista read and write the model
 * directly and raise change notifications on set, while Saidas is a separate observable list
 * filled once from the model.
 */
using WelraVo.Data.Model;
using WelraVo.Data.Wrapper;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace WelraVo.Cadastro.Data
{
    public class BlocoWrapper : BindableBase, IWrapper<Bloco>
    {
        public long Id
        {
            get => Model.Id;
        }

        public Bloco Model { get; set; }

        public string Nome
        {
            get { return Model.Nome; }
            set { Model.Nome = value; RaisePropertyChanged(); }
        }



        public ObservableCollection<Saida> Saidas { get; set; }

        public TipoInsercao TipoInsercao
        {
            get { return Model.TipoInsercaoEnum; }
            set { Model.TipoInsercaoEnum = value; RaisePropertyChanged(); }
        }

        public Vista Vista
        {
            get { return Model.VistaEnum; }
            set { Model.VistaEnum = value; RaisePropertyChanged(); }
        }

        public BlocoWrapper(Bloco model)
        {
            Model = model;
            if (model.Saidas != null && model.Saidas.Count > 0)
            {
                // The collection copies the model's list, so adding or removing here does not
                // change Model.Saidas; a null or empty list gives an empty collection.
                Saidas = new ObservableCollection<Saida>(model.Saidas);
            }
            else
            {
                Saidas = new ObservableCollection<Saida>();
            }
        }

    }
}
