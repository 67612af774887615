using System.Windows;

namespace WelraVo.Cadastro.View
{
    /// <summary>
    /// Shows the report of a maintenance routine (RetornoViewModel.Texto), read-only and copyable.
    /// </summary>
    public partial class RetornoView : Window
    {
        public RetornoView()
        {
            InitializeComponent();
        }
    }
}
