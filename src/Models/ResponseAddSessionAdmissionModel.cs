/*
 * Response to the session admission add call; each result item holds only ResultModelBase members.
 */
using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    public class ResponseAddSessionAdmissionModel : ResponseModelBase
    {
        /// <summary>登録情報取得結果</summary>
        public List<AddSessionAdmissionResult> Result { get; set; }
    }

    public class AddSessionAdmissionResult : ResultModelBase
    {

    }
}
