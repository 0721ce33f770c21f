using System.IO;
using ALLATIX.PelsaRix.Interfaces;
using SQLite;

namespace PelsaRix.Host
{
    /// <summary>The app's database: one SQLite file, one connection shared by every DAO.</summary>
    public sealed class SQLiteDatabase : ISQLite
    {
        private readonly SQLiteConnection connection;

        public SQLiteDatabase(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            connection = new SQLiteConnection(path);
        }

        /// <summary>The database file named by PELSARIX_DB, else PelsaRix.db3 in the local application data folder.</summary>
        public static string DefaultPath =>
            System.Environment.GetEnvironmentVariable("PELSARIX_DB") is string path && path.Length > 0
                ? path
                : Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "PelsaRix.db3");

        public SQLiteConnection GetConnection() => connection;
    }
}
