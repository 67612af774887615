/*
 * Maps UhcColetoresSubcoletores onto its same-named table, binding Id, Dn and four Declividade
 * properties to identically named columns.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    class UhcColetoresSubcoletoresMap : DommelEntityMap<UhcColetoresSubcoletores>
    {

        public UhcColetoresSubcoletoresMap()
        {
            ToTable("UhcColetoresSubcoletores");

            // Id is the key whose value the database generates.
            Map(x => x.Id).ToColumn("Id").IsAutoIdentity();
            Map(x => x.Dn).ToColumn("Dn");

            // Each Declividade property keeps its suffix, such as _05, in the column name.
            Map(x => x.Declividade_05).ToColumn("Declividade_05");
            Map(x => x.Declividade_1).ToColumn("Declividade_1");
            Map(x => x.Declividade_2).ToColumn("Declividade_2");
            Map(x => x.Declividade_4).ToColumn("Declividade_4");
        }
    }
}
