using System.Windows.Controls;

namespace WelraVo.Cadastro.View
{
    /// <summary>
    /// Tab editor of a ItemLinhaViewModel; the navigation windows show it through the DataTemplate in App.xaml.
    /// </summary>
    public partial class ItemLinhaView : UserControl
    {
        public ItemLinhaView()
        {
            InitializeComponent();
        }
    }
}
