using System.Text.RegularExpressions;
using ALLATIX.PelsaRix.Constants;
using SQLite;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// Speaker model.
    /// </summary>
    public class SpeakerModel : BaseDataObject
    {
        /// <summary>
        /// HTML tags.
        /// </summary>
        private const string _htmlTag = "<.*?>";

        /// <summary>
        /// _lecCorp
        /// </summary>
        private string _lecCorp;

        /// <summary>
        /// _locOffice
        /// </summary>
        private string _locOffice;

        /// <summary>
        /// _lecSpeaker
        /// </summary>
        private string _lecSpeaker;

        /// <summary>
        /// 講演者ID
        /// </summary>
        /// <value>The speaker identifier.</value>
        [PrimaryKey, AutoIncrement]
        public int SpeakerID { get; set; }

        /// <summary>
        /// セッションID
        /// </summary>
        /// <value>The session identifier.</value>
        public string SessionID { get; set; }


        /// <summary>
        /// 所属会社名
        /// </summary>
        /// <value>The lec corp.</value>
        public string LecCorp
        {
            get { return _lecCorp; }
            // The non-greedy pattern replaces each tag with one space, so "A<br>B" becomes "A B".
            // A tag that spans a line break is not matched, because "." does not match a newline.
            // A null value (an empty column or JSON field) stays null.
            set { _lecCorp = value == null ? null : Regex.Replace(value, _htmlTag, " "); }
        }

        /// <summary>
        /// 所属部署名
        /// </summary>
        /// <value>The loc office.</value>
        public string LecOffice
        {
            get { return _locOffice; }
            // Same stripping as LecCorp: each tag becomes one space, and null stays null.
            set { _locOffice = value == null ? null : Regex.Replace(value, _htmlTag, " "); }
        }

        /// <summary>
        /// Stored as given, with no HTML stripping, unlike the corporation, office and speaker
        /// fields.
        /// </summary>
        public string LecPosition { get; set; }

        /// <summary>
        /// 講演者
        /// </summary>
        /// <value>The lec speaker.</value>
        public string LecSpeaker
        {
            get { return _lecSpeaker; }
            // Same stripping as LecCorp, so a speaker name built from tagged fragments gains
            // spaces where the tags were.
            set { _lecSpeaker = value == null ? null : Regex.Replace(value, _htmlTag, " "); }
        }

        /// <summary>
        /// 講演者画像
        /// </summary>
        /// <value>The lec photo.</value>
        public string LecPhoto { get; set; }
    }
}
