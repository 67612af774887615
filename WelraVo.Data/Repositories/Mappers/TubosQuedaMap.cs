/*
 * Registers a Dommel map for TubosQueda whose constructor sets no table or columns.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    class TubosQuedaMap : DommelEntityMap<TubosQueda>
    {
        public TubosQuedaMap()
        {
        }
    }
}
