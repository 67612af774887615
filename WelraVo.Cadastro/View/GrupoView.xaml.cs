using WelraVo.Cadastro.Interfaces;
using System.Windows;

namespace WelraVo.Cadastro.View
{
    /// <summary>
    /// Group dialog over a GrupoViewModel set by the caller; the window is the SalvarCmd parameter.
    /// </summary>
    public partial class GrupoView : Window, IDialogService
    {
        public GrupoView()
        {
            InitializeComponent();
        }
    }
}
