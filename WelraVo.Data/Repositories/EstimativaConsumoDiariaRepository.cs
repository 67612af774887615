/*
 * Seeds the daily consumption estimate table with a fixed catalogue the first time the repository
 * is built on an empty table. The constructor reads every row through the inherited GetAll. Only
 * when that yields nothing does it call AddDadosEstimativaConsumoDiaria, which builds 34
 * EstimativaConsumoDiaria entries in memory and hands them to the inherited batch Add. All other
 * reads and writes go through GenericRepository unchanged, so later lookups see the seeded rows
 * with the Ids written back during insertion.
 */
using WelraVo.Data.Model;
using System.Collections.Generic;
using System.Linq;

namespace WelraVo.Data.Repositories
{
    /// <summary>
    /// Adds no query methods of its own, so apart from seeding it behaves exactly like
    /// GenericRepository for EstimativaConsumoDiaria, and each inherited call opens its own
    /// DbSession. Code that only needs to read the estimates still pays for the emptiness check
    /// below, because that check lives in the constructor.
    /// </summary>
    public class EstimativaConsumoDiariaRepository : GenericRepository<EstimativaConsumoDiaria>
    {
        /// <summary>
        /// Every construction runs a database read, so creating the repository needs a reachable
        /// database. An exception from that read is not caught here and leaves the caller without
        /// an instance. The check and any seeding finish before the new object is handed back.
        /// </summary>
        public EstimativaConsumoDiariaRepository()
        {
            // GetAll with no predicate takes the unfiltered path in GenericRepository and returns
            // every stored estimate, not just a count, so the whole table is read to decide
            // whether seeding is needed.
            var items = this.GetAll();
            // The test is all-or-nothing: a table with even one row, for example only the Manual
            // entry, is left as it is, and the other 33 entries are never added. Edits to the
            // catalogue below therefore reach only databases whose table is still empty.
            if (items.Count<EstimativaConsumoDiaria>() == 0)
            {
                // This runs only on the empty branch and inside the constructor, so the instance
                // is returned only after every entry has been inserted or an insert has thrown.
                AddDadosEstimativaConsumoDiaria();
            }
        }


