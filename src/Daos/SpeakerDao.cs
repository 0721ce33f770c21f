using System.Linq;
using System.Collections.ObjectModel;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Interfaces;
using SQLite;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Daos
{
    /// <summary>
    /// Stores SpeakerModel rows through the platform ISQLite connection under a static per-class
    /// lock. Besides plain CRUD, UpdateWithSessionID replaces every speaker of one session with
    /// that session's current SpeakerList; SessionDao relies on it.
    /// </summary>
    public class SpeakerDao
    {
        private static readonly object Locker = new object();
        private readonly SQLiteConnection _db;

        public SpeakerDao()
        {
            // Creates the speaker table if it is missing.
            _db = DependencyService.Get<ISQLite>().GetConnection();
            _db.CreateTable<SpeakerModel>();
        }

        public ObservableCollection<SpeakerModel> GetItem()
        {
            lock (Locker)
            {
                // The rows are copied into the collection inside the lock, so the result is a
                // snapshot.
                return new ObservableCollection<SpeakerModel>(_db.Table<SpeakerModel>());
            }
        }

        public int InsertItem(SpeakerModel item)
        {
            lock (Locker)
            {
                return _db.Insert(item);
            }
        }

        public int UpdateItem(SpeakerModel item)
        {
            lock (Locker)
            {
                return _db.Update(item);
            }
        }

        /// <summary>
        /// The speakers are inserted as they are, so they are found again by SessionID only if
        /// their SessionID already matches the session's.
        /// </summary>
        public int UpdateWithSessionID(SessionModel sessionModel)
        {
            lock (Locker)
            {
                // GetItem takes the same lock again, which works because Monitor locks are
                // reentrant; its result is already materialized, so deleting rows inside the loop
                // does not disturb the iteration.
                foreach (var speaker in GetItem().Where(x=>x.SessionID == sessionModel.SessionID))
                {
                    // Delete works by primary key, so each stored speaker needs one.
                    _db.Delete(speaker);
                }
                // The second argument runs the inserts in one transaction; the result counts
                // inserted rows only, not the deletions.
                return _db.InsertAll(sessionModel.SpeakerList, true);
            }
        }

        public int DeleteAll()
        {
            lock (Locker)
            {
                // Removes all speakers of every session; returns the count deleted.
                return _db.DeleteAll<SpeakerModel>();
            }
        }

        public int DropTable()
        {
            lock (Locker)
            {
                return _db.DropTable<SpeakerModel>();
            }
        }
    }
}
