namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 検索条件セッション主題列挙クラス
    /// </summary>
    public class SearchTagSubject
    {
        /// <summary>
        /// Strategy & Planning
        /// </summary>
        public const string STRATEGY_PLANNING = "Sub1";

        /// <summary>
        /// Infrastructure Engineer
        /// </summary>
        public const string INFRASTRUCTURE_ENGINEER = "Sub2";

        /// <summary>
        /// Architect
        /// </summary>
        public const string ARCHITECT = "Sub3";

        /// <summary>
        /// Developer
        /// </summary>
        public const string DEVELOPER = "Sub4";
    }
}
