namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 検索条件テーマ区分列挙クラス
    /// </summary>
    public class SearchWordTheme
    {
        /// <summary>
        /// お客様とつながる
        /// </summary>
        public const string CONNECT_CUSTOMERS = "Tra1";

        /// <summary>
        /// 従業員を力づける
        /// </summary>
        public const string POWER_EMPLOYEES = "Tra2";

        /// <summary>
        /// ビジネスを最適化する
        /// </summary>
        public const string OPTIMIZATION_BUSINESS = "Tra3";

        /// <summary>
        /// プロダクトを変革する
        /// </summary>
        public const string REFORM_PRODUCT = "Tra4";

        /// <summary>
        /// 信頼できるクラウドプラットフォーム
        /// </summary>
        public const string SECURITY = "Tra5";
    }
}
