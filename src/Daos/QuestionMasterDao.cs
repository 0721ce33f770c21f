/*
 * Stores and reads QuestionMasterModel rows through the platform ISQLite connection, with each
 * call serialized on a static lock owned by this class. DeleteAll empties the table while
 * DropTable removes it.
 */
using System.Collections.ObjectModel;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Interfaces;
using SQLite;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Daos
{
    public class QuestionMasterDao
    {
        private static readonly object Locker = new object();
        private readonly SQLiteConnection _db;

        /// <summary>
        /// Creates the table if it is missing, so a fresh instance can be queried straight away.
        /// </summary>
        public QuestionMasterDao()
        {
            _db = DependencyService.Get<ISQLite>().GetConnection();
            _db.CreateTable<QuestionMasterModel>();
        }

        public ObservableCollection<QuestionMasterModel> GetItem()
        {
            lock (Locker)
            {
                // The query is materialized inside the lock, so the returned collection is a
                // snapshot unaffected by later writes.
                return new ObservableCollection<QuestionMasterModel>(_db.Table<QuestionMasterModel>());
            }
        }

        public int InsertItem(QuestionMasterModel item)
        {
            lock (Locker)
            {
                // Insert returns the number of rows added.
                return _db.Insert(item);
            }
        }

        public int UpdateItem(QuestionMasterModel item)
        {
            lock (Locker)
            {
                // Update matches by primary key and returns 0 when no row has that key.
                return _db.Update(item);
            }
        }

        public int DeleteAll()
        {
            lock (Locker)
            {
                // Keeps the table but removes every row; returns the count deleted.
                return _db.DeleteAll<QuestionMasterModel>();
            }
        }

        public int DropTable()
        {
            lock (Locker)
            {
                return _db.DropTable<QuestionMasterModel>();
            }
        }
    }
}
