/*
 * Request carrying registrant and session IDs, plus RequestModelBase members, for the session
 * admission add call.
 */
namespace ALLATIX.PelsaRix.Models
{
    class RequestAddSessionAdmissionModel : RequestModelBase
    {
        /// <summary>登録者ID</summary>
        public string RegistersID { get; set; }
        /// <summary>セッションID</summary>
        public string SessionID { get; set; }
    }
}
