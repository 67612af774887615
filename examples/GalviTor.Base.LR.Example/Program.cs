using GalviTor.Base.LR;
using GalviTor.Base.Model;
using System;

namespace GalviTor.Base.LR.Example
{
    /// <summary>
    /// Reads the product's licence from the install's LC folder with the key given on the command line.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            CriptoServiceLr service = new CriptoServiceLr { Key = args.Length > 0 ? args[0] : null };
            ILicense license = service.GetLicense(Software.WelraVo);
            Console.WriteLine(license == null
                ? $"Nenhuma licença válida de {Software.WelraVo} em {service.DirLc}"
                : $"Licença de {license.Software} em {service.DirLc}");
        }
    }
}
