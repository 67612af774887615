/*
 * Maps ItemLinha with Id, IdLinha, Nome and TipoItem. IsTubo, Linha and TipoItemEnum are ignored
 * and never read from or written to columns.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class ItemLinhaMap : DommelEntityMap<ItemLinha>
    {
        public ItemLinhaMap()
        {
            ToTable("ItemLinha");
            Map(x => x.Id).ToColumn("Id").IsKey();
            Map(x => x.IdLinha).ToColumn("IdLinha");
            Map(x => x.Nome).ToColumn("Nome");
            Map(x => x.TipoItem).ToColumn("TipoItem");
            Map(x => x.IsTubo).Ignore();
            Map(x => x.Linha).Ignore();
            Map(x => x.TipoItemEnum).Ignore();
        }
    }
}
