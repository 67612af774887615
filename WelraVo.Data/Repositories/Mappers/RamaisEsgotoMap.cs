/*
 * Declares no table, key or column settings for RamaisEsgoto, so the library defaults apply.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    class RamaisEsgotoMap : DommelEntityMap<RamaisEsgoto>
    {
        public RamaisEsgotoMap()
        {
        }
    }
}
