/*
 * Prism pub/sub event whose payload pairs an ItemLinhaWrapper with a save flag; the event class is
 * internal.
 */
using WelraVo.Cadastro.Data;
using Prism.Events;

namespace WelraVo.Cadastro.Events
{
    class CloseItemLinhaEvent : PubSubEvent<CloseItemLinhaEventArgs>
    {
    }

    public class CloseItemLinhaEventArgs
    {
        public bool IsSave { get; set; }
        public ItemLinhaWrapper Item { get; set; }
    }

}
