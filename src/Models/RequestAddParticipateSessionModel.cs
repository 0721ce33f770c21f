using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// 参加セッション登録リクエストモデル
    /// </summary>
    public class RequestAddParticipateSessionModel : RequestModelBase
    {
        /// <summary>登録者ID</summary>
        public string RegistersID { get; set; }
        /// <summary>参加セッションリスト</summary>
        public List<AddParticipateSessionModel> SessionList { get; set; }
    }

    /// <summary>
    /// 参加セッションモデル
    /// </summary>
    public class AddParticipateSessionModel
    {
        /// <summary>ホールID</summary>
        public string HallID { get; set; }
        /// <summary>セッションID</summary>
        public string SessionID { get; set; }
        /// <summary>同意フラグ</summary>
        public string Agree { get; set; }
    }
}
