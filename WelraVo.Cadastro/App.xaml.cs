using WelraVo.Cadastro.View;
using WelraVo.Cadastro.ViewModel;
using System.Windows;

namespace WelraVo.Cadastro
{
    /// <summary>
    /// Start of the catalogue editor: the main window over a new MainWindowViewModel, which reads
    /// the catalogue from &lt;base&gt;\DATA\WelraVo.db.
    /// </summary>
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            new MainWindow() { DataContext = new MainWindowViewModel() }.Show();
        }
    }
}
