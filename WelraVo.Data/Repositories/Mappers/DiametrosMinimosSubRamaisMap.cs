/*
 * Maps DiametrosMinimosSubRamais to its same-named table. Each of its four properties reads from
 * the column of the same name, with Id as the key.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class DiametrosMinimosSubRamaisMap : DommelEntityMap<DiametrosMinimosSubRamais>
    {
        public DiametrosMinimosSubRamaisMap()
        {
            ToTable("DiametrosMinimosSubRamais");
            Map(x => x.Id).ToColumn("Id").IsKey();
            Map(x => x.DiametroExterno).ToColumn("DiametroExterno");
            Map(x => x.DiametroPolegada).ToColumn("DiametroPolegada");
            Map(x => x.PecaUtilizacao).ToColumn("PecaUtilizacao");
        }
    }
}
