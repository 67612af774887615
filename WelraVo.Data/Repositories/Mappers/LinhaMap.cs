/*
 * Maps Linha onto the Linha table with Id as the key and four columns matched case-sensitively;
 * TipoLinhaEnum and Grupo are left out of the column mapping.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class LinhaMap : DommelEntityMap<Linha>
    {
        public LinhaMap()
        {
            ToTable("Linha");
            Map(x => x.Id).ToColumn("Id", true).IsKey();
            Map(x => x.Nome).ToColumn("Nome", true);
            Map(x => x.IdGrupo).ToColumn("IdGrupo", true);
            Map(x => x.TipoLinha).ToColumn("TipoLinha", true);
            Map(x => x.Indice).ToColumn("Indice", true);

            Map(x => x.TipoLinhaEnum).Ignore();
            Map(x => x.Grupo).Ignore();
        }
    }
}
