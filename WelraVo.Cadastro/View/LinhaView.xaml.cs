using WelraVo.Cadastro.Interfaces;
using WelraVo.Cadastro.ViewModel;
using WelraVo.Data.Model;
using System.Windows;

namespace WelraVo.Cadastro.View
{
    /// <summary>
    /// Line dialog; it builds its own LinhaViewModel, and the window is the SalvarCmd parameter.
    /// </summary>
    public partial class LinhaView : Window, IDialogService
    {
        public LinhaView(Linha linha, bool editar)
        {
            InitializeComponent();
            DataContext = new LinhaViewModel(linha, editar);
        }
    }
}
