/*
 * Repository for TaxaOcupacao that seeds its table when constructed. If GetAll finds no rows, the
 * constructor builds eleven fixed occupancy rates and stores them through the inherited Add. Any
 * code that creates this repository can therefore write to the database on first use.
 */
using WelraVo.Data.Model;
using System.Linq;

namespace WelraVo.Data.Repositories
{
    public class TaxaOcupacaoRepository : GenericRepository<TaxaOcupacao>
    {
        public TaxaOcupacaoRepository() : base()
        {
            // Every construction reads all rows just to count them. The seed runs only when the
            // table is empty, so later instances leave existing data untouched.
            if (this.GetAll().Count() == 0)
                AddDadosTaxaOcupacao();
        }

        private void AddDadosTaxaOcupacao()
        {
            // Each entry sets UnidadeEnum rather than a raw unit value. Taxa takes fractional
            // values, for example 1.5 for Restaurantes, and the unit is either Pessoa or PessoaM2.
            var dados = new System.Collections.Generic.List<TaxaOcupacao>
            {
                new TaxaOcupacao() { Nome = "Dormitório Social", Taxa = 2, UnidadeEnum = UnidadeTaxaOcupacao.Pessoa },
                new TaxaOcupacao() { Nome = "Dormitório de Serviço", Taxa = 1, UnidadeEnum = UnidadeTaxaOcupacao.Pessoa },
                new TaxaOcupacao() { Nome = "Escritório de uma só locadora", Taxa = 7, UnidadeEnum = UnidadeTaxaOcupacao.PessoaM2 },
                new TaxaOcupacao() { Nome = "Escritório de mais de uma locadora", Taxa = 5, UnidadeEnum = UnidadeTaxaOcupacao.PessoaM2 },
                new TaxaOcupacao() { Nome = "Restaurantes", Taxa = 1.5, UnidadeEnum = UnidadeTaxaOcupacao.PessoaM2 },
                new TaxaOcupacao() { Nome = "Lojas - Pavimento térreo", Taxa = 2.5, UnidadeEnum = UnidadeTaxaOcupacao.PessoaM2 },
                new TaxaOcupacao() { Nome = "Lojas - Pavimentos superiores", Taxa = 5, UnidadeEnum = UnidadeTaxaOcupacao.PessoaM2 },
                new TaxaOcupacao() { Nome = "Supermercados", Taxa = 2.5, UnidadeEnum = UnidadeTaxaOcupacao.PessoaM2 },
                new TaxaOcupacao() { Nome = "Shopping center", Taxa = 5, UnidadeEnum = UnidadeTaxaOcupacao.PessoaM2 },
                new TaxaOcupacao() { Nome = "Salões de Hotéis", Taxa = 5.5, UnidadeEnum = UnidadeTaxaOcupacao.PessoaM2 },
                new TaxaOcupacao() { Nome = "Museus", Taxa = 5.5, UnidadeEnum = UnidadeTaxaOcupacao.PessoaM2 }
            };

            // The whole list is passed to the inherited Add in a single call.
            this.Add(dados);
        }
    }
}
