namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 検索条件職種区分列挙クラス
    /// </summary>
    public class SearchWordOccupation
    {
        /// <summary>
        /// 経営企画部門
        /// </summary>
        public const string MANAGEMENT = "Aff1";

        /// <summary>
        /// 経理/財務部門
        /// </summary>
        public const string ACCOUNTING = "Aff2";

        /// <summary>
        /// 人事/総務部門
        /// </summary>
        public const string HUMAN_RESOURCES = "Aff3";

        /// <summary>
        /// マーケティング
        /// </summary>
        public const string MARKETING = "Aff4";

        /// <summary>
        /// IT企画 / 情報システム部門
        /// </summary>
        public const string IT = "Aff5";

        /// <summary>
        /// 営業
        /// </summary>
        public const string SALES = "Aff6";

        /// <summary>
        /// 金融/財務部門
        /// </summary>
        public const string FINANCE = "Aff7";

        /// <summary>
        /// 研究開発
        /// </summary>
        public const string RESEARCH_AND_DEVELOPMENT = "Aff8";

        /// <summary>
        /// その他
        /// </summary>
        public const string OTHER = "Aff99";
    }
}
