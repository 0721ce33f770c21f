/*
 * Request carrying registrant and session IDs, plus RequestModelBase members, for fetching session
 * admission status.
 */
namespace ALLATIX.PelsaRix.Models
{
    public class RequestGetSessionAdmissionModel : RequestModelBase
    {
        /// <summary>登録者ID</summary>
        public string RegistersID { get; set; }
        /// <summary>セッションID</summary>
        public string SessionID { get; set; }
    }
}
