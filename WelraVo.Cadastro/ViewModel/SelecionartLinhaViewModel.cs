/*
 * Dialog view model for picking a line: Linha holds the selection from Linhas, and AplicarCmd just
 * closes the dialog passed as its parameter.
 */
using System.Collections.ObjectModel;
using Prism.Commands;
using Prism.Mvvm;
using WelraVo.Cadastro.Data;
using WelraVo.Cadastro.Interfaces;

namespace WelraVo.Cadastro.ViewModel
{
    public class SelecionartLinhaViewModel : BindableBase
    {
        public DelegateCommand<IDialogService> AplicarCmd { get; set; }

        private LinhaWrapper linha;
        public LinhaWrapper Linha { get => linha; set => SetProperty(ref linha, value); }
        public ObservableCollection<LinhaWrapper> Linhas { get; set; }

        public SelecionartLinhaViewModel(ObservableCollection<LinhaWrapper> linhas)
        {
            // The caller's collection is kept, not copied, so changes on either side are shared.
            Linhas = linhas;
            AplicarCmd = new DelegateCommand<IDialogService>(OnAplicarCmd);
        }

        private void OnAplicarCmd(IDialogService dialog)
        {
            dialog.Close();
        }
    }
}
