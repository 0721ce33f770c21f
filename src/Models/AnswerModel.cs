/*
 * Holds one survey answer, identified by hall, registrant, day, session, question and answer
 * number, stored in SQLite under an auto-increment local key and serialized to JSON when answers
 * are sent. The local key, SelectedIndex and IsSelected are JsonIgnore, so they stay out of the
 * JSON, and the two UI properties raise PropertyChanged so bound controls update.
 */
using MvvmHelpers;
using Newtonsoft.Json;
using SQLite;

namespace ALLATIX.PelsaRix.Models
{
    public class AnswerModel : BaseDataObject
    {
        /// <summary>
        /// SQLite assigns this key on insert, and JsonIgnore keeps it out of serialized JSON.
        /// </summary>
        [JsonIgnore]
        [PrimaryKey]
        [AutoIncrement]
        public int AnswerModelID { get; set; }
        /// <summary>ホールID</summary>
        public string HallID { get; set; }
        /// <summary>登録者ID</summary>
        public string RegistersID { get; set; }
        /// <summary>開催日</summary>
        public int Day { get; set; }
        /// <summary>セッションID</summary>
        public string SessionID { get; set; }
        /// <summary>アンケート質問ID</summary>
        public string QuestionID { get; set; }
        /// <summary>回答番号</summary>
        public int AnswerNumber { get; set; }
        /// <summary>アンケート回答</summary>
        public string AnswerID { get; set; }
        /// <summary>回答内容</summary>
        public string AnswerText { get; set; }

        /// <summary>
        /// Starts at -1 until an index is set; it has no SQLite Ignore attribute, so it is stored
        /// with the row.
        /// </summary>
        int _selectedIndex = -1;
        [JsonIgnore]
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set 
            { 
                _selectedIndex = value; 
                OnPropertyChanged();
            }
        }

        bool _isSelected;
        [JsonIgnore]
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged();
            }
        }
    }
}
