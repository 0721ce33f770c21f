/*
 * Stores and reads AnswerModel rows through a SQLite connection from the platform ISQLite service.
 * Every call runs under a static lock shared by all AnswerDao instances but not by other DAO
 * types.
 */
using System.Collections.ObjectModel;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Interfaces;
using SQLite;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Daos
{
    public class AnswerDao
    {
        private static readonly object Locker = new object();
        private readonly SQLiteConnection _db;

        /// <summary>
        /// Creates the AnswerModel table if it is missing, so a new instance can be used right
        /// away.
        /// </summary>
        public AnswerDao()
        {
            _db = DependencyService.Get<ISQLite>().GetConnection();
            _db.CreateTable<AnswerModel>();
        }

        public ObservableCollection<AnswerModel> GetItem()
        {
            lock (Locker)
            {
                // The query is enumerated into the collection while the lock is held, so the whole
                // read finishes before another locked call starts.
                return new ObservableCollection<AnswerModel>(_db.Table<AnswerModel>());
            }
        }

        public int InsertItem(AnswerModel item)
        {
            lock (Locker)
            {
                // Returns the number of rows inserted.
                return _db.Insert(item);
            }
        }

        public int UpdateItem(AnswerModel item)
        {
            lock (Locker)
            {
                return _db.Update(item);
            }
        }

        public int DropTable()
        {
            lock (Locker)
            {
                // Nothing in this class recreates the table afterwards except the constructor of a
                // new instance.
                return _db.DropTable<AnswerModel>();
            }
        }
    }
}
