/*
 * Survey fetch response: each result item bundles sessions, question master rows and answer master
 * rows, which carry QuestionID and SessionID fields that relate them.
 */
using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// アンケート情報取得レスポンスモデル
    /// </summary>
    public class ResponseGetEnqueteModel : ResponseModelBase
    {
        /// <summary>
        /// Newtonsoft leaves this list null when the JSON has no Result member.
        /// </summary>
        public List<GetEnqueteResult> Result { get; set; }
    }

    /// <summary>
    /// アンケート情報取得結果モデル
    /// </summary>
    public class GetEnqueteResult : ResultModelBase
    {
        /// <summary>セッション情報リスト</summary>
        public List<SessionModel> SessionAdmissionList { get; set; }
        /// <summary>アンケート質問リスト</summary>
        public List<QuestionMasterModel> QuestionList { get; set; }
        /// <summary>アンケート回答リスト</summary>
        public List<AnswerMasterModel> AnswerList { get; set; }
    }
}
