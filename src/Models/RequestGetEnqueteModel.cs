namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// アンケート情報取得リクエストモデル
    /// </summary>
    public class RequestGetEnqueteModel : RequestModelBase
    {
        /// <summary>登録者ID</summary>
        public string RegistersID { get; set; }
    }
}
