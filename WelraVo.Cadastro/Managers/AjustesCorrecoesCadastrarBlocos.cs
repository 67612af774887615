using WelraVo.Data.DataAccess;
using WelraVo.Data.DirectoryPath;
using WelraVo.Data.Model;
using System.IO;
using System.Linq;
using System.Text;

namespace WelraVo.Cadastro.Managers
{
    public static partial class AjustesCorrecoes
    {
        /// <summary>
        /// Registers, as Blocos, the "&lt;Codigo&gt;_*.dwg" files of every non-tube item that has no
        /// block yet, with their view from the file name. Reports one "Codigo;Item;Bloco" row per
        /// block registered, under a header row.
        /// </summary>
        private static string AjusteCadastrarBlocos()
        {
            // The blocks are counted after loading: the repository applies a predicate before it
            // fills Blocos.
            var itens = WelraVoEntities.Instance.Items.GetAll().Where(x => x.QtBlocos == 0 && !x.IsTubo);

            var diretorio = new DirectoryInfo(DirectoryPathService.Instance.GetDirectoryPath(DirectoryEnum.Blocos));

            StringBuilder result = new StringBuilder();
            result.AppendLine("Codigo;Item;Bloco");

            foreach (Item item in itens)
            {
                foreach (var arquivo in diretorio.GetFiles($"{item.Codigo}_*.dwg"))
                {
                    WelraVoEntities.Instance.Blocos.Add(GetBloco(item.Id, arquivo.Name));
                    result.AppendLine(item.Codigo + ";" + item.Nome + ";" + arquivo.Name);
                }
            }

            return result.ToString();
        }
    }
}
