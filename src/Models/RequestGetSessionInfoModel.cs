namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// セッション情報リクエストモデル
    /// </summary>
    public class RequestGetSessionInfoModel : RequestModelBase
    {
    }
}