        /// <summary>
        /// Builds the full catalogue and inserts it without looking at what is already stored, so
        /// calling it directly on a filled table adds all 34 entries again with new Ids. The
        /// constructor's emptiness check is the only guard, and being internal, the method can be
        /// reached from anywhere in this assembly, not only from the constructor.
        /// </summary>
        internal void AddDadosEstimativaConsumoDiaria()
        {
            // Each entry pairs a display Nome with a unit (UnidadeEnum), a ConsumoMinimo and a
            // TipoPredio. Seven entries also set ConsumoMaximo, giving a range such as 200 to 250
            // for Apartamentos em geral; the other 27 set only ConsumoMinimo and leave
            // ConsumoMaximo at the model's default. TipoPredio is not unique: Residencial covers 4
            // rows, ServicoPublico 19 and ServicoIndustrial 5, while the four Predio variants,
            // Piscina and Manual have one each. A lookup by TipoPredio alone can therefore return
            // several rows, and Nome, distinct on every entry, is what tells them apart.
            List<EstimativaConsumoDiaria> items = new List<EstimativaConsumoDiaria>
            {

                new EstimativaConsumoDiaria()
                {
                    // The first entry, Manual, uses TipoPredio.Manual with ConsumoMinimo 0 and no
                    // maximum, and it is the only zero in the list. Not every value is whole: Rega
                    // de Jardim uses 1.5, so ConsumoMinimo has to accept a fractional literal.
                    // Units also vary per row, from PerCapita and PorLeito to Sem for Apartamento
                    // do Zelador and LaminaDaguaCmDia for Piscinas. A ConsumoMinimo can therefore
                    // only be compared with rows that share its UnidadeEnum.
                    Nome = "Manual",
                    UnidadeEnum = UnidadeEstimativaConsumo.PerCapita,
                    ConsumoMinimo = 0,
                    TipoPredioEnum = TipoPredio.Manual
                },
                new EstimativaConsumoDiaria()
                {
                    Nome = "Apartamentos em geral",
                    UnidadeEnum = UnidadeEstimativaConsumo.PerCapita,
                    ConsumoMinimo = 200,
                    ConsumoMaximo = 250,
                    TipoPredioEnum = TipoPredio.Predio
                },
                new EstimativaConsumoDiaria()
                {
                    Nome = "Apartamentos de luxo",
                    UnidadeEnum = UnidadeEstimativaConsumo.PorDormitorio,
                    ConsumoMinimo = 200,
                    ConsumoMaximo = 400,
                    TipoPredioEnum = TipoPredio.PredioLuxo
                },
                new EstimativaConsumoDiaria()
                {
                    Nome = "Residencias de luxo",
                    UnidadeEnum = UnidadeEstimativaConsumo.PerCapita,
                    ConsumoMinimo = 300,
                    ConsumoMaximo = 400,
                    TipoPredioEnum = TipoPredio.Residencial
                },

                new EstimativaConsumoDiaria()
                {
                    Nome = "Residencias de médio valor",
                    UnidadeEnum = UnidadeEstimativaConsumo.PerCapita,
                    ConsumoMinimo = 150,
                    TipoPredioEnum = TipoPredio.Residencial
                },

                new EstimativaConsumoDiaria()
                {
                    Nome = "Residencias populares e rurais",
                    UnidadeEnum = UnidadeEstimativaConsumo.PerCapita,
                    ConsumoMinimo = 120,
                    TipoPredioEnum = TipoPredio.Residencial
                },


                new EstimativaConsumoDiaria()
                {
                    Nome = "Alojamento Provisórios de obra",
                    UnidadeEnum = UnidadeEstimativaConsumo.PerCapita,
                    ConsumoMinimo = 80,
                    TipoPredioEnum = TipoPredio.Residencial
                },

                 new EstimativaConsumoDiaria()
                {
                    Nome = "Apartamentos - Quarto da Empregada",
                    UnidadeEnum = UnidadeEstimativaConsumo.PerCapita,
                    ConsumoMinimo = 300,
                    TipoPredioEnum = TipoPredio.PredioQuartoEmpregada
                },
                  new EstimativaConsumoDiaria()
                  {
                      Nome = "Apartamento do Zelador",
                      UnidadeEnum = UnidadeEstimativaConsumo.Sem,
                      ConsumoMinimo = 600,
                      ConsumoMaximo = 1000,
                      TipoPredioEnum = TipoPredio.PredioAptZelador
                  },
                  new EstimativaConsumoDiaria()
                 {
                     Nome = "Edifícios de escritórios e comerciais",
                     UnidadeEnum = UnidadeEstimativaConsumo.PorOcupanteEfetivo,
                     ConsumoMinimo = 50,
                     TipoPredioEnum = TipoPredio.ServicoPublico
                 },
                   new EstimativaConsumoDiaria()
                   {
                       Nome = "Escolas, internatos",
                       UnidadeEnum = UnidadeEstimativaConsumo.PerCapita,
                       ConsumoMinimo = 150,
                       TipoPredioEnum = TipoPredio.ServicoPublico
                   },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Escolas, externatos",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorAluno,
                        ConsumoMinimo = 50,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Escolas, semi-internatos",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorAluno,
                        ConsumoMinimo = 100,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },

                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Hospitais e casas de saúde",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorLeito,
                        ConsumoMinimo = 250,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Hotéis com cozinha e lavanderia",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorHospede,
                        ConsumoMinimo = 250,
                        ConsumoMaximo = 350,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Hotéis sem cozinha e lavanderia",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorHospede,
                        ConsumoMinimo = 120,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },

                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Lavanderias",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorKgRoupaSeca,
                        ConsumoMinimo = 30,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Quarteis",
                        UnidadeEnum = UnidadeEstimativaConsumo.PerCapita,
                        ConsumoMinimo = 150,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Cavalariças",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorCavalo,
                        ConsumoMinimo = 100,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Restaurantes",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorRefeicao,
                        ConsumoMinimo = 25,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Mercados",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorM2,
                        ConsumoMinimo = 5,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Garagens e postos de serviços para automóveis",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorAutomovel,
                        ConsumoMinimo = 100,
                        ConsumoMaximo = 150,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Garagens e postos de serviços para caminhões",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorCaminhao,
                        ConsumoMinimo = 200,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },

                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Rega de Jardim",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorM2,
                        ConsumoMinimo = 1.5,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Cinema e Teatros",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorLugar,
                        ConsumoMinimo = 2,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Igrejas",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorLugar,
                        ConsumoMinimo = 2,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Ambulatórios",
                        UnidadeEnum = UnidadeEstimativaConsumo.PerCapita,
                        ConsumoMinimo = 25,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Creches",
                        UnidadeEnum = UnidadeEstimativaConsumo.PerCapita,
                        ConsumoMinimo = 50,
                        TipoPredioEnum = TipoPredio.ServicoPublico
                    },


                     new EstimativaConsumoDiaria()
                     {
                         Nome = "Fabricas (Uso pessoal)",
                         UnidadeEnum = UnidadeEstimativaConsumo.PorOperario,
                         ConsumoMinimo = 70,
                         ConsumoMaximo = 80,
                         TipoPredioEnum = TipoPredio.ServicoIndustrial
                     },
                     new EstimativaConsumoDiaria()
                     {
                         Nome = "Fabricas com restaurante",
                         UnidadeEnum = UnidadeEstimativaConsumo.PorOperario,
                         ConsumoMinimo = 100,
                         TipoPredioEnum = TipoPredio.ServicoIndustrial
                     },
                       new EstimativaConsumoDiaria()
                       {
                           Nome = "Usinas de leite",
                           UnidadeEnum = UnidadeEstimativaConsumo.PorLitroLeite,
                           ConsumoMinimo = 5,
                           TipoPredioEnum = TipoPredio.ServicoIndustrial
                       },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Matadouros (para animais de grande porte)",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorAnimalAbtido,
                        ConsumoMinimo = 300,
                        TipoPredioEnum = TipoPredio.ServicoIndustrial
                    },
                    new EstimativaConsumoDiaria()
                    {
                        Nome = "Matadouros (para animais de pequeno porte)",
                        UnidadeEnum = UnidadeEstimativaConsumo.PorAnimalAbtido,
                        ConsumoMinimo = 150,
                        TipoPredioEnum = TipoPredio.ServicoIndustrial
                    },


                     new EstimativaConsumoDiaria()
                     {
                         Nome = "Piscinas",
                         UnidadeEnum = UnidadeEstimativaConsumo.LaminaDaguaCmDia,
                         ConsumoMinimo = 2,
                         TipoPredioEnum = TipoPredio.Piscina
                     }
            };


            // The list goes to the inherited batch Add, which opens one DbSession and inserts the
            // entries one at a time in list order, so Manual goes first and Piscinas last. It
            // writes each returned key into the entry's Id. Add returns the number of entries it
            // iterated, here 34, but that value is dropped. An exception partway through stops the
            // loop, and nothing here removes the entries already inserted.
            this.Add(items);
        }
    }
}
