/*
 * Holds the chosen session filter: enum criteria for theme, track, industry, occupation, subject,
 * date, content type, level and language, plus three product and three technology strings. Every
 * criterion property raises PropertyChanged on each set, even when the value is unchanged, so
 * bound views refresh every time. Filtered is a plain auto-property and raises nothing when it
 * changes. Unset enum criteria hold their enum's zero value and the six strings start as null.
 */
using ALLATIX.PelsaRix.Constants;
using MvvmHelpers;

namespace ALLATIX.PelsaRix.Models
{
    public class SessionFilterModel : BaseDataObject
    {
        /// <summary>フィルター適用フラグ</summary>
        public bool Filtered { get; set; }

        /// <summary>
        /// Unset, this holds the zero value of SessionTheme.
        /// </summary>
        SessionTheme _sessionTheme;
        /// <summary>セッションテーマ</summary>
        public SessionTheme SessionTheme
        {
            get { return _sessionTheme; }
            set
            {
                _sessionTheme = value;
                // OnPropertyChanged takes the caller member name, so the event reports
                // SessionTheme.
                OnPropertyChanged();
            }
        }

        SearchTrackFlag _searchTrack;
        /// <summary>セッションカテゴリー</summary>
        public SearchTrackFlag SearchTrack
        {
            get { return _searchTrack; }
            set
            {
                _searchTrack = value;
                // Raised without comparing old and new values, so repeated sets still notify.
                OnPropertyChanged();
            }
        }

        IndustrySector _industrySector;
        /// <summary>推奨業種</summary>
        public IndustrySector IndustrySector 
        {
            get{return _industrySector;}
            set
            {
                _industrySector = value;
                // Same pattern as the other criteria: store, then notify with the property name.
                OnPropertyChanged();
            }
        }

        Occupation _occupation;
        /// <summary>推奨職種</summary>
        public Occupation Occupation 
        {
            get { return _occupation; }
            set
            {
                _occupation = value;
                OnPropertyChanged();
            }
        }

        SearchSubjectFlag _searchSubject;
        /// <summary>推奨テーマ</summary>
        public SearchSubjectFlag SearchSubject
        {
            get { return _searchSubject; }
            set
            {
                _searchSubject = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// _eventData is the backing field of EventDate.
        /// </summary>
        EventDateFlag _eventData;
        /// <summary>開催日</summary>
        public EventDateFlag EventDate
        {
            get { return _eventData; }
            set
            {
                _eventData = value;
                // The event names EventDate, not the field.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// _contenType is the backing field of ContentType.
        /// </summary>
        ContentTypeFlag _contenType;
        /// <summary>コンテンツ種別</summary>
        public ContentTypeFlag ContentType
        {
            get { return _contenType; }
            set
            {
                _contenType = value;
                OnPropertyChanged();
            }
        }

        SessionLevelFlag _sessionLevel;
        /// <summary>対象レベル</summary>
        public SessionLevelFlag SessionLevel
        {
            get { return _sessionLevel; }
            set
            {
                _sessionLevel = value;
                OnPropertyChanged();
            }
        }

        SearchLanguageFlag _searchLanguage;
        /// <summary>言語</summary>
        public SearchLanguageFlag SearchLanguage
        {
            get { return _searchLanguage; }
            set
            {
                _searchLanguage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>string.Emptyも可</summary>
        string _product1;
        /// <summary>
        /// Starts as null and may be set to string.Empty, so readers of the six string criteria
        /// must handle null, empty and real values.
        /// </summary>
        public string Product1
        {
            get { return _product1; }
            set
            {
                _product1 = value;
                // Null and empty assignments still raise PropertyChanged.
                OnPropertyChanged();
            }
        }

        /// <summary>string.Emptyも可</summary>
        string _product2;
        public string Product2
        {
            get { return _product2; }
            set
            {
                _product2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>string.Emptyも可</summary>
        string _product3;
        public string Product3
        {
            get { return _product3; }
            set
            {
                _product3 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>string.Emptyも可</summary>
        string _technology1;
        /// <summary>
        /// Same null, empty or value rule as the product strings.
        /// </summary>
        public string Technology1
        {
            get { return _technology1; }
            set
            {
                _technology1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>string.Emptyも可</summary>
        string _technology2;
        public string Technology2
        {
            get { return _technology2; }
            set
            {
                _technology2 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>string.Emptyも可</summary>
        string _technology3;
        /// <summary>
        /// Last of the six string criteria; all follow the same store-then-notify setter.
        /// </summary>
        public string Technology3
        {
            get { return _technology3; }
            set
            {
                _technology3 = value;
                OnPropertyChanged();
            }
        }
    }
}
