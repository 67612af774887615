/*
 * Prism pub/sub event whose payload pairs an ItemWrapper with a flag saying whether it is saved.
 */
using WelraVo.Cadastro.Data;
using Prism.Events;

namespace WelraVo.Cadastro.Events
{
    public class CloseItemEvent : PubSubEvent<CloseItemEventArgs>
    {
    }

    public class CloseItemEventArgs
    {
        public bool IsSave { get; set; }
        public ItemWrapper Item { get; set; }
    }

}
