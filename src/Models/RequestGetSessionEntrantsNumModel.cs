using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// セッション申込者数情報取得リクエストモデル
    /// </summary>
    public class RequestGetSessionEntrantsNumModel : RequestModelBase
    {
        /// <summary>セッションリスト</summary>
        public List<GetSessionEntrantsNumModel> SessionList { get; set; }
    }

    /// <summary>
    /// セッション申込者数情報モデル
    /// </summary>
    public class GetSessionEntrantsNumModel
    {
        /// <summary>ホールID</summary>
        public string HallID { get; set; }
        /// <summary>セッションID</summary>
        public string SessionID { get; set; }
    }
}
