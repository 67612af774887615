-- Schema of the WelraVo catalogue, <base>/DATA/WelraVo.db (see README: "Make the database").
-- Every table starts with its key, Id. Enums are stored by member name.

CREATE TABLE Grupo (Id INTEGER PRIMARY KEY, Nome TEXT, Indice INTEGER, Preferencial BOOLEAN);
CREATE TABLE Linha (Id INTEGER PRIMARY KEY, IdGrupo INTEGER, Nome TEXT, TipoLinha TEXT, Indice INTEGER, Material TEXT, Preferencial BOOLEAN);
CREATE TABLE ItemLinha (Id INTEGER PRIMARY KEY, IdLinha INTEGER, Nome TEXT, TipoItem TEXT, Preferencial BOOLEAN);
CREATE TABLE Item (Id INTEGER PRIMARY KEY, IdItemLinha INTEGER, Nome TEXT, Codigo TEXT);
CREATE TABLE DiametroTipo (Id INTEGER PRIMARY KEY, Nome TEXT, DiametroExterno REAL);
CREATE TABLE ItemDiametroTipo (Id INTEGER PRIMARY KEY, IdItem INTEGER, IdDiametroTipo INTEGER);
CREATE TABLE Bloco (Id INTEGER PRIMARY KEY, IdItem INTEGER, Nome TEXT, TipoInsercao TEXT, Vista TEXT);
CREATE TABLE Saida (Id INTEGER PRIMARY KEY, IdBloco INTEGER, Angulo REAL, Distancia REAL, IsRoscavel BOOLEAN, DiametroTipo TEXT, Unifilar BOOLEAN);
CREATE TABLE SubItem (Id INTEGER PRIMARY KEY, IdItem INTEGER, IdSubItem INTEGER, Quantidade REAL);

CREATE TABLE EstimativaConsumoDiaria (Id INTEGER PRIMARY KEY, Nome TEXT, Unidade TEXT, ConsumoMinimo REAL, ConsumoMaximo REAL, TipoPredio TEXT);
CREATE TABLE TaxaOcupacao (Id INTEGER PRIMARY KEY, Nome TEXT, Unidade TEXT, Taxa REAL);
CREATE TABLE UhcDnMinimo (Id INTEGER PRIMARY KEY, AparelhoSanitario TEXT, NumeroUHC REAL, DiametroMinimo INTEGER);
CREATE TABLE UhcAparelhosNaoRelacionados (Id INTEGER PRIMARY KEY, DiametroNominal INTEGER, Uhc INTEGER);
CREATE TABLE RamaisEsgoto (Id INTEGER PRIMARY KEY, DiametroMinimo INTEGER, Uhc INTEGER);
CREATE TABLE TubosQueda (Id INTEGER PRIMARY KEY, DiametroNominal INTEGER, UhcPredioAte3Pav INTEGER, UhcPredioMais3Pav INTEGER);
CREATE TABLE DistanciaMaxTuboVentilador (Id INTEGER PRIMARY KEY, Dn INTEGER, DistanciaMaxima REAL);
CREATE TABLE UhcColetoresSubcoletores (Id INTEGER PRIMARY KEY, Dn INTEGER, Declividade_05 INTEGER, Declividade_1 INTEGER, Declividade_2 INTEGER, Declividade_4 INTEGER);
CREATE TABLE RamalVentilacaoComVaso (Id INTEGER PRIMARY KEY, UhcMinimo INTEGER, UhcMaximo INTEGER, Dn INTEGER);
CREATE TABLE RamalVentilacaoSemVaso (Id INTEGER PRIMARY KEY, UhcMinimo INTEGER, UhcMaximo INTEGER, Dn INTEGER);
CREATE TABLE ColunaVentilacao (Id INTEGER PRIMARY KEY, Dn INTEGER, Uhc INTEGER, ComprimentoMaxDn40 INTEGER, ComprimentoMaxDn50 INTEGER, ComprimentoMaxDn75 INTEGER, ComprimentoMaxDn100 INTEGER,
    ComprimentoMaxDn150 INTEGER, ComprimentoMaxDn200 INTEGER, ComprimentoMaxDn250 INTEGER, ComprimentoMaxDn300 INTEGER);
CREATE TABLE PesoRelativoAguaFria (Id INTEGER PRIMARY KEY, AparelhoSanitario TEXT, PecaUtilizacao TEXT, Abreviatura TEXT, VazaoProjeto REAL, PesoRelativo REAL);
CREATE TABLE PerdaCargaLocalizada (Id INTEGER PRIMARY KEY, DiametroExterno INTEGER, DiametroPolegada TEXT, Joelho90 REAL, Joelho45 REAL, Curva90 REAL, Curva45 REAL,
    Te90PassagemDireita REAL, "Te90SaídaLado" REAL, "Te90SaídaBilateral" REAL, EntradaNormal REAL, EntradaBorda REAL, SaidaCanalizacao REAL, ValvulaPeCrivo REAL,
    ValvulaRetencaoTipoLeve REAL, ValvulaRetencaoTipoPesado REAL, RegistroGloboAberto REAL, RegistroGavetaAberto REAL, RegistroAnguloAberto REAL);
CREATE TABLE VazoesMaximas (Id INTEGER PRIMARY KEY, DiametroExterno INTEGER, DiametroPolegada TEXT, VazaoMaxima REAL);
CREATE TABLE DiametrosMinimosSubRamais (Id INTEGER PRIMARY KEY, DiametroExterno INTEGER, DiametroPolegada TEXT, PecaUtilizacao TEXT);
