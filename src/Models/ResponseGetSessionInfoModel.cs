using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// セッション情報レスポンスモデル
    /// </summary>
    public class ResponseGetSessionInfoModel : ResponseModelBase
    {
        /// <summary>セッション取得結果</summary>
        public List<GetSessionInfoResult> Result { get; set; }
    }

    /// <summary>
    /// セッション取得結果モデル
    /// </summary>
    public class GetSessionInfoResult : ResultModelBase
    {
        /// <summary>セッションリスト</summary>
        public List<SessionModel> SessionList { get; set; }
    }
}
