/*
 * Maps SubItem's Id, IdItem, IdSubItem and Quantidade properties onto same-named columns of the
 * SubItem table.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class SubItemMap : DommelEntityMap<SubItem>
    {
        public SubItemMap()
        {
            ToTable("SubItem");

            Map(x => x.Id).ToColumn("Id").IsAutoIdentity();
            Map(x => x.IdItem).ToColumn("IdItem");
            Map(x => x.IdSubItem).ToColumn("IdSubItem");
            Map(x => x.Quantidade).ToColumn("Quantidade");

            // ItemSub and Item are ignored, so neither is bound to any column.
            Map(x => x.ItemSub).Ignore();
            Map(x => x.Item).Ignore();
        }
    }
}
