/*
 * Edits one item line. It copies the wrapped model's name, type, preferred flag and line into
 * bindable properties, and offers every TipoItem value and the lines of the same group as choices.
 * Saving validates the name, writes the values back to the wrapper, and adds or updates the record
 * through WelraVoEntities. On success it publishes CloseItemLinhaEvent with IsSave true. Closing
 * publishes the same event with IsSave false and saves nothing.
 */
using WelraVo.Cadastro.Data;
using WelraVo.Cadastro.Events;
using WelraVo.Data.DataAccess;
using WelraVo.Data.Model;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;

namespace WelraVo.Cadastro.ViewModel
{
    public class ItemLinhaViewModel : BindableBaseErros
    {
        private EventAggregator eventAgreggator;
        private bool itemLinhaPreferencial;
        private Linha linha;
        private ItemLinhaWrapper model;
        private string nome;
        private TipoItem tipo;

        public DelegateCommand FecharCommand { get; set; }

        public bool ItemLinhaPreferencial
        {
            get { return itemLinhaPreferencial; }
            set { SetProperty(ref itemLinhaPreferencial, value); }
        }

        public Linha Linha
        {
            get { return linha; }
            set { SetProperty(ref linha, value); }
        }

        public ObservableCollection<Linha> Linhas { get; set; }

        public string Nome
        {
            get { return nome; }
            set { SetProperty(ref nome, value); }
        }

        public DelegateCommand SalvarCommand { get; set; }

        public TipoItem Tipo
        {
            get { return tipo; }
            set { SetProperty(ref tipo, value); }
        }

        public ObservableCollection<TipoItem> Tipos { get; set; }

        public ItemLinhaViewModel(ItemLinhaWrapper model, EventAggregator eventAgreggator)
        {
            // Tipos is filled before the null check, so a view model built without a model still
            // has the type list. In that case Linhas and both commands stay null.
            this.Tipos = new ObservableCollection<TipoItem>(this.GetTipos());

            this.model = model;
            this.eventAgreggator = eventAgreggator;
            if (model == null)
            {
                return;
            }
            this.Nome = model.Nome;
            this.Tipo = model.TipoItem;
            this.ItemLinhaPreferencial = model.Preferencial;

            // Choices are limited to lines whose IdGrupo equals that of the model's current line,
            // so model.Linha must not be null here.
            Linhas = new ObservableCollection<Linha>(WelraVoEntities.Instance.Linhas.GetAll(x => x.IdGrupo == model.Linha.IdGrupo));
            Linha = model.Linha;

            this.SalvarCommand = new DelegateCommand(this.OnSalvarCommand);
            this.FecharCommand = new DelegateCommand(OnFecharCommand);
        }

        private List<TipoItem> GetTipos()
        {
            var retorno = new List<TipoItem>();
            foreach (TipoItem item in Enum.GetValues(typeof(TipoItem)))
            {
                retorno.Add(item);
            }

            return retorno;
        }

        private void OnFecharCommand()
        {
            // Nothing is copied back to the model on close, so unsaved edits exist only in this
            // view model.
            this.eventAgreggator.GetEvent<CloseItemLinhaEvent>().Publish(new CloseItemLinhaEventArgs()
            {
                Item = this.model,
                IsSave = false
            });
        }

        private void OnSalvarCommand()
        {
            // Each entry pairs a passed flag with the message shown when the check fails. Example:
            // Nome = "  " gives (false, "O nome deve ser preenchido"), so Erros becomes that line
            // and the model is left untouched.
            var validacoes = new List<Tuple<bool, string>>();
            validacoes.Add(new Tuple<bool, string>(!string.IsNullOrWhiteSpace(Nome), "O nome deve ser preenchido"));

            var validou = validacoes.TrueForAll(x => x.Item1);
            if (!validou)
            {
                var stringBuilder = new StringBuilder();
                foreach (var item in validacoes)
                {
                    if (!item.Item1)
                    {
                        stringBuilder.AppendLine(item.Item2);
                    }
                }
                this.Erros = stringBuilder.ToString();
                return;
            }
            // Clearing Erros removes messages left over from an earlier failed attempt.
            this.Erros = "";

            model.Nome = Nome;
            model.TipoItem = Tipo;
            model.Linha = Linha;
            model.Preferencial = ItemLinhaPreferencial;

            // A positive Id marks a record that is already stored, so it is updated; a zero or
            // negative Id is inserted. validou is reused to hold the result of the store call.
            if (model.Id > 0)
            {
                validou = WelraVoEntities.Instance.ItemLinhas.Update(model.Model);
            }
            else
            {
                validou = WelraVoEntities.Instance.ItemLinhas.Add(model.Model);
            }

            // The wrapper already holds the edited values at this point, even when the store
            // reports failure. No close event is published, so the editor stays open.
            if (!validou)
            {
                MessageBox.Show("Erro ao Salvar " + model.Nome);
                return;
            }
            else
            {
                eventAgreggator.GetEvent<CloseItemLinhaEvent>().Publish(new CloseItemLinhaEventArgs()
                {
                    Item = this.model,
                    IsSave = true
                });
            }
        }
    }
}
