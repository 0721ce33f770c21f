using System.Collections.Generic;


namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// 参加セッション削除リクエストモデル
    /// </summary>
    public class RequestDeleteParticipateSessionModel : RequestModelBase
    {
        /// <summary>登録者ID</summary>
        public string RegistersID { get; set; }
        /// <summary>参加セッションリスト</summary>
        public List<DeleteParticipateSessionModel> SessionList { get; set; }
    }

    /// <summary>
    /// 参加セッションモデル
    /// </summary>
    public class DeleteParticipateSessionModel
    {
        /// <summary>ホールID</summary>
        public string HallID { get; set; }
        /// <summary>セッションID</summary>
        public string SessionID { get; set; }
    }
}
