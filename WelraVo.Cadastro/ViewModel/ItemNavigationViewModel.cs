/*
 * Hosts a list of item edit tabs and lets the user save or close the selected tab or all of them.
 * Every action runs the selected or listed tab's own ItemDataContext SalvarCommand or
 * FecharCommand. Tabs are removed only in OnItemEditClose, which handles CloseItemEvent from the
 * event aggregator. When no tabs remain, the injected dialog service, if one was given, is closed.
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
    internal class ItemNavigationViewModel : BindableBase
    {
        private readonly IDialogService dialogService;
        private TabItemEdit selectedTab;

        public DelegateCommand FecharSelecionadoCmd { get; set; }
        public DelegateCommand FecharTudoCmd { get; set; }
        public ObservableCollection<TabItemEdit> Itens { get; set; }
        public DelegateCommand SalvarSelecionadoCmd { get; set; }
        public DelegateCommand SalvarTudoCmd { get; set; }

        public TabItemEdit SelectedTab
        {
            get { return selectedTab; }
            set
            {
                // The constructor assigns SelectedTab before the commands exist, hence the
                // null-conditional calls. Raising CanExecuteChanged re-evaluates whether a tab is
                // selected, so the selected-tab buttons follow the selection.
                SetProperty(ref selectedTab, value);
                SalvarSelecionadoCmd?.RaiseCanExecuteChanged();
                FecharSelecionadoCmd?.RaiseCanExecuteChanged();
            }
        }

        public ItemNavigationViewModel(List<TabItemEdit> tabItems, EventAggregator eventAgreggator, IDialogService dialogService)
        {
            this.Itens = new ObservableCollection<TabItemEdit>(tabItems);
            this.SelectedTab = this.Itens.FirstOrDefault();

            eventAgreggator.GetEvent<CloseItemEvent>().Subscribe(OnItemEditClose);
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
            // Count drops only when a close event reaches OnItemEditClose and it removes a tab.
            // Each pass therefore depends on the first tab's FecharCommand publishing that event;
            // otherwise the same tab would be closed again.
            while (this.Itens.Count > 0)
            {
                Itens.FirstOrDefault().ItemDataContext.FecharCommand.Execute();
            }
        }

        private void OnItemEditClose(CloseItemEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            // A single remaining tab is cleared whatever the event's Item.Id is. With more tabs,
            // only the tab whose Item.Id matches is removed, and an unmatched id changes nothing.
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

            // The dialog service may be null, in which case emptying the list closes nothing.
            if (this.Itens.Count == 0 && this.dialogService != null)
            {
                this.dialogService.Close();
            }
        }

        private void OnSalvarSelecionadoCmd() => this.SelectedTab.ItemDataContext.SalvarCommand.Execute();

        private void OnSalvarTudoCmd()
        {
            // A copy is iterated because each successful save publishes a close event that removes
            // the tab from Itens; a tab that fails validation stays open.
            foreach (var item in this.Itens.ToList())
            {
                item.ItemDataContext.SalvarCommand.Execute();
            }
        }
    }
}
