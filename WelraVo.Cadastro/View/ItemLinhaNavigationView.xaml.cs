using WelraVo.Cadastro.Data;
using WelraVo.Cadastro.Interfaces;
using WelraVo.Cadastro.ViewModel;
using Prism.Events;
using System.Collections.Generic;
using System.Windows;

namespace WelraVo.Cadastro.View
{
    /// <summary>
    /// One tab per item line; the navigation view model closes this window when the last tab closes.
    /// </summary>
    public partial class ItemLinhaNavigationView : Window, IDialogService
    {
        public ItemLinhaNavigationView(List<TabItemLinhaEdit> tabItems, EventAggregator eventAgreggator)
        {
            InitializeComponent();
            DataContext = new ItemLinhaNavigationViewModel(tabItems, eventAgreggator, this);
        }
    }
}
