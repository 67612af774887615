using WelraVo.Cadastro.Data;
using WelraVo.Cadastro.Interfaces;
using WelraVo.Cadastro.ViewModel;
using Prism.Events;
using System.Collections.Generic;
using System.Windows;

namespace WelraVo.Cadastro.View
{
    /// <summary>
    /// One tab per item; the navigation view model closes this window when the last tab closes.
    /// </summary>
    public partial class ItemNavigationView : Window, IDialogService
    {
        public ItemNavigationView(List<TabItemEdit> tabItems, EventAggregator eventAgreggator)
        {
            InitializeComponent();
            DataContext = new ItemNavigationViewModel(tabItems, eventAgreggator, this);
        }
    }
}
