using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ALLATIX.PelsaRix.Models;
using ALLATIX.PelsaRix.Interfaces;
using SQLite;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Daos
{
    /// <summary>
    /// Persists SessionModel rows together with their speakers, which live in the speaker table and
    /// are linked by SessionID. Reads rebuild each session's SpeakerList, while writes, deletes and
    /// drops act on the speaker table first and then on the session table.
    /// </summary>
    public class SessionDao
    {
        private static readonly object Locker = new object();
        private readonly SQLiteConnection _db;

        /// <summary>
        /// Field initializers run before the constructor body, so the speaker table is created
        /// before the session table.
        /// </summary>
        readonly SpeakerDao _dbSpeaker = new SpeakerDao();

        public SessionDao()
        {
            _db = DependencyService.Get<ISQLite>().GetConnection();
            _db.CreateTable<SessionModel>();
        }

        /// <summary>
        /// Two locks are taken in order, this class's lock and then SpeakerDao's own lock, for each
        /// speaker read.
        /// </summary>
        public ObservableCollection<SessionModel> GetItems()
        {
            lock (Locker)
            {
                var sessionItem = _db.Table<SessionModel>();
                var result = new List<SessionModel>();

                foreach (var session in sessionItem)
                {
                    // The whole speaker table is reloaded and filtered in memory for every
                    // session, so N sessions mean N full speaker reads.
                    session.SpeakerList = _dbSpeaker.GetItem().Where(x => x.SessionID == session.SessionID).ToList();
                    result.Add(session);
                }

                return new ObservableCollection<SessionModel>(result);
            }
        }

        public int InsertItem(SessionModel item)
        {
            lock (Locker)
            {
                // A null SpeakerList throws NullReferenceException here; an empty list inserts
                // only the session.
                foreach (var speaker in item.SpeakerList)
                {
                    // Stamps each speaker with the session's SessionID so GetItems can match them
                    // back to this session.
                    speaker.SessionID = item.SessionID;
                    _dbSpeaker.InsertItem(speaker);
                }

                // The return value counts only the session row, not the speakers.
                return _db.Insert(item);
            }
        }

        public int UpdateItem(SessionModel item)
        {
            lock (Locker)
            {
                // Replaces the stored speakers with item.SpeakerList before updating the session
                // row; unlike InsertItem, SessionID is not stamped onto the speakers here.
                _dbSpeaker.UpdateWithSessionID(item);
                return _db.Update(item);
            }
        }

        public int DeleteAll()
        {
            lock (Locker)
            {
                // Clears speakers as well; the returned count covers sessions only.
                _dbSpeaker.DeleteAll();
                return _db.DeleteAll<SessionModel>();
            }
        }

        public int DropTable()
        {
            lock (Locker)
            {
                // Drops both tables; a new instance's constructors recreate them.
                _dbSpeaker.DropTable();
                return _db.DropTable<SessionModel>();
            }
        }
    }
}
