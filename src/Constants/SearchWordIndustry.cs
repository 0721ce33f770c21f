namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 検索条件業種区分列挙クラス
    /// </summary>
    public class SearchWordIndustry
    {
        /// <summary>
        /// Construction
        /// </summary>
        public const string CONSTRUCTION = "Ind1";

        /// <summary>
        /// Financial Business
        /// </summary>
        public const string FINANCIAL_BUSINESS = "Ind2";

        /// <summary>
        /// Manufacturing
        /// </summary>
        public const string MANUFACTURING = "Ind3";

        /// <summary>
        /// Government
        /// </summary>
        public const string GOVERNMENT = "Ind4";

        /// <summary>
        /// Distribution
        /// </summary>
        public const string DISTRIBUTION = "Ind5";

        /// <summary>
        /// Service
        /// </summary>
        public const string SERVICE = "Ind6";

        /// <summary>
        /// Media
        /// </summary>
        public const string MEDIA = "Ind8";

        /// <summary>
        /// All Industry Sector
        /// </summary>
        public const string ALL_INDUSTRY_SECTOR = "Ind7";
    }
}
