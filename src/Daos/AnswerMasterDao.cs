/*
 * Stores and reads AnswerMasterModel rows through the platform ISQLite connection, with each
 * operation serialized on one static lock per class. DeleteAll clears the rows but keeps the
 * table, while DropTable removes the table itself.
 */
using System.Collections.ObjectModel;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Interfaces;
using SQLite;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Daos
{
    public class AnswerMasterDao
    {
        private static readonly object Locker = new object();
        private readonly SQLiteConnection _db;

        /// <summary>
        /// Creates the table if it is missing, so reads work even before anything has been
        /// inserted.
        /// </summary>
        public AnswerMasterDao()
        {
            _db = DependencyService.Get<ISQLite>().GetConnection();
            _db.CreateTable<AnswerMasterModel>();
        }

        public ObservableCollection<AnswerMasterModel> GetItem()
        {
            lock (Locker)
            {
                // The rows are copied into the collection inside the lock, so callers get a
                // snapshot and not a live query.
                return new ObservableCollection<AnswerMasterModel>(_db.Table<AnswerMasterModel>());
            }
        }

        public int InsertItem(AnswerMasterModel item)
        {
            lock (Locker)
            {
                return _db.Insert(item);
            }
        }

        public int UpdateItem(AnswerMasterModel item)
        {
            lock (Locker)
            {
                // Update matches by primary key and returns 0 when no row has the item's key.
                return _db.Update(item);
            }
        }

        public int DeleteAll()
        {
            lock (Locker)
            {
                // Empties the table but keeps its schema; returns the number of rows deleted.
                return _db.DeleteAll<AnswerMasterModel>();
            }
        }

        public int DropTable()
        {
            lock (Locker)
            {
                // After a drop only a new instance's constructor recreates the table.
                return _db.DropTable<AnswerMasterModel>();
            }
        }
    }
}
