/*
 * Keeps one repository object per table behind a lazily built single instance, so the whole
 * program shares them. The private constructor first calls RegisterMappings.Register and then
 * creates the repositories, all but one of which stay replaceable through public setters.
 */
using WelraVo.Data.Repositories;
using WelraVo.Data.Repositories.Mappers;
using System;

namespace WelraVo.Data.DataAccess
{
    /// <summary>
    /// Classe de conexão relacionada ao catalogo do banco de dados WelraVo. Implementado dessa forma para evitar duplicando DBContext.
    /// </summary>
    public class WelraVoEntities
    {
        #region [ Singleton ]

        /// <summary>
        /// Because Lazy runs the constructor once, RegisterMappings.Register also runs once, even
        /// when several threads reach Instance at the same time.
        /// </summary>
        private static readonly Lazy<WelraVoEntities> instance = new Lazy<WelraVoEntities>(() => new WelraVoEntities());
        public static WelraVoEntities Instance => instance.Value;

        #endregion [ Singleton ]

        public BlocoRepository Blocos { get; set; }
        public DiametroTipoRepository DiametroTipos { get; set; }
        public EstimativaConsumoDiariaRepository EstimativaConsumoDiarias { get; set; }
        public GrupoRepository Grupos { get; set; }
        public ItemRepository Items { get; set; }
        public ItemDiametroTipoRepository ItemDiametroTipos { get; set; }
        public ItemLinhaRepository ItemLinhas { get; set; }
        public LinhaRepository Linhas { get; set; }
        public SaidaRepository Saidas { get; set; }
        public SubItemRepository SubItems { get; set; }
        public TaxaOcupacaoRepository TaxaOcupacaos { get; set; }
        public UhcColetoresSubcoletoresRepository UhcColetoresSubcoletores { get; set; }
        public RamalVentilacaoComVasoRepository RamalVentilacaoComVasos { get; set; }
        public RamalVentilacaoSemVasoRepository RamalVentilacaoSemVasos { get; set; }
        /// <summary>
        /// Get-only, so it is set only in the constructor and, unlike its neighbours, cannot be
        /// replaced from outside.
        /// </summary>
        public DistanciaMaxTuboVentiladorRepository DistanciasMaxTuboVentilador { get; }
        /// <summary>
        /// Created by its initializer, which runs before the constructor body; the constructor does
        /// not assign it.
        /// </summary>
        public ColunaVentilacaoRepository ColunasVentilacao { get; set; } = new ColunaVentilacaoRepository();

        private WelraVoEntities()
        {
            // Runs before the repositories below are created; ColunasVentilacao, built by its
            // initializer, already exists at this point.
            RegisterMappings.Register();

            Blocos = new BlocoRepository();
            DiametroTipos = new DiametroTipoRepository();
            EstimativaConsumoDiarias = new EstimativaConsumoDiariaRepository();
            Grupos = new GrupoRepository();
            Items = new ItemRepository();
            ItemLinhas = new ItemLinhaRepository();
            Linhas = new LinhaRepository();
            Saidas = new SaidaRepository();
            SubItems = new SubItemRepository();
            TaxaOcupacaos = new TaxaOcupacaoRepository();
            ItemDiametroTipos = new ItemDiametroTipoRepository();
            UhcColetoresSubcoletores = new UhcColetoresSubcoletoresRepository();
            RamalVentilacaoComVasos = new RamalVentilacaoComVasoRepository();
            RamalVentilacaoSemVasos = new RamalVentilacaoSemVasoRepository();
            DistanciasMaxTuboVentilador = new DistanciaMaxTuboVentiladorRepository();
        }
    }
}
