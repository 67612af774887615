using System.Windows;

namespace WelraVo.Cadastro.View
{
    /// <summary>
    /// Main catalogue screen; App gives it a MainWindowViewModel as DataContext.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
