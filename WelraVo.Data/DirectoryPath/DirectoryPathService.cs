/*
 * Resolves the application's working folders from the location of the running assembly and hands
 * them out by DirectoryEnum value. The first read of Instance builds the single service. Its
 * constructor fixes a base folder, then fills a map from enum values to subfolders of that base.
 * GetDirectoryPath looks a value up in that map and creates the folder on disk before returning
 * the path. The map is filled once and not changed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

namespace WelraVo.Data.DirectoryPath
{
    public class DirectoryPathService
    {
        /// <summary>
        /// Base folder shared by every subfolder path. It stays empty when the assembly has fewer
        /// than three ancestors, and then no subfolders are registered.
        /// </summary>
        private string m_dirBase = "";
        /// <summary>
        /// Filled once by LoadSubDirectories. Each path is the base plus an upper-case folder name
        /// and a trailing backslash.
        /// </summary>
        private Dictionary<DirectoryEnum, string> m_subDirs = new Dictionary<DirectoryEnum, string>();

        private static DirectoryPathService m_instance;
        /// <summary>
        /// Creates the single instance on first read. The constructor is not public, so this
        /// property is the only way to obtain the service.
        /// </summary>
        public static DirectoryPathService Instance { get {
                if (m_instance == null)
                {
                    m_instance = new DirectoryPathService();
                }
                return m_instance;
            }
        }

        DirectoryPathService()
        {
            // CodeBase is a file URI; LocalPath turns it into a file-system path, so dir points at
            // the assembly file itself rather than its folder.
            DirectoryInfo dir = new DirectoryInfo(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            // Climbs three parents from the assembly file, which is two folders above the one
            // holding it: for Root\Bin\Debug\App.dll the base is Root.
            if (dir.Parent != null && dir.Parent.Parent != null && dir.Parent.Parent.Parent != null)
            {
                m_dirBase = dir.Parent.Parent.Parent.FullName;
            }
            LoadSubDirectories();
        }
        public string GetDirectoryPath(DirectoryEnum folder)
        {
            string destinoPasta = "";
            // The out argument overwrites the initial value, so a value without a map entry yields
            // the dictionary's default rather than "".
            m_subDirs.TryGetValue(folder, out destinoPasta);
            // The folder is created on demand, so the first request for a folder makes it exist on
            // disk.
            if (!Directory.Exists(destinoPasta))
            {
                Directory.CreateDirectory(destinoPasta);
            }
            return destinoPasta;
        }
        void LoadSubDirectories()
        {
            // Without a base folder no entries are added and the map stays empty.
            if(m_dirBase == "")
            {
                return;
            }
            // Walks every value of DirectoryEnum; values not handled by the switch get no entry.
            IEnumerable<DirectoryEnum> myEnumMemberCount = Enum.GetValues(typeof(DirectoryEnum)).Cast<DirectoryEnum>();
            for (int i = 0; i < myEnumMemberCount.Count(); i++)
            {
                switch (myEnumMemberCount.ElementAt(i))
                {
                    // Each case pairs one enum value with a fixed folder name, and some names
                    // differ from the enum member: Cfg maps to CONF, Licensas to LC, NotasDetalhes
                    // to NOTASEDETALHES.
                    case DirectoryEnum.Blocos:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\BLOCOS\\");
                        break;
                    case DirectoryEnum.Cadastro:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\CADASTRO\\");
                        break;
                    case DirectoryEnum.Menu:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\MENU\\");
                        break;
                    case DirectoryEnum.Data:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\DATA\\");
                        break;
                    case DirectoryEnum.Cfg:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\CONF\\");
                        break;
                    case DirectoryEnum.Templates:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\TEMPLATES\\");
                        break;
                    case DirectoryEnum.NotasDetalhes:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\NOTASEDETALHES\\");
                        break;
                    case DirectoryEnum.App:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\APP\\");
                        break;
                    case DirectoryEnum.Licensas:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\LC\\");
                        break;
                    case DirectoryEnum.Imagens:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\IMAGENS\\");
                        break;
                    case DirectoryEnum.Folhas:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\FOLHAS\\");
                        break;
                    case DirectoryEnum.Setas:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\SETAS\\");
                        break;
                    case DirectoryEnum.Indicacoes:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\INDICACOES\\");
                        break;
                    case DirectoryEnum.Equipamentos:
                        m_subDirs.Add(myEnumMemberCount.ElementAt(i), $"{m_dirBase}\\EQUIPAMENTOS\\");
                        break;
                }
            }
        }
    }
}
