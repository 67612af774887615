/*
 * Maps DiametroTipo to its table using only two columns: Id as the key, and Nome.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class DiametroTipoMap : DommelEntityMap<DiametroTipo>
    {
        public DiametroTipoMap()
        {
            ToTable("DiametroTipo");
            Map(x => x.Id).ToColumn("Id").IsKey();
            Map(x => x.Nome).ToColumn("Nome");
        }
    }
}
