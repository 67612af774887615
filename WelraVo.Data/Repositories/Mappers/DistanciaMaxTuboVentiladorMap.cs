/*
 * Maps DistanciaMaxTuboVentilador by Id, Dn and DistanciaMaxima. Like ColunaVentilacaoMap, this
 * class is internal to the assembly.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    class DistanciaMaxTuboVentiladorMap : DommelEntityMap<DistanciaMaxTuboVentilador>
    {
        public DistanciaMaxTuboVentiladorMap()
        {
            ToTable("DistanciaMaxTuboVentilador");
            Map(x => x.Id).ToColumn("Id").IsKey();
            Map(x => x.Dn).ToColumn("Dn");
            Map(x => x.DistanciaMaxima).ToColumn("DistanciaMaxima");
        }
    }
}
