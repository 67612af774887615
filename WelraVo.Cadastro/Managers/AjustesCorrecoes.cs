/*
 * Runs named adjustment and check routines over the item catalog and its drawing block files.
 * GetAjustesCorrecoes gives the names, and Executar maps a chosen name to its routine and returns
 * that routine's text report. The block adjustment registers blocks found in the block folder and
 * returns an empty string; the checks reload ItensDb and return a header plus one line per item
 * found, either as semicolon-separated columns or as "code - message" lines.
 */
using WelraVo.Data.DataAccess;
using WelraVo.Data.DirectoryPath;
using WelraVo.Data.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace WelraVo.Cadastro.Managers
{
    public static partial class AjustesCorrecoes
    {
        /// <summary>
        /// Each constant is both the name offered for selection and the exact key Executar compares
        /// with ordinal, case-sensitive string equality.
        /// </summary>
        public const string AjustarBlocos = "Ajustar Blocos";
        public const string CadastrarBlocos = "Cadastrar Blocos";
        public const string ItemsSemBloco = "Itens Sem Blocos";
        public const string VerificarAguaFriaQuente = "Verificar Água Fria e Quente";
        public const string VerificarBlocos3D = "VerificarBlocos3D";
        public const string VerificarEsgoto = "Verificar Esgoto";

        public static string Executar(string ajusteCorrecao)
        {
            if (ajusteCorrecao == CadastrarBlocos)
            {
                return AjusteCadastrarBlocos();
            }

            if (ajusteCorrecao == AjustarBlocos)
            {
                return AjusteAjustarBlocos();
            }

            if (ajusteCorrecao == ItemsSemBloco)
            {
                return GetItensSemBloco();
            }

            if (ajusteCorrecao == VerificarBlocos3D)
            {
                return VerificarItensComBlocos3DSemBloco();
            }

            if (ajusteCorrecao == VerificarAguaFriaQuente)
            {
                return VerificarAguaFriaQuenteBlocos();
            }
            if (ajusteCorrecao == VerificarEsgoto)
            {
                return VerificarEsgotoBlocos();
            }
            // An unknown name returns an empty report, the same result the block adjustment gives.
            return "";
        }

        public static List<string> GetAjustesCorrecoes()
        {
            // Holds every name Executar dispatches on.
            return new List<string>()
            {
                CadastrarBlocos
                ,AjustarBlocos
                ,ItemsSemBloco
                ,VerificarBlocos3D
                ,VerificarAguaFriaQuente, VerificarEsgoto
            };
        }

        /// <summary>
        /// Registers each .dwg file in the block folder named "&lt;Codigo&gt;_*" as a Bloco of that
        /// item. Tube items are skipped, and so are names already in item.Blocos
        /// (case-insensitive). Example: code 123 matches 123_TOP.dwg, which gets the view Superior.
        /// </summary>
        private static string AjusteAjustarBlocos()
        {
            // Items come from WelraVoEntities, while the check routines read the reloaded ItensDb
            // list.
            var itens = WelraVoEntities.Instance.Items.GetAll();

            var diretorio = new DirectoryInfo(DirectoryPathService.Instance.GetDirectoryPath(DirectoryEnum.Blocos));

            foreach (Item item in itens)
            {
                // An item with no block list gets an empty one so the duplicate check below can
                // run.
                if (item.Blocos == null)
                {
                    item.Blocos = new List<Bloco>();
                }


                // GetFiles searches only the top folder, since no SearchOption is given.
                var arquivos = diretorio.GetFiles($"{item.Codigo}_*.dwg");

                foreach (var arquivo in arquivos)
                {
                    // The check sees only item.Blocos as loaded; new blocks are added to
                    // WelraVoEntities.Instance.Blocos and not to this list.
                    if (!item.ItemLinha.IsTubo && !item.Blocos.Any(x => x.Nome.Equals(arquivo.Name, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        var bloco = GetBloco(item.Id, arquivo.Name);
                        WelraVoEntities.Instance.Blocos.Add(bloco);
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Builds an unsaved Bloco for the item with no outputs, inserted as a block, and with its
        /// view read from the file name.
        /// </summary>
        private static Bloco GetBloco(long id, string name)
        {
            return new Bloco()
            {
                IdItem = id,
                Nome = name,
                Saidas = new List<Saida>(),
                TipoInsercaoEnum = TipoInsercao.Bloco,
                VistaEnum = GetVista(name)
            };
        }

        private static string GetItensSemBloco()
        {
            ItensDb.Instance.Recarregar();
            // Output is text with ';' separators: a header row, then one row per item whose
            // QtBlocos is zero, giving its code, name, group and line.
            var itens = ItensDb.Instance.Items.FindAll(x => x.QtBlocos == 0);

            StringBuilder result = new StringBuilder();
            result.AppendLine("Codigo;Item;Grupo;Linha");
            foreach (var item in itens)
            {
                result.AppendLine(item.Codigo + ";" + item.Nome + ";" + item.ItemLinha.Linha.Grupo.Nome + ";" + item.ItemLinha.Linha.Nome);
            }
            return result.ToString();
        }

        /// <summary>
        /// Joins the names in array order, separated by ", ".
        /// </summary>
        private static string GetNomesArquivos(FileInfo[] arquivos)
        {
            StringBuilder result = new StringBuilder();

            foreach (var arquivo in arquivos)
            {
                if (result.Length > 0)
                    result.Append(", ");
                result.Append(arquivo.Name);
            }

            return result.ToString();
        }

        /// <summary>
        /// Takes the last "_"-separated token of the name without its extension and matches it
        /// case-insensitively. A name without a dot, or with an unknown token, gives Indefinida.
        /// </summary>
        private static Vista GetVista(string name)
        {
            // Splitting on '.' only tests for an extension; e.g. 123_2.dwg gives two parts and
            // reaches the switch.
            var split = name.Split('.');

            if (split.Length <= 1)
                return Vista.Indefinida;

            // 25.1_TOP.dwg yields "TOP", so a code with a dot keeps its view.
            var sufixo = Path.GetFileNameWithoutExtension(name).Split('_').Last();
            // Digits 1 to 5 are aliases for the five named orthographic views; Inferior has no
            // suffix and so is never produced here. Example: 123.dwg has suffix 123, giving
            // Indefinida.
            switch (sufixo.ToUpper())
            {
                case "TOP":
                case "1":
                    return Vista.Superior;
                case "RIGHT":
                case "2":
                    return Vista.LateralDireita;
                case "LEFT":
                case "3":
                    return Vista.LateralEsquerda;
                case "FRONT":
                case "4":
                    return Vista.Frontal;
                case "BACK":
                case "5":
                    return Vista.Posterior;
                case "Z":
                    return Vista.UnifilarZ;
                case "XY":
                    return Vista.UnifilarXY;
                case "ZI":
                    return Vista.UnifilarZInvertida;
                default:
                    return Vista.Indefinida;
            }
        }

        /// <summary>
        /// Water items need blocks in at least three orthographic and three isometric views. The
        /// count is per distinct view, so two blocks with the same view count once.
        /// </summary>
        private static string VerificarAguaFriaQuenteBlocos()
        {
            // vistasNormais holds six views, including Inferior, which GetVista never yields;
            // vistasUnifilarNormais holds the three Unifilar views.
            var vistasNormais = new List<Vista>() { Vista.Superior, Vista.Inferior, Vista.LateralDireita, Vista.Frontal, Vista.Posterior, Vista.LateralEsquerda };
            var vistasUnifilarNormais = new List<Vista>() { Vista.UnifilarZ, Vista.UnifilarXY, Vista.UnifilarZInvertida };

            ItensDb.Instance.Recarregar();
            // Items are chosen by exact, case-sensitive match on the group name.
            var itens = ItensDb.Instance.Items.FindAll(x => x.ItemLinha.Linha.Grupo.Nome == "Água Fria" || x.ItemLinha.Linha.Grupo.Nome == "Água Quente");

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Água Fria e Quente");

            foreach (var item in itens)
            {
                var blocos = item.Blocos.Select(x => x.VistaEnum).Distinct();

                // An item with no blocks gets this line and then both missing-block lines, since
                // both counts are zero.
                if (blocos == null || blocos.Count() == 0)
                {
                    stringBuilder.AppendLine(item.Codigo + " - Sem Blocos Obrigatórios");
                }

                // Example: views Superior, Superior, Frontal give 2 normal views.
                var vistaNormal = blocos.Sum(x => vistasNormais.Count(c => c == x));
                var vistaUnifilar = blocos.Sum(x => vistasUnifilarNormais.Count(c => c == x));

                // Example: views Superior, Frontal and Posterior plus UnifilarZ and UnifilarXY
                // report only missing unifilar blocks (3 normal, 2 unifilar).
                if (vistaNormal < 3)
                { stringBuilder.AppendLine(item.Codigo + " - Blocos Normais faltando!"); }

                if (vistaUnifilar < 3)
                { stringBuilder.AppendLine(item.Codigo + " - Blocos Unifilares faltando!"); }

            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Writes two sections: items of the lines Série Reforçada and Série Normal need a Superior
        /// view, and items of Caixas e Ralos need at least two blocks.
        /// </summary>
        private static string VerificarEsgotoBlocos()
        {
            ItensDb.Instance.Recarregar();
            var itens = ItensDb.Instance.Items.FindAll(x => x.ItemLinha.Linha.Nome == "Série Reforçada" || x.ItemLinha.Linha.Nome == "Série Normal");

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Esgoto");

            foreach (var item in itens)
            {
                // Views are not made distinct here; only the presence of Superior matters.
                var blocos = item.Blocos.Select(x => x.VistaEnum);

                if (blocos == null || blocos.Count() == 0)
                {
                    stringBuilder.AppendLine(item.Codigo + " - Sem Blocos Obrigatórios");
                }

                // Also printed when the item has no blocks, after the no-blocks line.
                if (!blocos.Contains(Vista.Superior))
                { stringBuilder.AppendLine(item.Codigo + " - Sem Vista Superior!"); }

            }

            stringBuilder.AppendLine("Caixas e Ralos");
            // Reuses the list loaded above without another reload.
            var itensCaixasRalo = ItensDb.Instance.Items.FindAll(x => x.ItemLinha.Linha.Nome == "Caixas e Ralos");

            foreach (var item in itensCaixasRalo)
            {
                var blocos = item.Blocos.Select(x => x.VistaEnum);

                if (blocos == null || blocos.Count() == 0)
                {
                    stringBuilder.AppendLine(item.Codigo + " - Sem Blocos Obrigatórios");
                }

                // Counts blocks, not views, so two blocks sharing one view pass; an item with none
                // gets both lines.
                if (blocos.Count() < 2)
                { stringBuilder.AppendLine(item.Codigo + " - Sem ao menos 2 blocos!"); }

            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Lists items that have no registered blocks but do have matching files in the 3D block
        /// folder, one "code;name;files" row each.
        /// </summary>
        private static string VerificarItensComBlocos3DSemBloco()
        {
            ItensDb.Instance.Recarregar();
            var itens = ItensDb.Instance.Items.FindAll(x => x.QtBlocos == 0);
            // The 3D folder path is the block folder path with each case-sensitive occurrence of
            // BLOCOS replaced by BLOCOS 3D.
            string pathDw = DirectoryPathService.Instance.GetDirectoryPath(DirectoryEnum.Blocos).Replace("BLOCOS", "BLOCOS 3D");

            StringBuilder result = new StringBuilder();
            result.AppendLine("Codigo;Item;Bloco");

            DirectoryInfo diretorio = new DirectoryInfo(pathDw);

            foreach (var item in itens)
            {
                // As in AjusteAjustarBlocos, the underscore keeps code 12 from matching 123_3D.dwg.
                var arquivos = diretorio.GetFiles(item.Codigo + "_*.dwg");

                // Items without a file there are left out of the report.
                if (arquivos == null || arquivos.Length == 0)
                    continue;

                result.AppendLine(item.Codigo + ";" + item.Nome + ";" + GetNomesArquivos(arquivos));
            }

            return result.ToString();
        }
    }
}
