/*
 * Holds the sessions of one hour slot, copied from the given sequence at construction, with
 * HeaderOpenDateTime formatting Day and Hour for the group header.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// 時間ごとにグルーピングしたListViewのリストソース用クラス
    /// </summary>
    public class SessionHourGroupModel : ObservableCollection<SessionModel>
    {
        public string HeaderOpenDateTime
        {
            // Example: Day 2 and Hour "10" give "Day2 10:00 - "; a null Hour gives "Day2 :00 - ".
            get { return string.Format("Day{0} {1}:00 - ", Day, Hour); }
        }
        public int Day { get; set; }
        public string Hour { get; set; }

        public SessionHourGroupModel(IEnumerable<SessionModel> sessions) : base(sessions)
        { }
    }
}
