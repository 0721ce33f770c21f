/*
 * Holds one session record that SQLite persists with SessionID as its primary key. Several string
 * fields (Theme, SearchIndustry, SearchAffairs, SearchTrack, SearchSubject, SearchContentType,
 * SessionLevel, SearchLanguage) each contain tags joined by Separator.SEARCH_TAG. A matching
 * *Flags property parses each string into a flags enum, and SearchTags turns several of them into
 * one line of "#tag " text using application resources. None of the derived properties are cached,
 * so each read parses the strings again. Participate and IsEditting raise change notifications,
 * and equality is based on a hash that combines HallID and SessionID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ALLATIX.PelsaRix.Constants;
using SQLite;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// ブレイクアウトセッションModel
    /// </summary>
    public class SessionModel : BaseDataObject, IEquatable<SessionModel>
    {
        /// <summary>
        /// _participate
        /// </summary>
        bool _participate;

        /// <summary>
        /// _isEditting
        /// </summary>
        bool _isEditting;

        #region GENERAL

        /// <summary>
        /// HallID
        /// </summary>
        /// <value>The HallID</value>
        public string HallID { get; set; }

        /// <summary>
        /// ホール名
        /// </summary>
        /// <value>The hall name.</value>
        public string HallName { get; set; }

        /// <summary>
        /// 会場名
        /// </summary>
        /// <value>The name of the room.</value>
        public string RoomName { get; set; }

        /// <summary>
        /// 会場詳細
        /// </summary>
        /// <value>The room details.</value>
        public string RoomDetails { get; set; }

        /// <summary>
        /// セッションID
        /// </summary>
        /// <value>The session identifier.</value>
        [PrimaryKey]
        public string SessionID { get; set; }

        /// <summary>
        /// 記号
        /// </summary>
        /// <value>The sign.</value>
        public string Sign { get; set; }

        /// <summary>
        /// サブキャプション
        /// </summary>
        /// <value>The sub caption.</value>
        public string SubCaption { get { return $"{Sign} | {SearchContentType} | {RoomName}"; } }

        /// <summary>
        /// 開催日
        /// </summary>
        /// <value>The day.</value>
        public int Day { get; set; }

        /// <summary>
        /// 開催日フラグ
        /// </summary>
        /// <value>The event date flags.</value>
        public EventDateFlag EventDateFlags { get { return Day == 1 ? EventDateFlag.Day1 : EventDateFlag.Day2; } }

        /// <summary>
        /// 開催時間１ [開始時間(時)]
        /// </summary>
        /// <value>The Hour1.</value>
        public string Hour1 { get; set; }

        /// <summary>
        /// 開催時間１ [開始時間(分)]
        /// </summary>
        /// <value>The Min1.</value>
        public string Min1 { get; set; }

        /// <summary>
        /// 開催時間２ [終了時間(時)]
        /// </summary>
        /// <value>The Hour2.</value>
        public string Hour2 { get; set; }

        /// <summary>
        /// 開催時間２ [終了時間(分)]
        /// </summary>
        /// <value>The Min2.</value>
        public string Min2 { get; set; }

        /// <summary>
        /// 開催時間
        /// </summary>
        /// <value>The opening hours.</value>
        public string OpeningHours { get { return $"{Hour1}:{Min1} - {Hour2}:{Min2}"; } }
        /// <summary>
        /// Shows only the start time. For example, Day 1, Hour1 "10", Min1 "30" and Sign "A1" give
        /// "[Day1 10:30- ] A1". The parts are copied in as they are, so "9" and "5" give "9:5" with
        /// no zero padding.
        /// </summary>
        public string OpeningDateAndTime { get { return $"[Day{Day} {Hour1}:{Min1}- ] {Sign}"; } }

        /// <summary>
        /// 座席数
        /// </summary>
        /// <value>The seatnum.</value>
        public int Stock { get; set; }

        /// <summary>
        /// 申し込み数
        /// </summary>
        /// <value>The applicationnum.</value>
        public int Num { get; set; }

        /// <summary>
        /// 参加者数
        /// </summary>
        /// <value>The entrantsnum.</value>
        public int EntrantsNum { get; set; }

        /// <summary>
        /// 空席率
        /// </summary>
        /// <value>The vacancyrate.</value>
        public double VacancyRate { get; set; }

        /// <summary>
        /// 占有率
        /// </summary>
        /// <value>The occupancy rate.</value>
        public double OccupancyRate => EntrantsNum / (double)Stock;

        /// <summary>
        /// テーマ
        /// </summary>
        /// <value>The theme.</value>
        public string Theme { get; set; }

        /// <summary>
        /// テーマ
        /// </summary>
        /// <value>The theme flags.</value>
        public SessionTheme ThemeFlags
        {
            // The value is parsed again from Theme on every read. If Theme holds two tags that
            // match CONNECT_CUSTOMERS and SECURITY, the result is ConnectCustomersTheme |
            // SecurityTheme.
            get
            {
                // Starting from None means that a null Theme, an empty Theme, or one with no known
                // tag all return None.
                var result = SessionTheme.None;
                // The null check comes before Split, which cannot be called on null. An empty
                // string splits into no entries, so the loop does not run.
                if (Theme != null)
                {
                    // RemoveEmptyEntries drops the pieces between doubled separators. Trim lets "a
                    // , b" match like "a,b", and the Where clause drops pieces that are only
                    // whitespace. The remaining pieces are matched exactly and case-sensitively in
                    // the switch.
                    foreach (var x in Theme.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        // The switch has no default branch, so a tag that is not listed is skipped
                        // without any error.
                        switch (x)
                        {
                            case SearchWordTheme.CONNECT_CUSTOMERS:
                                // Flags are combined with OR, so a tag that appears twice sets the
                                // same bit twice and changes nothing.
                                result |= SessionTheme.ConnectCustomersTheme;
                                break;
                            case SearchWordTheme.POWER_EMPLOYEES:
                                result |= SessionTheme.PowerEmployeesTheme;
                                break;
                            case SearchWordTheme.OPTIMIZATION_BUSINESS:
                                result |= SessionTheme.OptimizationBusinessTheme;
                                break;
                            case SearchWordTheme.REFORM_PRODUCT:
                                result |= SessionTheme.ReformProductTheme;
                                break;
                            case SearchWordTheme.SECURITY:
                                result |= SessionTheme.SecurityTheme;
                                break;
                        }
                    }
                }
                // The caller gets a fresh value each time. Changing Theme later does not raise a
                // change notification for ThemeFlags.
                return result;
            }
        }
        #endregion

        #region SESSION

        /// <summary>
        /// セッションタイトル
        /// </summary>
        /// <value>The session title.</value>
        public string SessionTitle { get; set; }

        /// <summary>
        /// セッションサブタイトル
        /// </summary>
        /// <value>The session sub title.</value>
        public string SessionSubTitle { get; set; }

        /// <summary>
        /// セッション記事
        /// </summary>
        /// <value>The session details.</value>
        public string SessionDetails { get; set; }

        /// <summary>
        /// 対象業種
        /// </summary>
        /// <value>The sector industry.</value>
        public string SearchIndustry { get; set; }

        /// <summary>
        /// 対象業種
        /// </summary>
        /// <value>The search industry.</value>
        public IndustrySector IndustrySectorFlags
        {
            // Parses SearchIndustry in the same way ThemeFlags parses Theme, and recomputes the
            // value on every read.
            get
            {
                // A null value, an empty value, or one with only unknown tags returns None.
                var result = IndustrySector.None;
                if (SearchIndustry != null)
                {
                    // The pieces are trimmed and whitespace-only pieces are dropped, so only
                    // exact, case-sensitive tag strings reach the switch.
                    foreach (var x in SearchIndustry.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        // Any tag without a matching case adds nothing.
                        switch (x)
                        {
                            case SearchWordIndustry.CONSTRUCTION:
                                result |= IndustrySector.Construction;
                                break;
                            case SearchWordIndustry.FINANCIAL_BUSINESS:
                                result |= IndustrySector.FinancialBusiness;
                                break;
                            case SearchWordIndustry.MANUFACTURING:
                                result |= IndustrySector.Manufacturing;
                                break;
                            case SearchWordIndustry.GOVERNMENT:
                                result |= IndustrySector.Government;
                                break;
                            case SearchWordIndustry.DISTRIBUTION:
                                result |= IndustrySector.Distribution;
                                break;
                            case SearchWordIndustry.SERVICE:
                                result |= IndustrySector.Service;
                                break;
                            case SearchWordIndustry.MEDIA:
                                result |= IndustrySector.Media;
                                break;
                            // ALL_INDUSTRY_SECTOR is ORed in as one flag like the others. This
                            // getter does not set the individual industry bits for it.
                            case SearchWordIndustry.ALL_INDUSTRY_SECTOR:
                                result |= IndustrySector.AllIndustrySector;
                                break;
                        }
                    }
                }
                // For example, a string with MANUFACTURING and SERVICE tags returns Manufacturing
                // | Service.
                return result;
            }
        }

        /// <summary>
        /// 対象部門
        /// </summary>
        /// <value>The subject section.</value>
        public string SearchAffairs { get; set; }

        /// <summary>
        /// 対象部門
        /// </summary>
        /// <value>The search affairs.</value>
        public Occupation OccupationFlags
        {
            // Parses SearchAffairs into Occupation flags on every read. The split, trim and match
            // steps are the same as in ThemeFlags.
            get
            {
                // None is returned when SearchAffairs is null, empty, or contains no known tag.
                var result = Occupation.None;
                if (SearchAffairs != null)
                {
                    // Leading and trailing spaces around each tag are removed before matching.
                    foreach (var x in SearchAffairs.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        // Any unlisted tag is ignored.
                        switch (x)
                        {
                            case SearchWordOccupation.MANAGEMENT:
                                result |= Occupation.Management;
                                break;
                            case SearchWordOccupation.ACCOUNTING:
                                result |= Occupation.Accounting;
                                break;
                            case SearchWordOccupation.HUMAN_RESOURCES:
                                result |= Occupation.HumanResources;
                                break;
                            case SearchWordOccupation.MARKETING:
                                result |= Occupation.Marketing;
                                break;
                            case SearchWordOccupation.IT:
                                result |= Occupation.IT;
                                break;
                            case SearchWordOccupation.SALES:
                                result |= Occupation.Sales;
                                break;
                            case SearchWordOccupation.FINANCE:
                                result |= Occupation.Finance;
                                break;
                            case SearchWordOccupation.RESEARCH_AND_DEVELOPMENT:
                                result |= Occupation.ResearchAndDevelopment;
                                break;
                            // OTHER is a normal flag here and can be combined with the named
                            // occupations, for example Other | IT.
                            case SearchWordOccupation.OTHER:
                                result |= Occupation.Other;
                                break;
                        }
                    }
                }
                // The result is recomputed each time and is not stored.
                return result;
            }
        }


        /// <summary>
        /// トラック
        /// </summary>
        /// <value>The track.</value>
        public string SearchTrack { get; set; }

        /// <summary>
        /// トラック
        /// </summary>
        /// <value>The search track.</value>
        public SearchTrackFlag SearchTrackFlags
        {
            // Parses SearchTrack into SearchTrackFlag on every read. SearchTags reads the same
            // string to produce its track labels.
            get
            {
                // None is returned when SearchTrack is null or holds no recognised tag.
                var result = SearchTrackFlag.None;
                if (SearchTrack != null)
                {
                    // Splitting, trimming and dropping empty pieces makes spaces and repeated
                    // separators harmless.
                    foreach (var x in SearchTrack.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        // Tags not in this list fall through without a default branch.
                        switch (x)
                        {
                            case SearchTagTrack.PRODUCTIVITY_WORKSTYLE:
                                result |= SearchTrackFlag.ProductivityWorkstyle;
                                break;
                            case SearchTagTrack.APPLICATION_PLATFORM:
                                result |= SearchTrackFlag.ApplicationPlatform;
                                break;
                            case SearchTagTrack.ACCUMULATION_DATA:
                                result |= SearchTrackFlag.AccumulationData;
                                break;
                            case SearchTagTrack.DEPLOYMENT_MANAGEMENT:
                                result |= SearchTrackFlag.DeploymentManagement;
                                break;
                            case SearchTagTrack.CLOUD_INFRASTRUCTURE:
                                result |= SearchTrackFlag.CloudInfrastructure;
                                break;
                            case SearchTagTrack.SECURITY_MOBILITY:
                                result |= SearchTrackFlag.SecurityMobility;
                                break;
                            case SearchTagTrack.SPECIAL:
                                result |= SearchTrackFlag.Special;
                                break;
                            case SearchTagTrack.SPONSOR:
                                result |= SearchTrackFlag.Sponsor;
                                break;
                        }
                    }
                }
                // For example, a string with SPECIAL and SPONSOR tags returns Special | Sponsor.
                return result;
            }
        }


        /// <summary>
        /// 製品・サービス
        /// </summary>
        /// <value>The search product.</value>
        public string SearchProduct { get; set; }

        /// <summary>
        /// テクノロジー
        /// </summary>
        /// <value>The search technology.</value>
        public string SearchTechnology { get; set; }

        /// <summary>
        /// 対象者
        /// </summary>
        /// <value>The search subject.</value>
        public string SearchSubject { get; set; }

        /// <summary>
        /// 対象者
        /// </summary>
        /// <value>The search subject.</value>
        public SearchSubjectFlag SearchSubjectFlags
        {
            // Parses SearchSubject into SearchSubjectFlag on every read. SearchTags also reads the
            // same four tags.
            get
            {
                // None is returned for a null SearchSubject or one with no known tag.
                var result = SearchSubjectFlag.None;
                if (SearchSubject != null)
                {
                    // The same split and trim steps as the other flag getters.
                    foreach (var x in SearchSubject.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        // Unknown tags add no bit.
                        switch (x)
                        {
                            case SearchTagSubject.STRATEGY_PLANNING:
                                result |= SearchSubjectFlag.StrategyPlanning;
                                break;
                            case SearchTagSubject.INFRASTRUCTURE_ENGINEER:
                                result |= SearchSubjectFlag.InfrastructureEngineer;
                                break;
                            case SearchTagSubject.ARCHITECT:
                                result |= SearchSubjectFlag.Architect;
                                break;
                            case SearchTagSubject.DEVELOPER:
                                result |= SearchSubjectFlag.Developer;
                                break;
                        }
                    }
                }
                // The value is recomputed on each access.
                return result;
            }
        }

        /// <summary>
        /// コンテンツ
        /// </summary>
        /// <value>The search content type.</value>
        public string SearchContentType { get; set; }

        /// <summary>
        /// コンテンツ
        /// </summary>
        /// <value>The search content type.</value>
        public ContentTypeFlag ContentTypeFlags
        {
            // Parses SearchContentType into ContentTypeFlag. The raw string is also shown as is in
            // SubCaption.
            get
            {
                // None is returned when nothing matches.
                var result = ContentTypeFlag.None;

                // The null check protects the Split call below.
                if (SearchContentType != null)
                {
                    // Each trimmed, non-blank piece is compared with the three content-type tags.
                    foreach (var x in SearchContentType.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        // Unlisted content types are ignored here, but they still appear in
                        // SubCaption because that property uses the raw string.
                        switch (x)
                        {
                            case SearchTagContentType.BREAKOUT_SESSION:
                                result |= ContentTypeFlag.BreakoutSession;
                                break;
                            case SearchTagContentType.HANDS_ON_LEARNING:
                                result |= ContentTypeFlag.HandsOnLearning;
                                break;
                            case SearchTagContentType.MINI_SESSION:
                                result |= ContentTypeFlag.MiniSession;
                                break;
                        }
                    }
                }
                // A string with both BREAKOUT_SESSION and MINI_SESSION returns BreakoutSession |
                // MiniSession.
                return result;
            }
        }

        /// <summary>
        /// レベル
        /// </summary>
        /// <value>The search level.</value>
        public string SessionLevel { get; set; }

        /// <summary>
        /// レベル
        /// </summary>
        /// <value>The search level.</value>
        public SessionLevelFlag SessionLevelFlags
        {
            // Parses SessionLevel into SessionLevelFlag on every read. More than one level can be
            // set at once.
            get
            {
                // None is returned when SessionLevel is null or contains no level tag.
                var result = SessionLevelFlag.None;
                if (SessionLevel != null)
                {
                    // Pieces are trimmed, and empty or blank pieces are dropped.
                    foreach (var x in SessionLevel.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        // Levels other than the five listed add nothing.
                        switch (x)
                        {
                            case SearchTagSessionLevel.LEVEL_100:
                                result |= SessionLevelFlag.Level100;
                                break;
                            case SearchTagSessionLevel.LEVEL_200:
                                result |= SessionLevelFlag.Level200;
                                break;
                            case SearchTagSessionLevel.LEVEL_300:
                                result |= SessionLevelFlag.Level300;
                                break;
                            case SearchTagSessionLevel.LEVEL_400:
                                result |= SessionLevelFlag.Level400;
                                break;

                            // LEVEL_500 is handled like the other four levels.
                            case SearchTagSessionLevel.LEVEL_500:
                                result |= SessionLevelFlag.Level500;
                                break;
                        }
                    }
                }
                // For example, LEVEL_200 and LEVEL_300 tags give Level200 | Level300.
                return result;
            }
        }

        /// <summary>
        /// 言語
        /// </summary>
        /// <value>The search language.</value>
        public string SearchLanguage { get; set; }

        /// <summary>
        /// 言語
        /// </summary>
        /// <value>The search language.</value>
        public SearchLanguageFlag SearchLanguageFlags
        {
            // Parses SearchLanguage into SearchLanguageFlag on every read.
            get
            {
                // None is returned for a null SearchLanguage or one with no known language tag.
                var result = SearchLanguageFlag.None;
                if (SearchLanguage != null)
                {
                    // Uses the same splitting, trimming and blank-filtering as the other flag
                    // getters.
                    foreach (var x in SearchLanguage.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        // Unknown language tags are skipped.
                        switch (x)
                        {
                            case SearchTagLanguage.JAPANESE:
                                result |= SearchLanguageFlag.Japanese;
                                break;
                            case SearchTagLanguage.ENGLISH:
                                result |= SearchLanguageFlag.English;
                                break;
                            case SearchTagLanguage.INTERPRETATION:
                                result |= SearchLanguageFlag.Interpretation;
                                break;
                        }
                    }
                }
                // A string with JAPANESE and INTERPRETATION gives Japanese | Interpretation.
                return result;
            }
        }


        /// <summary>
        /// Gets the search tags.
        /// </summary>
        /// <value>The search tags.</value>
        public string SearchTags
        {
            // Builds a display line of tags in a fixed order: track, product, technology, subject,
            // content type, level, event day, then language. Each label becomes "#label " with a
            // trailing space. The result is an empty string when nothing matches, and otherwise it
            // ends with a space.
            get
            {
                // A single StringBuilder collects the labels from all the groups below, in order.
                var sb = new StringBuilder();
                // "{0}" receives either a resource value or a dictionary key. Both are added with
                // the same "#" prefix and space suffix.
                var format = "#{0} ";
                // IsNullOrWhiteSpace also skips strings that are only spaces. The flag getters
                // handle such strings by producing no pieces.
                if (!string.IsNullOrWhiteSpace(SearchTrack))
                {
                    foreach (var part in SearchTrack.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        switch (part)
                        {
                            case SearchTagTrack.PRODUCTIVITY_WORKSTYLE:
                                // The label comes from Application.Current.Resources, so reading
                                // SearchTags with a matching tag needs the Forms
                                // Application.Current to be set.
                                sb.AppendFormat(format, Application.Current.Resources["ProductivityWorkstyle"]);
                                break;
                            case SearchTagTrack.APPLICATION_PLATFORM:
                                sb.AppendFormat(format, Application.Current.Resources["ApplicationPlatform"]);
                                break;
                            case SearchTagTrack.ACCUMULATION_DATA:
                                sb.AppendFormat(format, Application.Current.Resources["AccumulationData"]);
                                break;
                            case SearchTagTrack.DEPLOYMENT_MANAGEMENT:
                                sb.AppendFormat(format, Application.Current.Resources["DeploymentManagement"]);
                                break;
                            case SearchTagTrack.CLOUD_INFRASTRUCTURE:
                                sb.AppendFormat(format, Application.Current.Resources["CloudInfrastructure"]);
                                break;
                            case SearchTagTrack.SECURITY_MOBILITY:
                                sb.AppendFormat(format, Application.Current.Resources["SecurityMobility"]);
                                break;
                            case SearchTagTrack.SPECIAL:
                                sb.AppendFormat(format, Application.Current.Resources["Special"]);
                                break;
                            case SearchTagTrack.SPONSOR:
                                sb.AppendFormat(format, Application.Current.Resources["Sponsor"]);
                                break;
                        }
                    }
                }
                // Products are not handled by a switch. Each raw value is mapped back to its
                // display key through SearchTagDictionary.Product.
                if (!string.IsNullOrWhiteSpace(SearchProduct))
                {
                    foreach (var part in SearchProduct.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        // This is a reverse lookup: it finds the first entry whose Value equals
                        // the tag and takes its Key. If no entry matches, FirstOrDefault returns
                        // the default pair, whose Key is null. If two keys share a value, the
                        // first one in enumeration order wins.
                        var s = SearchTagDictionary.Product.FirstOrDefault(n => n.Value == part).Key;
                        // This check filters out the null Key that comes from a failed lookup, so
                        // unknown products add nothing.
                        if (!string.IsNullOrWhiteSpace(s))
                            sb.AppendFormat(format, s);
                    }
                }
                // Technology tags use the same reverse lookup, against
                // SearchTagDictionary.Technology.
                if (!string.IsNullOrWhiteSpace(SearchTechnology))
                {
                    foreach (var part in SearchTechnology.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        // An unmatched tag gives a null Key, which is skipped on the next line.
                        var s = SearchTagDictionary.Technology.FirstOrDefault(n => n.Value == part).Key;
                        if (!string.IsNullOrWhiteSpace(s))
                            sb.AppendFormat(format, s);
                    }
                }

                // Subject labels come from resources, using the same four tags as
                // SearchSubjectFlags.
                if (!string.IsNullOrWhiteSpace(SearchSubject))
                {
                    // Each trimmed subject tag is matched exactly.
                    foreach (var x in SearchSubject.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        switch (x)
                        {
                            case SearchTagSubject.STRATEGY_PLANNING:
                                sb.AppendFormat(format, Application.Current.Resources["StrategyPlanning"]);
                                break;
                            case SearchTagSubject.INFRASTRUCTURE_ENGINEER:
                                sb.AppendFormat(format, Application.Current.Resources["InfrastructureEngineer"]);
                                break;
                            case SearchTagSubject.ARCHITECT:
                                sb.AppendFormat(format, Application.Current.Resources["Architect"]);
                                break;
                            case SearchTagSubject.DEVELOPER:
                                sb.AppendFormat(format, Application.Current.Resources["Developer"]);
                                break;
                        }
                    }
                }

                // Content-type labels come from resources. Unknown content types add nothing.
                if (!string.IsNullOrWhiteSpace(SearchContentType))
                {
                    // Each trimmed content-type tag is compared with the three known tags.
                    foreach (var x in SearchContentType.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        switch (x)
                        {
                            case SearchTagContentType.BREAKOUT_SESSION:
                                sb.AppendFormat(format, Application.Current.Resources["BreakoutSession"]);
                                break;
                            case SearchTagContentType.HANDS_ON_LEARNING:
                                sb.AppendFormat(format, Application.Current.Resources["HandsOnLearning"]);
                                break;
                            case SearchTagContentType.MINI_SESSION:
                                sb.AppendFormat(format, Application.Current.Resources["MiniSession"]);
                                break;
                        }
                    }
                }

                // Each level label is prefixed with "Level".
                if (!string.IsNullOrWhiteSpace(SessionLevel))
                {
                    // Concatenating with head calls ToString on the resource value. If the
                    // Level100 resource held "100", the output would be "#Level100 ".
                    var head = "Level";
                    // More than one level tag produces more than one "#Level..." entry.
                    foreach (var x in SessionLevel.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        switch (x)
                        {
                            case SearchTagSessionLevel.LEVEL_100:
                                sb.AppendFormat(format, head + Application.Current.Resources["Level100"]);
                                break;
                            case SearchTagSessionLevel.LEVEL_200:
                                sb.AppendFormat(format, head + Application.Current.Resources["Level200"]);
                                break;
                            case SearchTagSessionLevel.LEVEL_300:
                                sb.AppendFormat(format, head + Application.Current.Resources["Level300"]);
                                break;
                            case SearchTagSessionLevel.LEVEL_400:
                                sb.AppendFormat(format, head + Application.Current.Resources["Level400"]);
                                break;
                            case SearchTagSessionLevel.LEVEL_500:
                                sb.AppendFormat(format, head + Application.Current.Resources["Level500"]);
                                break;
                        }
                    }
                }

                // Day 0 or a negative Day adds no date tag. Note that EventDateFlags maps Day 0 to
                // Day2, so the two properties treat 0 differently.
                if (Day > 0)
                {
                    // Only Day 1 selects EventDate1. Every other positive Day, including 3,
                    // selects EventDate2.
                    var eventdate = Day == 1 ? "EventDate1" : "EventDate2";
                    // The selected resource is added like any other tag, between the level labels
                    // and the language labels.
                    sb.AppendFormat(format, Application.Current.Resources[eventdate]);
                }

                // Language labels come last in the line.
                if (!string.IsNullOrWhiteSpace(SearchLanguage))
                {
                    // Each trimmed language tag is matched against the three known languages.
                    foreach (var x in SearchLanguage.Split(new[] { Separator.SEARCH_TAG }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => !string.IsNullOrWhiteSpace(n)))
                    {
                        switch (x)
                        {
                            case SearchTagLanguage.JAPANESE:
                                sb.AppendFormat(format, Application.Current.Resources["Japanese"]);
                                break;
                            case SearchTagLanguage.ENGLISH:
                                sb.AppendFormat(format, Application.Current.Resources["English"]);
                                break;
                            case SearchTagLanguage.INTERPRETATION:
                                sb.AppendFormat(format, Application.Current.Resources["Interpretation"]);
                                break;
                        }
                    }
                }
                // For example, one track tag plus Day 2 gives "#<track label> #<EventDate2 value>
                // " with a trailing space.
                return sb.ToString();
            }
        }

        /// <summary>
        /// 当日ステータス
        /// </summary>
        /// <value>The day status.</value>
        public TheDayStatus TheDayStatus { get; set; } = TheDayStatus.None;
        #endregion

        #region 企業
        /// <summary>
        /// 講演者一覧
        /// </summary>
        /// <value>The speaker list.</value>
        [Ignore]
        public List<SpeakerModel> SpeakerList { get; set; }
        #endregion

        #region スケジュール情報

        /// <summary>
        /// スケジュール参加有無フラグ
        /// </summary>
        /// <value><c>true</c> if participate; otherwise, <c>false</c>.</value>
        public bool Participate
        {
            // Returns the stored value and does not compute anything.
            get
            {
                return _participate;
            }
            set
            {
                // The field is set before the notification is raised, so bound views that read
                // Participate in response see the new value.
                _participate = value;
                // The notification is raised even when the new value equals the old one.
                OnPropertyChanged(nameof(Participate));
            }
        }
        #endregion

        #region スケジュール情報

        /// <summary>
        /// 編集中フラグ
        /// </summary>
        /// <value><c>true</c> if is editing; otherwise, <c>false</c>.</value>
        public bool IsEditting
        {
            // Returns the stored editing flag.
            get
            {
                return _isEditting;
            }
            set
            {
                // The field is set first so listeners see the updated value.
                _isEditting = value;
                // As with Participate, the notification is raised on every set, whether or not the
                // value changed.
                OnPropertyChanged(nameof(IsEditting));
            }
        }
        #endregion

        /// <summary>
        /// Serves as a hash function for a <see cref="T:ALLATIX.PelsaRix.Models.SessionModel"/> object.
        /// </summary>
        /// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            // Both HallID and SessionID must be non-null, or this line throws
            // NullReferenceException. The hash depends on two settable properties, so changing
            // either one after the object is placed in a hashed collection breaks lookups. If
            // HallID and SessionID are the same string, the XOR gives 0.
            return HallID.GetHashCode() ^ SessionID.GetHashCode();
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="session">An object to compare with this object.</param>
        bool IEquatable<SessionModel>.Equals(SessionModel session)
        {
            // This is an explicit interface implementation, so it runs only through
            // IEquatable<SessionModel>, for example via EqualityComparer<SessionModel>.Default or
            // List.Contains. A direct a.Equals(b) call on SessionModel variables binds to the
            // inherited Equals(object) instead.
            if (session == null)
                return false;

            // When the argument's SessionID is "-1", HallID is ignored and only SessionIDs are
            // compared. The check looks only at the argument, so a.Equals(b) and b.Equals(a) can
            // give different results.
            if (session.SessionID == "-1")
            {
                // This is true when this object's SessionID hashes the same as "-1", whatever
                // either HallID is.
                return (SessionID.GetHashCode() == session.SessionID.GetHashCode());
            }
            else
            {
                // In all other cases, equality means that the combined HallID ^ SessionID hashes
                // are equal. The fields themselves are not compared.
                return (GetHashCode() == session.GetHashCode());
            }
        }
    }
}
