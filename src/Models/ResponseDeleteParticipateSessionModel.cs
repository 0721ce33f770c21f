using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// 参加セッション削除レスポンスモデル
    /// </summary>
    public class ResponseDeleteParticipateSessionModel : ResponseModelBase
    {
        /// <summary>処理結果リスト</summary>
        public List<DeleteParticipateSessionResult> Result { get; set; }
    }

    /// <summary>
    /// 参加セッション削除処理結果モデル
    /// </summary>
    public class DeleteParticipateSessionResult : ResultModelBase { }
}
