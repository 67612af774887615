// Stand-in for WelraVoCfg.exe, the configuration program that GalviTor.Base.Cfg starts at its end.
// The real program is not part of these files; this one only says that it was started.
using System;

namespace WelraVoCfg
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("WelraVoCfg (stand-in) started.");
        }
    }
}
