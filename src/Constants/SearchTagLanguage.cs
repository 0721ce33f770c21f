namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 検索条件 言語区分列挙クラス
    /// </summary>
    public class SearchTagLanguage
    {
        /// <summary>
        /// 日本語 Japanese
        /// </summary>
        public const string JAPANESE = "Lng1";

        /// <summary>
        /// 英語 English
        /// </summary>
        public const string ENGLISH = "Lng2";

        /// <summary>
        /// 同時通訳 Interpretation
        /// </summary>
        public const string INTERPRETATION = "Lng3";
    }
}
