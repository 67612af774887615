/*
 * Maps TaxaOcupacao's Id, Nome, Unidade and Taxa properties onto same-named columns of the
 * TaxaOcupacao table.
 */
using Dapper.FluentMap.Dommel.Mapping;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public class TaxaOcupacaoMap : DommelEntityMap<TaxaOcupacao>
    {
        public TaxaOcupacaoMap()
        {
            ToTable("TaxaOcupacao");

            Map(x => x.Id).ToColumn("Id").IsAutoIdentity();
            Map(x => x.Nome).ToColumn("Nome");
            Map(x => x.Unidade).ToColumn("Unidade");
            Map(x => x.Taxa).ToColumn("Taxa");


            // UnidadeEnum is ignored, so only the Unidade column is bound.
            Map(x => x.UnidadeEnum).Ignore();
        }
    }
}
