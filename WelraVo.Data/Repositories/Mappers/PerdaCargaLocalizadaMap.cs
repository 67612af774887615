/*
 * Maps every property of PerdaCargaLocalizada onto a column of the same name in the
 * PerdaCargaLocalizada table. Id is the key that Dommel uses to find and update rows.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class PerdaCargaLocalizadaMap : DommelEntityMap<PerdaCargaLocalizada>
    {
        public PerdaCargaLocalizadaMap()
        {
            ToTable("PerdaCargaLocalizada");

            // The true argument makes each column name match case-sensitively, so a table column
            // that differs only in letter case will not bind to its property.
            Map(x => x.Id).ToColumn("Id", true).IsKey();
            Map(x => x.DiametroExterno).ToColumn("DiametroExterno", true);
            Map(x => x.DiametroPolegada).ToColumn("DiametroPolegada", true);
            Map(x => x.Joelho90).ToColumn("Joelho90", true);
            Map(x => x.Joelho45).ToColumn("Joelho45", true);
            Map(x => x.Curva90).ToColumn("Curva90", true);
            Map(x => x.Curva45).ToColumn("Curva45", true);
            Map(x => x.Te90PassagemDireita).ToColumn("Te90PassagemDireita", true);
            // The accented í is part of both the property and the column name here and on the next
            // line, so the table's columns must spell it the same way; SaidaCanalizacao below has
            // no accent.
            Map(x => x.Te90SaídaLado).ToColumn("Te90SaídaLado", true);
            Map(x => x.Te90SaídaBilateral).ToColumn("Te90SaídaBilateral", true);
            Map(x => x.EntradaNormal).ToColumn("EntradaNormal", true);
            Map(x => x.EntradaBorda).ToColumn("EntradaBorda", true);
            Map(x => x.SaidaCanalizacao).ToColumn("SaidaCanalizacao", true);
            Map(x => x.ValvulaPeCrivo).ToColumn("ValvulaPeCrivo", true);
            Map(x => x.ValvulaRetencaoTipoLeve).ToColumn("ValvulaRetencaoTipoLeve", true);
            Map(x => x.ValvulaRetencaoTipoPesado).ToColumn("ValvulaRetencaoTipoPesado", true);
            Map(x => x.RegistroGloboAberto).ToColumn("RegistroGloboAberto", true);
            Map(x => x.RegistroGavetaAberto).ToColumn("RegistroGavetaAberto", true);
            Map(x => x.RegistroAnguloAberto).ToColumn("RegistroAnguloAberto", true);
        }
    }
}
