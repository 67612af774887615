/*
 * Binds the Item entity to the Item table for Dapper.FluentMap and Dommel. Four properties map to
 * columns of the same name, matched case-sensitively, and Id is the key.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class ItemMap : DommelEntityMap<Item>
    {
        public ItemMap()
        {
            ToTable("Item");
            Map(x => x.Id).ToColumn("Id", true).IsKey();
            Map(x => x.IdItemLinha).ToColumn("IdItemLinha", true);
            Map(x => x.Nome).ToColumn("Nome", true);
            Map(x => x.Codigo).ToColumn("Codigo", true);

            // Ignored properties get no column, so Dommel leaves them out of the SQL it generates
            // for Item.
            Map(x => x.Blocos).Ignore();
            Map(x => x.Diametros).Ignore();
            Map(x => x.DiametroTipos).Ignore();
            Map(x => x.IsTubo).Ignore();
            Map(x => x.ItemLinha).Ignore();
            Map(x => x.QtBlocos).Ignore();
            Map(x => x.QtSubItens).Ignore();
            Map(x => x.SubItems).Ignore();
        }
    }
}
