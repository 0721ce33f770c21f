/*
 * Request carrying the answers to send and a TheDayStatus that stays Sent unless the caller
 * changes it; each AnswerModel serializes without its local key or UI state.
 */
using ALLATIX.PelsaRix.Constants;
using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// アンケート回答結果送信リクエストモデル
    /// </summary>
    public class RequestInsertAnswerModel : RequestModelBase
    {
        /// <summary>回答リスト</summary>
        public List<AnswerModel> AnswerList { get; set; }
        /// <summary>出欠確認ステータス</summary>
        private TheDayStatus _theDayStatus = TheDayStatus.Sent;
        /// <summary>出欠確認ステータス</summary>
        public TheDayStatus TheDayStatus
        {
            get { return _theDayStatus; }
            // Plain assignment with no validation and no change notification.
            set { _theDayStatus = value; }
        }
    }
}
