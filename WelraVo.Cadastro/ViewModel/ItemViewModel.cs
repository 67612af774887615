using WelraVo.Cadastro.Data;
using WelraVo.Cadastro.Events;
using WelraVo.Data.Converter;
using WelraVo.Data.DataAccess;
using WelraVo.Data.Model;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace WelraVo.Cadastro.ViewModel
{
    /// <summary>
    /// Edits one item inside a tab: code, name, item line, blocks with their outlets, diameter types
    /// and sub-items. The edits stay on copies until a save passes validation; both closing and
    /// saving notify the navigation view model and the main screen through CloseItemEvent.
    /// </summary>
    public class ItemViewModel : BindableBaseErros
    {
        private EventAggregator eventAgreggator;
        private ItemWrapper model;
        private string codigo;
        private ItemLinha itemLinha;
        private string nome;

        public ObservableCollection<BlocoWrapper> Blocos { get; set; }

        public string Codigo
        {
            get { return codigo; }
            set { SetProperty(ref codigo, value); }
        }

        public ObservableCollection<DiametroTipo> DiametroTipos { get; set; }

        /// <summary>
        /// Every diameter type in the database, in numeric diameter order, to pick from.
        /// </summary>
        public ObservableCollection<DiametroTipo> DiametroTiposCadastrados { get; set; }

        public DelegateCommand FecharCommand { get; set; }

        public DelegateCommand<DiametroTipo> IncluirDiametroTipoCmd { get; set; }

        public ItemLinha ItemLinha
        {
            get { return itemLinha; }
            set { SetProperty(ref itemLinha, value); }
        }

        /// <summary>
        /// The item lines of the same line as the item's current one.
        /// </summary>
        public ObservableCollection<ItemLinha> ItensLinha { get; set; }

        /// <summary>
        /// The items that a sub-item can point at, from the ItensDb snapshot.
        /// </summary>
        public ObservableCollection<Item> Itens { get; set; }

        public string Nome
        {
            get { return nome; }
            set { SetProperty(ref nome, value); }
        }

        public DelegateCommand NovoBlocoCmd { get; set; }

        public DelegateCommand SalvarCommand { get; set; }

        public ObservableCollection<SubItem> SubItems { get; set; }

        public ObservableCollection<TipoInsercao> TiposInsercao { get; set; }

        public ObservableCollection<Vista> Vistas { get; set; }

        public ItemViewModel(ItemWrapper model, EventAggregator eventAgreggator)
        {
            this.model = model;
            this.eventAgreggator = eventAgreggator;
            this.TiposInsercao = new ObservableCollection<TipoInsercao>(Enum.GetValues(typeof(TipoInsercao)).Cast<TipoInsercao>());
            this.Vistas = new ObservableCollection<Vista>(Enum.GetValues(typeof(Vista)).Cast<Vista>());

            this.Codigo = model.Codigo;
            this.Nome = model.Nome;
            this.ItemLinha = model.ItemLinha;
            ItensLinha = new ObservableCollection<ItemLinha>(WelraVoEntities.Instance.ItemLinhas.GetAll(x => x.IdLinha == model.ItemLinha.IdLinha).OrderBy(x => x.Nome));

            // Blocks, outlets and sub-items are copied, so a tab closed without saving leaves the
            // wrapper as it was. A save inserts the copies anew.
            Blocos = new ObservableCollection<BlocoWrapper>(model.Blocos.Select(x => new BlocoWrapper(new Bloco()
            {
                Nome = x.Nome,
                TipoInsercao = x.Model.TipoInsercao,
                Vista = x.Model.Vista,
                Saidas = x.Saidas.Select(s => new Saida(s.Angulo, s.Distancia, s.IsRoscavel, s.DiametroTipo, s.Unifilar)).ToList()
            })));
            DiametroTipos = new ObservableCollection<DiametroTipo>(model.DiametroTipos);
            SubItems = new ObservableCollection<SubItem>(model.SubItems.Select(x => new SubItem() { IdSubItem = x.IdSubItem, Quantidade = x.Quantidade }));

            DiametroTiposCadastrados = new ObservableCollection<DiametroTipo>(WelraVoEntities.Instance.DiametroTipos.GetAll().OrderBy(x => DiamentroNumericoConverter.Converter(x.Nome)));
            Itens = new ObservableCollection<Item>(ItensDb.Instance.Items.OrderBy(x => x.Nome));

            this.SalvarCommand = new DelegateCommand(this.OnSalvarCommand);
            this.FecharCommand = new DelegateCommand(OnFecharCommand);
            this.NovoBlocoCmd = new DelegateCommand(() => Blocos.Add(new BlocoWrapper(new Bloco() { TipoInsercaoEnum = TipoInsercao.Bloco })));
            this.IncluirDiametroTipoCmd = new DelegateCommand<DiametroTipo>(OnIncluirDiametroTipoCmd);
        }

        /// <summary>
        /// Adds the diameter type once; null or one already listed changes nothing.
        /// </summary>
        private void OnIncluirDiametroTipoCmd(DiametroTipo diametroTipo)
        {
            if (diametroTipo != null && !DiametroTipos.Contains(diametroTipo))
            {
                DiametroTipos.Add(diametroTipo);
            }
        }

        private void OnFecharCommand()
        {
            this.eventAgreggator.GetEvent<CloseItemEvent>().Publish(new CloseItemEventArgs()
            {
                Item = this.model,
                IsSave = false
            });
        }

        /// <summary>
        /// Validates, writes the edits into the wrapper, adds or updates the item, then replaces
        /// its blocks (with their outlets), diameter types and sub-items. The tab closes only when
        /// the store reports success.
        /// </summary>
        private void OnSalvarCommand()
        {
            var validacoes = new List<Tuple<bool, string>>();
            validacoes.Add(new Tuple<bool, string>(!string.IsNullOrWhiteSpace(Codigo), "O código deve ser preenchido"));
            validacoes.Add(new Tuple<bool, string>(!string.IsNullOrWhiteSpace(Nome), "O nome deve ser preenchido"));
            validacoes.Add(new Tuple<bool, string>(ItemLinha != null, "O item da linha deve ser selecionado"));

            if (!validacoes.TrueForAll(x => x.Item1))
            {
                var stringBuilder = new StringBuilder();
                foreach (var item in validacoes.Where(x => !x.Item1))
                {
                    stringBuilder.AppendLine(item.Item2);
                }
                this.Erros = stringBuilder.ToString();
                return;
            }
            this.Erros = "";

            // OnNovoItem sets only the navigation property, so the key is copied here.
            model.Codigo = Codigo;
            model.Nome = Nome;
            model.ItemLinha = ItemLinha;
            model.Model.IdItemLinha = ItemLinha.Id;
            model.Blocos = Blocos;
            model.DiametroTipos = DiametroTipos;
            model.SubItems = SubItems;
            model.Model.Blocos = Blocos.Select(x => x.Model).ToList();
            model.Model.DiametroTipos = DiametroTipos.ToList();
            model.Model.SubItems = SubItems.ToList();

            var db = WelraVoEntities.Instance;
            bool salvou = model.Id > 0 ? db.Items.Update(model.Model) : db.Items.Add(model.Model);
            if (!salvou)
            {
                MessageBox.Show("Erro ao Salvar " + model.Nome);
                return;
            }

            // The child rows are replaced: the old ones are deleted and the edited copies inserted.
            foreach (var bloco in db.Blocos.GetAll(x => x.IdItem == model.Id))
            {
                db.Saidas.DeleteByIdBloco(bloco.Id);
            }
            db.Blocos.DeleteByIdItem(model.Id);
            db.ItemDiametroTipos.DeleteByIdItem(model.Id);
            db.SubItems.DeleteByIdItem(model.Id);

            foreach (var bloco in Blocos)
            {
                bloco.Model.IdItem = model.Id;
                bloco.Model.Saidas = bloco.Saidas.ToList();
                db.Blocos.Add(bloco.Model);
                bloco.Model.Saidas.ForEach(x => x.IdBloco = bloco.Id);
                db.Saidas.Add(bloco.Model.Saidas);
            }
            db.ItemDiametroTipos.Add(DiametroTipos.Select(x => new ItemDiametroTipo() { IdItem = model.Id, IdDiametroTipo = x.Id, DiametroTipo = x }).ToList());
            foreach (var subItem in SubItems)
            {
                subItem.IdItem = model.Id;
            }
            db.SubItems.Add(SubItems);

            eventAgreggator.GetEvent<CloseItemEvent>().Publish(new CloseItemEventArgs()
            {
                Item = this.model,
                IsSave = true
            });
        }
    }
}
