using System.Windows.Controls;

namespace WelraVo.Cadastro.View
{
    /// <summary>
    /// Tab editor of a ItemViewModel; the navigation windows show it through the DataTemplate in App.xaml.
    /// </summary>
    public partial class ItemView : UserControl
    {
        public ItemView()
        {
            InitializeComponent();
        }
    }
}
