namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 共通定数列挙クラス
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// Web API アドレス URL
        /// </summary>
        public const string WEB_API_URL = @"https://api.example/Api.asmx/Event2016";

        /// <summary>
        /// 参加者情報編集ページ URL
        /// </summary>
        public const string EDIT_PROFILE_PAGE_URL = "https://profile.example/mypage.aspx";
    }
}
