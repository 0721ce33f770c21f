namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// Web APIの戻り値コード列挙クラス
    /// </summary>
    public class WebApiResultStatusCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        public const string SUCCESS = "1";

        /// <summary>
        /// 失敗
        /// </summary>
        public const string FAILURE = "0";
    }
}
