/*
 * Maps RamalVentilacaoSemVaso onto its own table, with Id as the key and the UhcMinimo, UhcMaximo
 * and Dn columns matched case-sensitively, the same layout as RamalVentilacaoComVasoMap.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    class RamalVentilacaoSemVasoMap : DommelEntityMap<RamalVentilacaoSemVaso>
    {
        public RamalVentilacaoSemVasoMap()
        {
            ToTable("RamalVentilacaoSemVaso");
            Map(x => x.Id).ToColumn("Id", true).IsKey();
            Map(x => x.UhcMinimo).ToColumn("UhcMinimo", true);
            Map(x => x.UhcMaximo).ToColumn("UhcMaximo", true);
            Map(x => x.Dn).ToColumn("Dn", true);
        }
    }
}
