/*
 * Keeps NyukinModel in SQLite and treats it as a single record: GetItem returns the first row or
 * null, while insert, update and drop pass straight to the connection under a class-wide static
 * lock.
 */
using System.Linq;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Interfaces;
using SQLite;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Daos
{
    public class NyukinDao
    {
        private static readonly object Locker = new object();
        private readonly SQLiteConnection _db;

        public NyukinDao()
        {
            // The connection comes from the platform ISQLite service, and the table is created if
            // it is missing.
            _db = DependencyService.Get<ISQLite>().GetConnection();
            _db.CreateTable<NyukinModel>();
        }

        public NyukinModel GetItem()
        {
            lock (Locker)
            {
                // Null when the table is empty; with several rows and no ordering, the row
                // returned is whichever SQLite yields first.
                return _db.Table<NyukinModel>().FirstOrDefault();
            }
        }

        public int InsertItem(NyukinModel item)
        {
            lock (Locker)
            {
                return _db.Insert(item);
            }
        }

        public int UpdateItem(NyukinModel item)
        {
            lock (Locker)
            {
                // Update matches by primary key and returns the number of rows changed, 0 if none
                // matched.
                return _db.Update(item);
            }
        }

        public int DropTable()
        {
            lock (Locker)
            {
                return _db.DropTable<NyukinModel>();
            }
        }
    }
}
