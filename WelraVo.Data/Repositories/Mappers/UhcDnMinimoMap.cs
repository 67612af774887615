/*
 * Maps UhcDnMinimo's Id, AparelhoSanitario, NumeroUHC and DiametroMinimo properties onto
 * same-named columns of the UhcDnMinimo table.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;


namespace WelraVo.Data.Repositories.Mappers
{
    public class UhcDnMinimoMap : DommelEntityMap<UhcDnMinimo>
    {
        public UhcDnMinimoMap()
        {
            ToTable("UhcDnMinimo");

            // Id is marked as the key the database generates.
            Map(x => x.Id).ToColumn("Id").IsAutoIdentity();
            Map(x => x.AparelhoSanitario).ToColumn("AparelhoSanitario");
            Map(x => x.NumeroUHC).ToColumn("NumeroUHC");
            Map(x => x.DiametroMinimo).ToColumn("DiametroMinimo");
        }
    }
}
