/*
 * Holds one tab for editing an item line: its header, its view model and the edited wrapper, which
 * cannot be replaced after construction.
 */
using WelraVo.Cadastro.ViewModel;

namespace WelraVo.Cadastro.Data
{
    public class TabItemLinhaEdit
    {
        public string Header { get; set; }
        public ItemLinhaWrapper Item { get; }

        public ItemLinhaViewModel ItemDataContext { get; set; }

        public TabItemLinhaEdit(string header, ItemLinhaViewModel itemDataContext, ItemLinhaWrapper item)
        {
            Header = header;
            ItemDataContext = itemDataContext;
            Item = item;
        }
    }
}
