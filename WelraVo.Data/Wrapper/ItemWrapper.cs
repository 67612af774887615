/*
 * Leaf node of the grouped item tree, wrapping one Item given at construction and exposing its Id
 * and Nome.
 */
using WelraVo.Data.Model;

namespace WelraVo.Data.Wrapper
{
    public class ItemWrapper : IWrapper<Item>
    {
        public long Id
        {
            get
            {
                // Reads through Model. TsHidroWrapperManager groups wrappers by this Id to drop
                // repeated items.
                return Model.Id;
            }
        }

        public Item Model { get; set; }

        public string Nome
        {
            get
            {
                return Model.Nome;
            }
            set
            {
                Model.Nome = value;
            }
        }
        /// <summary>
        /// Construtor.
        /// </summary>
        public ItemWrapper(Item item)
        {
            // The item is supplied at construction, unlike the other wrappers, which are filled
            // through object initialisers.
            Model = item;
        }

        public override string ToString()
        {
            return Model.ToString();
        }
    }
}
