namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// 参加セッション取得リクエストモデル
    /// </summary>
    public class RequestGetParticipateSessionModel : RequestModelBase
    {
        /// <summary>登録者ID</summary>
        public string RegistersID { get; set; }
    }
}
