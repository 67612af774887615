/*
 * View wrapper over a DiametroTipo in the grouped item tree. It carries the items that use that
 * diameter and a numeric reading of the name for sorting.
 */
using WelraVo.Data.Converter;
using WelraVo.Data.Model;
using System.Collections.Generic;

namespace WelraVo.Data.Wrapper
{
    public class DiametroTipoWrapper : IWrapper<DiametroTipo>
    {
        /// <summary>
        /// Numeric value of Nome from DiamentroNumericoConverter; TsHidroWrapperManager sorts
        /// diameters ascending by it.
        /// </summary>
        public double DiamentroNumerico
        {
            get
            {
                return DiamentroNumericoConverter.Converter(Nome);
            }
        }

        /// <summary>
        /// Id and Nome read and write through Model, so Model must be set before either is used.
        /// </summary>
        public long Id
        {
            get
            {
                return Model.Id;
            }
        }

        public List<ItemWrapper> Items { get; set; }

        public DiametroTipo Model { get; set; }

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

        public override string ToString()
        {
            return Model.ToString();
        }
    }
}
