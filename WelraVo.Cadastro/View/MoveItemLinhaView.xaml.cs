using WelraVo.Cadastro.Interfaces;
using System.Windows;

namespace WelraVo.Cadastro.View
{
    /// <summary>
    /// Picks the item line that the selected items move to; the window is the MoverCmd parameter.
    /// </summary>
    public partial class MoveItemLinhaView : Window, IDialogService
    {
        public MoveItemLinhaView()
        {
            InitializeComponent();
        }
    }
}
