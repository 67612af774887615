/*
 * Maps PesoRelativoAguaFria onto the PesoRelativoAguaFria table, with Id as the key and every
 * other property bound case-sensitively to a column of the same name.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class PesoRelativoAguaFriaMap : DommelEntityMap<PesoRelativoAguaFria>
    {
        public PesoRelativoAguaFriaMap()
        {
            ToTable("PesoRelativoAguaFria");

            Map(x => x.Id).ToColumn("Id", true).IsKey();
            Map(x => x.AparelhoSanitario).ToColumn("AparelhoSanitario", true);
            Map(x => x.PecaUtilizacao).ToColumn("PecaUtilizacao", true);
            Map(x => x.Abreviatura).ToColumn("Abreviatura", true);
            Map(x => x.VazaoProjeto).ToColumn("VazaoProjeto", true);
            Map(x => x.PesoRelativo).ToColumn("PesoRelativo", true);
        }
    }
}
