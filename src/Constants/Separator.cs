namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 区切り文字列挙クラス
    /// </summary>
    public class Separator
    {
        /// <summary>
        /// 検索時用単語間区切り文字
        /// </summary>
        public const string SEARCH_TAG = "、";
    }
}
