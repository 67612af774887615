/*
 * Maps ItemDiametroTipo as a link row holding IdItem and IdDiametroTipo. The DiametroTipo
 * navigation property is ignored, so Dommel never fills or saves it.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class ItemDiametroTipoMap : DommelEntityMap<ItemDiametroTipo>
    {
        public ItemDiametroTipoMap()
        {
            ToTable("ItemDiametroTipo");
            Map(x => x.Id).ToColumn("Id").IsKey();
            Map(x => x.IdItem).ToColumn("IdItem");
            Map(x => x.IdDiametroTipo).ToColumn("IdDiametroTipo");
            Map(x => x.DiametroTipo).Ignore();
        }
    }
}
