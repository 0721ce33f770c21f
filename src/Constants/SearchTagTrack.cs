namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 検索条件トラック区分列挙クラス
    /// </summary>
    public class SearchTagTrack
    {
        /// <summary>
        /// Productivity & Workstyle
        /// </summary>
        public const string PRODUCTIVITY_WORKSTYLE = "Tra1";

        /// <summary>
        /// Application Platform
        /// </summary>
        public const string APPLICATION_PLATFORM = "Tra2";

        /// <summary>
        /// Data Accumulation
        /// </summary>
        public const string ACCUMULATION_DATA = "Tra3";

        /// <summary>
        /// Deployment & Management
        /// </summary>
        public const string DEPLOYMENT_MANAGEMENT = "Tra4";

        /// <summary>
        /// Cloud Infrastructure
        /// </summary>
        public const string CLOUD_INFRASTRUCTURE = "Tra5";

        /// <summary>
        /// Security & Mobility
        /// </summary>
        public const string SECURITY_MOBILITY = "Tra6";

        /// <summary>
        /// Special
        /// </summary>
        public const string SPECIAL = "Tra7";

        /// <summary>
        /// Sponsor
        /// </summary>
        public const string SPONSOR = "Tra8";
    }
}
