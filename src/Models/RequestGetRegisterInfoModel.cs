namespace ALLATIX.PelsaRix.Models
{
    /// <summary>登録情報取得リクエストモデル</summary>
    public class RequestGetRegisterInfoModel : RequestModelBase
    {
        /// <summary>登録者ID</summary>
        public string RegistersID { get; set; }
    }
}
