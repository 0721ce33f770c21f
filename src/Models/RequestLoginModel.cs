namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// ログインリクエストモデル
    /// </summary>
    public class RequestLoginModel : RequestModelBase
    {
        /// <summary>MicrosoftAccountID</summary>
        public string MsAcountId { get; set; }
    }
}
