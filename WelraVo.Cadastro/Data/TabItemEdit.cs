/*
 * Holds one edit tab: its header, the view model bound to it, and the edited item, which is fixed
 * once constructed.
 */
using WelraVo.Cadastro.ViewModel;

namespace WelraVo.Cadastro.Data
{
    public class TabItemEdit
    {
        public string Header { get; set; }
        public ItemWrapper Item { get; }

        public ItemViewModel ItemDataContext { get; set; }

        public TabItemEdit(string header, ItemViewModel itemDataContext, ItemWrapper item)
        {
            Header = header;
            ItemDataContext = itemDataContext;
            Item = item;
        }
    }
}
