using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace GalviTor.Base.Cfg
{
    class Program
    {
        static void Main(string[] args)
        {
            // CodeBase is a file URI, so LocalPath turns it back into a filesystem path. Parent is
            // the folder that holds this executable.
            DirectoryInfo pathBase = new DirectoryInfo( new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath).Parent;

            foreach (DirectoryInfo item in pathBase.GetDirectories())
            {
                // The match ignores case, as Windows folder names do.
                if (item.Name.Equals("Cadastro", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                StringBuilder stringBuilder = new StringBuilder();

                stringBuilder.AppendLine("(command \"NETLOAD\" \"" + GetCaminho(item.FullName) + "\\WelraVo.Comandos.dll\");");

                if (item.Name.StartsWith("BricsCAD", StringComparison.OrdinalIgnoreCase))
                {
                    // BricsCAD loads the .cui menu and other products load .cuix. The menugroup
                    // test skips loading when the group is already present.
                    stringBuilder.AppendLine("(if (/= (menugroup \"WELRAVO\") \"WELRAVO\") (command \"menuload\" \"" + GetCaminho(pathBase.Parent.FullName) + "\\Menu\\\\WelraVo.cui\"))");
                }
                else
                {
                    stringBuilder.AppendLine("(if (/= (menugroup \"WELRAVO\") \"WELRAVO\") (command \"menuload\" \"" + GetCaminho(pathBase.Parent.FullName) + "\\Menu\\\\WelraVo.cuix\"))");
                }


                File.WriteAllText(Path.Combine(item.FullName, "Carregar.lsp"), stringBuilder.ToString());
            }

            // WelraVoCfg.exe sits beside this executable, in pathBase.
            System.Diagnostics.Process.Start(Path.Combine(pathBase.FullName, "WelraVoCfg.exe"));
        }

        private static string GetCaminho(string fullName)
        {
            // AutoLISP strings treat a backslash as an escape, so each one is doubled. The added
            // single backslash pairs with the one the caller prepends. For example, C:\A becomes
            // C:\\A\\WelraVo.Comandos.dll.
            return fullName.Replace("\\","\\\\") + "\\";
        }
    }
}
