using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// 参加セッション取得レスポンスモデル
    /// </summary>
    public class ResponseGetParticipateSessionModel : ResponseModelBase
    {
        /// <summary>参加セッション取得結果</summary>
        public List<GetParticipateSessionResult> Result { get; set; }
    }

    /// <summary>
    /// 参加セッション取得結果モデル
    /// </summary>
    public class GetParticipateSessionResult : ResultModelBase
    {
        /// <summary>セッション情報</summary>
        public List<SessionModel> SessionList { get; set; }
    }
}
