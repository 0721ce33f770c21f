namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 検索条件セッションレベル区分列挙クラス
    /// </summary>
    public class SearchTagSessionLevel
    {
        /// <summary>
        /// 100 レベル 
        /// </summary>
        public const string LEVEL_100 = "Lev1";

        /// <summary>
        /// 200 レベル
        /// </summary>
        public const string LEVEL_200 = "Lev2";

        /// <summary>
        /// 300 レベル
        /// </summary>
        public const string LEVEL_300 = "Lev3";

        /// <summary>
        /// 400 レベル
        /// </summary>
        public const string LEVEL_400 = "Lev4";

        /// <summary>
        /// 500 レベル
        /// </summary>
        public const string LEVEL_500 = "Lev5";
    }
}
