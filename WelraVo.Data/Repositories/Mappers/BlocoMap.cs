/*
 * Maps Bloco to the Bloco table with Id as the key. The two enum views and the Saidas collection
 * are ignored, so Dommel neither reads nor writes them as columns.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class BlocoMap : DommelEntityMap<Bloco>
    {
        public BlocoMap()
        {
            ToTable("Bloco");
            Map(x => x.Id).ToColumn("Id").IsKey();
            Map(x => x.IdItem).ToColumn("IdItem");
            Map(x => x.Nome).ToColumn("Nome");
            Map(x => x.TipoInsercao).ToColumn("TipoInsercao");
            Map(x => x.Vista).ToColumn("Vista");
            Map(x => x.TipoInsercaoEnum).Ignore();
            Map(x => x.VistaEnum).Ignore();
            Map(x => x.Saidas).Ignore();
        }
    }
}
