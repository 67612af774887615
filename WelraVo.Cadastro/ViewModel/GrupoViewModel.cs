using WelraVo.Cadastro.Interfaces;
using WelraVo.Data.Model;
using Prism.Commands;

namespace WelraVo.Cadastro.ViewModel
{
    /// <summary>
    /// Group dialog: starts from the group's fields and never writes them back. The caller reads
    /// Nome and GrupoPreferencial after an accepted dialog, checks for a duplicate name and saves.
    /// </summary>
    public class GrupoViewModel : BindableBaseErros
    {
        private bool grupoPreferencial;
        public bool GrupoPreferencial { get => grupoPreferencial; set => SetProperty(ref grupoPreferencial, value); }

        private string nome;
        public string Nome { get => nome; set => SetProperty(ref nome, value); }

        public DelegateCommand<IDialogService> SalvarCmd { get; set; }

        public GrupoViewModel(Grupo grupo)
        {
            Nome = grupo.Nome;
            GrupoPreferencial = grupo.Preferencial;
            SalvarCmd = new DelegateCommand<IDialogService>(OnSalvarCmd);
        }

        /// <summary>
        /// A blank name keeps the dialog open with the message in Erros.
        /// </summary>
        private void OnSalvarCmd(IDialogService dialog)
        {
            if (string.IsNullOrWhiteSpace(Nome))
            {
                this.Erros = "O nome do grupo deve ser preenchido!";
                return;
            }
            this.Erros = "";

            dialog.DialogResult = true;
            dialog.Close();
        }
    }
}
