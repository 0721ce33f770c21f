namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// Web APIのエラーコード列挙クラス
    /// </summary>
    public class WebApiResultErrorCode
    {
        /// <summary>
        /// API不正
        /// </summary>
        public const string METHOD_NAME_FRAUD = "E001002";

        /// <summary>
        /// 該当情報なし
        /// </summary>
        public const string NO_DATA_AVAILABLE = "E003001";
    }
}
