using WelraVo.Cadastro.Interfaces;
using System.Windows;

namespace WelraVo.Cadastro.View
{
    /// <summary>
    /// Picks the line that an item line is duplicated into; the window is the AplicarCmd parameter.
    /// </summary>
    public partial class SelecionartLinhaView : Window, IDialogService
    {
        public SelecionartLinhaView()
        {
            InitializeComponent();
        }
    }
}
