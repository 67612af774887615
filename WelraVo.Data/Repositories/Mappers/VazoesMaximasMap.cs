/*
 * Maps VazoesMaximas' Id, DiametroExterno, DiametroPolegada and VazaoMaxima properties onto
 * same-named columns of the VazoesMaximas table.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class VazoesMaximasMap : DommelEntityMap<VazoesMaximas>
    {
        public VazoesMaximasMap()
        {
            ToTable("VazoesMaximas");

            Map(x => x.Id).ToColumn("Id").IsAutoIdentity();
            Map(x => x.DiametroExterno).ToColumn("DiametroExterno");
            Map(x => x.DiametroPolegada).ToColumn("DiametroPolegada");
            Map(x => x.VazaoMaxima).ToColumn("VazaoMaxima");

            // Diametro_DiametroPolegada is ignored, so it is bound to no column.
            Map(x => x.Diametro_DiametroPolegada).Ignore();
        }
    }
}
