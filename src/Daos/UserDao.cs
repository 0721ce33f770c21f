using System.Linq;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Interfaces;
using SQLite;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Daos
{
    /// <summary>
    /// Keeps a single UserModel in SQLite: GetItem reads the first row or null, InsertItem adds
    /// one, Delete empties the table and DropTable removes it, each under a static lock owned by
    /// this class.
    /// </summary>
    public class UserDao
    {
        private static readonly object Locker = new object();
        private readonly SQLiteConnection _db;

        public UserDao()
        {
            // The connection comes from the platform ISQLite service, and the table is created if
            // it is missing.
            _db = DependencyService.Get<ISQLite>().GetConnection();
            _db.CreateTable<UserModel>();
        }

        public UserModel GetItem()
        {
            lock (Locker)
            {
                // Null on an empty table; with several rows and no ordering, the row returned is
                // whichever SQLite yields first.
                return _db.Table<UserModel>().FirstOrDefault();
            }
        }

        public int InsertItem(UserModel item)
        {
            lock (Locker)
            {
                // No update method exists, so replacing the user means Delete followed by
                // InsertItem.
                return _db.Insert(item);
            }
        }

        public int Delete()
        {
            lock (Locker)
            {
                // Removes every row but keeps the table; returns the number deleted.
                return _db.DeleteAll<UserModel>();
            }
        }

        public int DropTable()
        {
            lock (Locker)
            {
                return _db.DropTable<UserModel>();
            }
        }
    }
}
