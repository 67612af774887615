using Dapper.FluentMap;
using Dapper.FluentMap.Dommel;
using WelraVo.Data.Model;

namespace WelraVo.Data.Repositories.Mappers
{
    public static class RegisterMappings
    {
        /// <summary>
        /// FluentMapper takes each map once per process, and both WelraVo.Cadastro and WelraVoEntities register.
        /// </summary>
        private static bool mapeamentoRegistrado;

        public static void Register()
        {
            // Set first so the foreign-key resolver is in place even if the map initialization
            // below throws.
            Dommel.DommelMapper.SetForeignKeyPropertyResolver(new WelraVoForeignKeyPropertyResolver());

            // A later call keeps the maps already registered; a failure while mapping reaches the
            // caller.
            if (!mapeamentoRegistrado)
            {
                InicializacaoMapeamento();
                mapeamentoRegistrado = true;
            }
        }

        private static void InicializacaoMapeamento()
        {
            // Only maps added here are used. A map class left out of this list is never applied.
            Dapper.FluentMap.FluentMapper.Initialize(config =>
            {
                config.AddMap(new BlocoMap());
                config.AddMap(new ColunaVentilacaoMap());
                config.AddMap(new DiametrosMinimosSubRamaisMap());
                config.AddMap(new DiametroTipoMap());
                config.AddMap(new DistanciaMaxTuboVentiladorMap());
                config.AddMap(new EstimativaConsumoDiariaMap());
                config.AddMap(new GrupoMap());
                config.AddMap(new ItemMap());
                config.AddMap(new ItemDiametroTipoMap());
                config.AddMap(new ItemLinhaMap());
                config.AddMap(new LinhaMap());
                config.AddMap(new PerdaCargaLocalizadaMap());
                config.AddMap(new PesoRelativoAguaFriaMap());
                config.AddMap(new RamaisEsgotoMap());
                config.AddMap(new RamalVentilacaoComVasoMap());
                config.AddMap(new RamalVentilacaoSemVasoMap());
                config.AddMap(new SaidaMap());
                config.AddMap(new SubItemMap());
                config.AddMap(new TaxaOcupacaoMap());
                config.AddMap(new TubosQuedaMap());
                config.AddMap(new UhcAparelhosNaoRelacionadosMap());
                config.AddMap(new UhcColetoresSubcoletoresMap());
                config.AddMap(new UhcDnMinimoMap());
                config.AddMap(new VazoesMaximasMap());

                // ForDommel makes Dommel take table, column and key names from these maps instead
                // of its own naming defaults.
                config.ForDommel();
            });
        }
    }
}
