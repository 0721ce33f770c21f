namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 検索条件コンテンツ形式区分列挙クラス
    /// </summary>
    public class SearchTagContentType
    {
        /// <summary>
        /// Breakout Session
        /// </summary>
        public const string BREAKOUT_SESSION = "Con1";

        /// <summary>
        /// Hands on Learning
        /// </summary>
        public const string HANDS_ON_LEARNING = "Con2";

        /// <summary>
        /// Mini Session
        /// </summary>
        public const string MINI_SESSION = "Con3";
    }
}
