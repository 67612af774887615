/*
 * Maps the Saida entity onto the Saida table for Dapper.FluentMap with Dommel, binding each listed
 * property to a column of the same name.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class SaidaMap : DommelEntityMap<Saida>
    {
        public SaidaMap()
        {
            ToTable("Saida");

            // IsAutoIdentity marks Id as the key whose value the database generates.
            Map(x => x.Id).ToColumn("Id").IsAutoIdentity();
            Map(x => x.IdBloco).ToColumn("IdBloco");

            Map(x => x.Angulo).ToColumn("Angulo");
            Map(x => x.Distancia).ToColumn("Distancia");
            Map(x => x.IsRoscavel).ToColumn("IsRoscavel");
            Map(x => x.DiametroTipo).ToColumn("DiametroTipo");

            Map(x => x.Unifilar).ToColumn("Unifilar");

        }
    }
}
