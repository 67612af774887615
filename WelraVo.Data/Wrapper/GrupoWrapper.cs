/*
 * Top node of the grouped item tree: a Grupo with its lines. Id and Nome pass through to the
 * wrapped model.
 */
using WelraVo.Data.Model;
using System.Collections.Generic;

namespace WelraVo.Data.Wrapper
{
    public class GrupoWrapper : IWrapper<Grupo>
    {
        public long Id
        {
            get
            {
                return Model.Id;
            }
        }

        /// <summary>
        /// Filled by TsHidroWrapperManager and sorted with preferred lines first.
        /// </summary>
        public List<LinhaWrapper> Linhas { get; set; }

        public Grupo Model { get; set; }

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
        /// Delegates to Grupo.ToString, which returns Nome.
        /// </summary>
        public override string ToString()
        {
            return Model.ToString();
        }
    }
}
