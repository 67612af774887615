/*
 * Opens a SQLite connection to WelraVo.db in the program's data directory on construction and
 * closes it on Dispose.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace WelraVo.Data.Repositories
{
    public sealed class DbSession : IDisposable, IDbSession
    {
        public IDbConnection Connection { get; }
        public IDbTransaction Transaction { get; set; }

        public DbSession()
        {
            var path = Path.Combine(DirectoryPath.DirectoryPathService.Instance.GetDirectoryPath(DirectoryPath.DirectoryEnum.Data), $"WelraVo.db");

            // A missing file throws before any connection is made, so a constructed session always
            // holds an opened connection.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException($@"Não foi encontrado o arquivo", path);
            }

            Connection = new SQLiteConnection($"Data Source = {path}; Version = 3;");
            Connection.Open();
        }

        public void Dispose()
        {
            Connection?.Dispose();
        }
    }
}
