using System.Collections.Generic;
using System.Collections.ObjectModel;
using MvvmHelpers;
namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// セッション日時グループ Model
    /// </summary>
    public class SessionDateGroupModel : ObservableObject
    {
        /// <summary>
        /// The sessions.
        /// </summary>
        public ObservableCollection<SessionModel> _sessions;

        /// <summary>
        /// The day.
        /// </summary>
        public int Day { get; set; }

        /// <summary>
        /// The icon source.
        /// </summary>
        public string IconSource { get; set; }

        /// <summary>
        /// The sessions.
        /// </summary>
        public ObservableCollection<SessionModel> Sessions
        {
            get
            {
                return _sessions;
            }
            set
            {
                _sessions = value;
                // Raised on every assignment so a bound list view rebinds when the whole
                // collection is replaced, not just when items inside it change.
                OnPropertyChanged(nameof(Sessions));
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sessions">The sessions.</param>
        public SessionDateGroupModel(IEnumerable<SessionModel> sessions)
        {
            // Copies the incoming sequence into a new collection, so later changes to the source
            // do not reach this group. Going through the setter also raises the change
            // notification. A null sequence throws ArgumentNullException.
            Sessions = new ObservableCollection<SessionModel>(sessions);
        }
    }
}
