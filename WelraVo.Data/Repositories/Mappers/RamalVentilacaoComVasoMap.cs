/*
 * Maps RamalVentilacaoComVaso onto its own table, with Id as the key and the UhcMinimo, UhcMaximo
 * and Dn columns matched case-sensitively, the same layout as RamalVentilacaoSemVasoMap.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    class RamalVentilacaoComVasoMap : DommelEntityMap<RamalVentilacaoComVaso>
    {
        public RamalVentilacaoComVasoMap()
        {
            ToTable("RamalVentilacaoComVaso");
            Map(x => x.Id).ToColumn("Id", true).IsKey();
            Map(x => x.UhcMinimo).ToColumn("UhcMinimo", true);
            Map(x => x.UhcMaximo).ToColumn("UhcMaximo", true);
            Map(x => x.Dn).ToColumn("Dn", true);
        }
    }
}
