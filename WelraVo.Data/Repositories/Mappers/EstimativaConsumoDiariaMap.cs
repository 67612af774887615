/*
 * Maps EstimativaConsumoDiaria to its table with Id as the key, plus name, unit, minimum and
 * maximum consumption, and building type columns.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class EstimativaConsumoDiariaMap : DommelEntityMap<EstimativaConsumoDiaria>
    {
        public EstimativaConsumoDiariaMap()
        {
            ToTable("EstimativaConsumoDiaria");
            Map(x => x.Id).ToColumn("Id").IsKey();
            Map(x => x.Nome).ToColumn("Nome");
            Map(x => x.Unidade).ToColumn("Unidade");
            Map(x => x.ConsumoMinimo).ToColumn("ConsumoMinimo");
            Map(x => x.ConsumoMaximo).ToColumn("ConsumoMaximo");
            Map(x => x.TipoPredio).ToColumn("TipoPredio");
            // UnidadeEnum and TipoPredioEnum are ignored, so only the stored Unidade and
            // TipoPredio values persist.
            Map(x => x.UnidadeEnum).Ignore();
            Map(x => x.TipoPredioEnum).Ignore();
        }
    }
}
