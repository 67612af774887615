/*
 * Dialog view model for choosing one ItemLinhaWrapper from a list: the selection binds to
 * ItemLinha, and MoverCmd closes the given dialog with a true result only when something is
 * selected, otherwise it shows an error through Erros.
 */
using System.Collections.Generic;
using Prism.Commands;
using WelraVo.Cadastro.Data;
using System.Collections.ObjectModel;
using WelraVo.Cadastro.Interfaces;

namespace WelraVo.Cadastro.ViewModel
{
    public class MoveItemLinhaViewModel : BindableBaseErros
    {
        private ItemLinhaWrapper _itemLinha;

        public ItemLinhaWrapper ItemLinha
        {
            get => _itemLinha;
            set
            { SetProperty(ref _itemLinha, value);
                // MoverCmd has no CanExecute predicate, so it stays enabled; the null check in
                // OnMoverCmd reports an empty selection instead.
                MoverCmd?.RaiseCanExecuteChanged();
            }
        }
        public ObservableCollection<ItemLinhaWrapper> ItensLinha { get; set; }

        public DelegateCommand<IDialogService> MoverCmd { get; set; }

        public MoveItemLinhaViewModel(List<ItemLinhaWrapper> itensLinha)
        {
            this.ItensLinha = new ObservableCollection<ItemLinhaWrapper>(itensLinha);
            MoverCmd = new DelegateCommand<IDialogService>(OnMoverCmd);
        }

        private void OnMoverCmd(IDialogService dialog)
        {
            if (this.ItemLinha == null)
            {
                Erros = "Selecione um item para mover.";
                return;
            }
            Erros = "";
            dialog.DialogResult = true;
            dialog.Close();
        }
    }
}
