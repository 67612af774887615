/*
 * Middle node of the grouped item tree: a Linha with the diameter types found among its items. Id
 * and Nome pass through to the model.
 */
using WelraVo.Data.Model;
using System.Collections.Generic;

namespace WelraVo.Data.Wrapper
{
    public class LinhaWrapper : IWrapper<Linha>
    {
        /// <summary>
        /// Filled by TsHidroWrapperManager and sorted ascending by the numeric diameter value.
        /// </summary>
        public List<DiametroTipoWrapper> DiametroTipos { get; set; }

        public long Id
        {
            get
            {
                return Model.Id;
            }
        }

        public Linha Model { get; set; }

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
