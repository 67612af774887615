/*
 * Registers a Dommel map for UhcAparelhosNaoRelacionados whose constructor sets no table or
 * columns.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    class UhcAparelhosNaoRelacionadosMap : DommelEntityMap<UhcAparelhosNaoRelacionados>
    {
        public UhcAparelhosNaoRelacionadosMap()
        {
        }
    }
}
