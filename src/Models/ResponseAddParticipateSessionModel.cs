using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// 参加セッション登録レスポンスモデル
    /// </summary>
    public class ResponseAddParticipateSessionModel : ResponseModelBase
    {
        /// <summary>処理結果リスト</summary>
        public List<AddParticipateSessionResult> Result { get; set; }
    }

    /// <summary>
    /// 参加セッション登録処理結果モデル
    /// </summary>
    public class AddParticipateSessionResult : ResultModelBase { }
}
