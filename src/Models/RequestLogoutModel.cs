/*
 * Logout request with no fields of its own; only RequestModelBase members are sent.
 */
namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// ログアウトリクエストモデル
    /// </summary>
    public class RequestLogoutModel:RequestModelBase
    {
        public RequestLogoutModel()
            :base()
        { }
    }
}
