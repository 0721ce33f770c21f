/*
 * Response to sending survey answers; InsertAnswerResult adds nothing to ResultModelBase, so only
 * its shared members are read.
 */
using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// アンケート回答結果送信レスポンスモデル
    /// </summary>
    public class ResponseInsertAnswerModel : ResponseModelBase
    {
        /// <summary>回答結果情報</summary>
        public List<InsertAnswerResult> Result { get; set; }
    }

    public class InsertAnswerResult : ResultModelBase { }
}
