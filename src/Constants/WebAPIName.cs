namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// Web API 名称定数列挙クラス
    /// </summary>
    public class WebAPIName
    {
        /// <summary>
        /// ログインAPI
        /// </summary>
        public const string LOGIN = "Login";

        /// <summary>
        /// ログアウトAPI
        /// </summary>
        public const string LOGOUT = "Logout";

        /// <summary>
        /// セッション情報取得API
        /// </summary>
        public const string GET_SESSION_INFO = "GetSessionInfo";

        /// <summary>
        /// 参加予定セッション情報取得API
        /// </summary>
        public const string GET_PARTICIPATE_SESSION = "GetParticipateSession";

        /// <summary>
        /// セッション参加者数取得API
        /// </summary>
        public const string GET_SESSION_ENTRANTS_NUM = "GetSessionEntrantsNum";

        /// <summary>
        /// アンケート情報取得API
        /// </summary>
        public const string GET_ENQUETE = "GetEnquete";

        /// <summary>
        /// アンケート回答情報書込みAPI
        /// </summary>
        public const string INSERT_ANSWER = "InsertAnswer";

        /// <summary>
        /// セッション追加API
        /// </summary>
        public const string ADD_PARTICIPATE_SESSION = "AddParticipateSession";

        /// <summary>
        /// セッション削除API
        /// </summary>
        public const string DELETE_PATICIPATE_SESSION = "DeleteParticipateSession";

        /// <summary>
        /// 参加者情報取得API
        /// </summary>
        public const string GET_REGISTER_INFO = "GetRegisterInfo";

        /// <summary>
        /// セッション入室情報追加API
        /// </summary>
        public const string ADD_SESSION_ADMISSION = "AddSessionAdmission";

        /// <summary>
        /// プッシュ通知対象セッション情報取得
        /// </summary>
        public const string GET_PUSH_SESSION_LIST = "GetPushSessionList";

        /// <summary>
        /// プッシュ送信フラグ更新
        /// </summary>
        public const string UPDATE_PUSH_FLAG = "UpdatePushFlag";

        /// <summary>
        /// セッション入室情報取得
        /// </summary>
        public const string GET_SESSION_ADMISSION = "GetSessionAdmission";
    }
}
