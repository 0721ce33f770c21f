/*
 * Response for the session admission status call; each result item adds a TheDayStatus enum, read
 * from JSON, to ResultModelBase.
 */
using ALLATIX.PelsaRix.Constants;
using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    public class ResponseGetSessionAdmissionModel : ResponseModelBase
    {
        /// <summary>登録情報取得結果</summary>
        public List<GetSessionAdmissionResult> Result { get; set; }
    }

    /// <summary>
    /// Newtonsoft maps the JSON value for TheDayStatus onto the enum when deserializing.
    /// </summary>
    public class GetSessionAdmissionResult : ResultModelBase
    {
        /// <summary>入力ステータス</summary>
        public TheDayStatus TheDayStatus { get; set; }
    }
}
