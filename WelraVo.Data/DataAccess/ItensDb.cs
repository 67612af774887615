/*
 * Reads every lookup table of the SQLite database into in-memory lists, then wires the rows to one
 * another through their id columns so callers navigate objects instead of querying. The
 * constructor and Recarregar both run CarregarItens, which fills every list inside one DbSession
 * and, once the session is closed, calls IncluirRelacionamentos to set navigation properties on
 * the row objects. Some lists, such as EstimativaConsumoDiarias and TaxaOcupacaos, are loaded but
 * take part in no link.
 */
using Dapper;
using WelraVo.Data.Model;
using WelraVo.Data.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WelraVo.Data.DataAccess
{
    public sealed class ItensDb
    {
        #region [ Singleton ]

        /// <summary>
        /// Lazy uses its default thread-safe mode here, so the database is read once even if
        /// several threads reach Instance first; if loading throws, the exception is cached and
        /// each later access to Instance rethrows it.
        /// </summary>
        private static readonly Lazy<ItensDb> instance = new Lazy<ItensDb>(() => new ItensDb());
        public static ItensDb Instance => instance.Value;

        #endregion [ Singleton ]

        #region [ Propriedades ]

        public List<Bloco> Blocos { get; private set; }
        public List<DiametroTipo> DiametroTipos { get; private set; }
        public List<EstimativaConsumoDiaria> EstimativaConsumoDiarias { get; private set; }
        public List<Grupo> Grupos { get; private set; }
        public List<ItemDiametroTipo> ItemDiametroTipos { get; private set; }
        public List<ItemLinha> ItemLinhas { get; private set; }
        public List<Item> Items { get; private set; }
        public List<Linha> Linhas { get; private set; }
        public List<RamaisEsgoto> RamaisEsgotos { get; private set; }
        public List<Saida> Saidas { get; private set; }
        public List<SubItem> SubItems { get; private set; }
        public List<TaxaOcupacao> TaxaOcupacaos { get; private set; }
        public List<TubosQueda> TubosQuedas { get; private set; }
        public List<UhcAparelhosNaoRelacionados> UhcAparelhosNaoRelacionados { get; private set; }
        public List<UhcColetoresSubcoletores> UhcColetoresSubcoletores { get; private set; }
        public List<UhcDnMinimo> UhcDnMinimos { get; private set; }
        public List<DistanciaMaxTuboVentilador> DistanciasMaxTuboVentilador { get; private set; }
        public List<RamalVentilacaoComVaso> RamalVentilacaoComVasos { get; set; }
        public List<RamalVentilacaoSemVaso> RamalVentilacaoSemVasos { get; set; }
        public List<ColunaVentilacao> ColunasVentilacao { get; set; }
        public List<PesoRelativoAguaFria> PesosRelativoAguaFria { get; set; }

        #endregion [ Propriedades ]

        #region [ Construtor ]

        private ItensDb()
        {
            CarregarItens();
        }

        #endregion [ Construtor ]

        #region [ Metodos Publicos ]

        /// <summary>
        /// Each reload assigns new list objects, so lists that callers kept from before still hold
        /// the old rows and old links.
        /// </summary>
        public void Recarregar()
        {
            CarregarItens();
        }

        private void CarregarItens()
        {
            // One connection serves every query; it is disposed before linking starts, because
            // linking works only on the lists already in memory.
            using (var dbSession = new DbSession())
            {
                Blocos = dbSession.Connection.Query<Bloco>("SELECT * FROM Bloco;").ToList();

                DiametroTipos = dbSession.Connection.Query<DiametroTipo>("SELECT * FROM DiametroTipo;").ToList();

                EstimativaConsumoDiarias = dbSession.Connection.Query<EstimativaConsumoDiaria>("SELECT * FROM EstimativaConsumoDiaria;").ToList();

                Grupos = dbSession.Connection.Query<Grupo>("SELECT * FROM Grupo;").ToList();

                Items = dbSession.Connection.Query<Item>("SELECT * FROM Item;").ToList();

                ItemDiametroTipos = dbSession.Connection.Query<ItemDiametroTipo>("SELECT * FROM ItemDiametroTipo;").ToList();

                ItemLinhas = dbSession.Connection.Query<ItemLinha>("SELECT * FROM ItemLinha;").ToList();

                Linhas = dbSession.Connection.Query<Linha>("SELECT * FROM Linha;").ToList();

                Saidas = dbSession.Connection.Query<Saida>("SELECT * FROM Saida;").ToList();

                SubItems = dbSession.Connection.Query<SubItem>("SELECT * FROM SubItem;").ToList();

                TaxaOcupacaos = dbSession.Connection.Query<TaxaOcupacao>("SELECT * FROM TaxaOcupacao;").ToList();

                UhcDnMinimos = dbSession.Connection.Query<UhcDnMinimo>("SELECT * FROM UhcDnMinimo;").ToList();

                UhcAparelhosNaoRelacionados = dbSession.Connection.Query<UhcAparelhosNaoRelacionados>("SELECT * FROM UhcAparelhosNaoRelacionados;").ToList();

                RamaisEsgotos = dbSession.Connection.Query<RamaisEsgoto>("SELECT * FROM RamaisEsgoto;").ToList();

                TubosQuedas = dbSession.Connection.Query<TubosQueda>("SELECT * FROM TubosQueda;").ToList();

                DistanciasMaxTuboVentilador = dbSession.Connection.Query<DistanciaMaxTuboVentilador>("SELECT * FROM DistanciaMaxTuboVentilador;").ToList();

                UhcColetoresSubcoletores = dbSession.Connection.Query<UhcColetoresSubcoletores>("SELECT * FROM UhcColetoresSubcoletores;").ToList();

                RamalVentilacaoComVasos = dbSession.Connection.Query<RamalVentilacaoComVaso>("SELECT * FROM RamalVentilacaoComVaso;").ToList();

                RamalVentilacaoSemVasos = dbSession.Connection.Query<RamalVentilacaoSemVaso>("SELECT * FROM RamalVentilacaoSemVaso;").ToList();

                ColunasVentilacao = dbSession.Connection.Query<ColunaVentilacao>("SELECT * FROM ColunaVentilacao;").ToList();

                PesosRelativoAguaFria = dbSession.Connection.Query<PesoRelativoAguaFria>("SELECT * FROM PesoRelativoAguaFria;").ToList();
            }

            // Runs only after all lists are assigned, since each linking pass looks rows up in
            // other lists.
            IncluirRelacionamentos();
        }

        #endregion [ Metodos Publicos ]

        #region [ Metodos Privados ]

        private void IncluirRelacionamentos()
        {
            // Each pass runs in parallel, but every iteration writes only to its own row and just
            // reads the other lists; FindAll gives a block with a positive Id an empty list, not
            // null, when no Saida matches.
            Parallel.ForEach(Blocos, (bloco) =>
            {
                if (bloco != null && bloco.Id > 0)
                {
                    bloco.Saidas = Saidas.FindAll(x => x.IdBloco == bloco.Id);
                }
            });

            Parallel.ForEach(Linhas, (linha) =>
            {
                if (linha != null && linha.IdGrupo > 0)
                {
                    // FirstOrDefault leaves Grupo null when no group has that id; rows with
                    // IdGrupo of zero or less are skipped and keep their current Grupo.
                    linha.Grupo = Grupos.FirstOrDefault(x => x.Id == linha.IdGrupo);
                }
            });

            Parallel.ForEach(ItemLinhas, (itln) =>
            {
                if (itln != null && itln.IdLinha > 0)
                {
                    itln.Linha = Linhas.FirstOrDefault(x => x.Id == itln.IdLinha);
                }
            });

            Parallel.ForEach(ItemDiametroTipos, (idn) =>
            {
                if (idn != null && idn.Id > 0)
                {
                    // The guard tests the row's own Id while the lookup uses IdDiametroTipo; this
                    // pass must finish before the Items pass, which reads the DiametroTipo set
                    // here.
                    idn.DiametroTipo = DiametroTipos.FirstOrDefault(x => x.Id == idn.IdDiametroTipo);
                }
            });

            Parallel.ForEach(SubItems, (sb) =>
            {
                if (sb != null
                    && sb.Id > 0
                    && sb.IdSubItem > 0
                    && sb.IdItem > 0)
                {
                    // Both links come from Items: Item from IdItem and ItemSub from IdSubItem; a
                    // row lacking any of the three positive ids gets neither.
                    sb.Item = Items.FirstOrDefault(x => x.Id == sb.IdItem);
                    sb.ItemSub = Items.FirstOrDefault(x => x.Id == sb.IdSubItem);
                }
            });

            Parallel.ForEach(Items, (it) =>
            {
                if (it != null
                    && it.Id > 0
                    && it.IdItemLinha > 0)
                {
                    // An item whose IdItemLinha is zero or less gets none of these four links, not
                    // even Blocos or SubItems.
                    it.Blocos = Blocos.FindAll(x => x.IdItem == it.Id);
                    // Example: item 5 with ItemDiametroTipo rows pointing to diameter types 1 and
                    // 3 gets a two-element list of those DiametroTipo objects; an entry is null
                    // where the earlier pass found no match.
                    it.DiametroTipos = ItemDiametroTipos.FindAll(x => x.IdItem == it.Id).Select(x => x.DiametroTipo).ToList();
                    // These SubItem rows already carry Item and ItemSub, because the SubItems pass
                    // completes before this one starts.
                    it.SubItems = SubItems.FindAll(x => x.IdItem == it.Id);
                    it.ItemLinha = ItemLinhas.FirstOrDefault(x => x.Id == it.IdItemLinha);
                }
            });
        }

        #endregion [ Metodos Privados ]
    }
}
