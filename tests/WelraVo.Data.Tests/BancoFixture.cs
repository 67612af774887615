using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

namespace WelraVo.Data.Tests
{
    /// <summary>
    /// The build output is the install layout: WelraVo.Data.dll sits in bin/Debug/net48, so the base
    /// is bin/ and the database is bin/DATA/WelraVo.db, made anew from the shipped schema.
    /// </summary>
    public class BancoFixture
    {
        public static readonly string Base = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
        public static readonly string Arquivo = Path.Combine(Base, "DATA", "WelraVo.db");

        public BancoFixture()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Arquivo));
            File.Delete(Arquivo);
            using (var conexao = new SQLiteConnection($"Data Source = {Arquivo}; Version = 3;"))
            {
                conexao.Open();
                string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DATA", "WelraVo.sql"));
                using (var comando = new SQLiteCommand(schema, conexao))
                {
                    comando.ExecuteNonQuery();
                }
            }
        }
    }

    [CollectionDefinition("Banco")]
    public class BancoCollection : ICollectionFixture<BancoFixture>
    {
    }
}
