/*
 * Hosts a list of item-line edit tabs and lets the user save or close the selected tab or all of
 * them. Every save and close goes to the tab's own ItemDataContext commands. The tab list only
 * shrinks when a CloseItemLinhaEvent arrives through the event aggregator and OnItemEditClose
 * removes a tab. When the list empties, the injected dialog service, if there is one, is closed.
 */
using WelraVo.Cadastro.Data;
using WelraVo.Cadastro.Events;
using WelraVo.Cadastro.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace WelraVo.Cadastro.ViewModel
{
    internal class ItemLinhaNavigationViewModel : BindableBase
    {
        private readonly IDialogService dialogService;
        private TabItemLinhaEdit selectedTab;

        public DelegateCommand FecharSelecionadoCmd { get; set; }
        public DelegateCommand FecharTudoCmd { get; set; }
        public ObservableCollection<TabItemLinhaEdit> Itens { get; set; }
        public DelegateCommand SalvarSelecionadoCmd { get; set; }
        public DelegateCommand SalvarTudoCmd { get; set; }

        public TabItemLinhaEdit SelectedTab
        {
            get { return selectedTab; }
            set
            {
                // The commands can still be null here because the constructor sets SelectedTab
                // before creating them. Re-raising CanExecuteChanged keeps the selected-tab
                // buttons disabled while nothing is selected.
                SetProperty(ref selectedTab, value);
                SalvarSelecionadoCmd?.RaiseCanExecuteChanged();
                FecharSelecionadoCmd?.RaiseCanExecuteChanged();
            }
        }

        public ItemLinhaNavigationViewModel(List<TabItemLinhaEdit> tabItems, EventAggregator eventAgreggator, IDialogService dialogService)
        {
            this.Itens = new ObservableCollection<TabItemLinhaEdit>(tabItems);
            this.SelectedTab = this.Itens.FirstOrDefault();

            eventAgreggator.GetEvent<CloseItemLinhaEvent>().Subscribe(OnItemEditClose);
            this.dialogService = dialogService;
            this.SalvarTudoCmd = new DelegateCommand(OnSalvarTudoCmd);
            this.FecharTudoCmd = new DelegateCommand(OnFecharTudoCmd);
            this.SalvarSelecionadoCmd = new DelegateCommand(OnSalvarSelecionadoCmd, CanSalvarSelecionadoCmd);
            this.FecharSelecionadoCmd = new DelegateCommand(OFecharSelecionadoCmd, CanFecharSelecionadoCmd);
        }

        private bool CanFecharSelecionadoCmd() => this.SelectedTab != null;

        private bool CanSalvarSelecionadoCmd() => this.SelectedTab != null;

        private void OFecharSelecionadoCmd() => this.SelectedTab.ItemDataContext.FecharCommand.Execute();

        private void OnFecharTudoCmd()
        {
            // The loop ends only because each FecharCommand leads, through the close event, to
            // OnItemEditClose removing a tab. A close that removed nothing would leave Count
            // unchanged, and the loop would run again on the same first tab.
            while (this.Itens.Count > 0)
            {
                Itens.FirstOrDefault().ItemDataContext.FecharCommand.Execute();
            }
        }

        private void OnItemEditClose(CloseItemLinhaEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            // With one tab left, any close event empties the list without comparing ids. Otherwise
            // the tab is matched by Item.Id, and an id that no tab has removes nothing.
            if (this.Itens.Count == 1)
            {
                this.Itens.Clear();
            }
            else
            {
                var item = this.Itens.FirstOrDefault(x => x.Item.Id == args.Item.Id);
                if (item != null)
                {
                    this.Itens.Remove(item);
                }
            }

            // A null dialog service is accepted; in that case nothing is closed when the last tab
            // goes.
            if (this.Itens.Count == 0 && this.dialogService != null)
            {
                this.dialogService.Close();
            }
        }

        private void OnSalvarSelecionadoCmd() => this.SelectedTab.ItemDataContext.SalvarCommand.Execute();

        private void OnSalvarTudoCmd()
        {
            // ToList takes a snapshot of the tabs, so removals made by close events during a save
            // don't modify the collection being enumerated.
            foreach (var item in this.Itens.ToList())
            {
                item.ItemDataContext.SalvarCommand.Execute();
            }
        }
    }
}
