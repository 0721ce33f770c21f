namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 各画面間のメッセージング用の定数列挙クラス
    /// </summary>
    public class MessagingCenterMessageConst
    {
        /// <summary>
        /// セッション情報参加予定削除処理成功
        /// </summary>
        public const string M001 = "SessionDeleteParticipateSuccess";

        /// <summary>
        /// セッション情報参加予定追加処理成功
        /// </summary>
        public const string M002 = "SessionAddParticipateSuccess";

        /// <summary>
        /// セッション情報参加予定通信エラー
        /// </summary>
        public const string M003 = "SessionParticipateError";

        /// <summary>
        /// ログイン画面用通信エラー時返信メッセージング
        /// </summary>
        public const string M004 = "UserLoginNetworkError";

        /// <summary>
        /// 利用規約画面遷移要求メッセージング
        /// </summary>
        public const string M005 = "GoToLicensePage";

        /// <summary>
        /// ログアウト処理エラー終了
        /// </summary>
        public const string M006 = "LogoutFailure";

        /// <summary>
        /// マイページプレビュー画面遷移要求メッセージング
        /// </summary>
        public const string M007 = "GoToMyPagePreview";

        /// <summary>
        /// アンケート一覧通信エラー時返信メッセージング
        /// </summary>
        public const string M008 = "EnqListNetworkError";

        /// <summary>
        /// アンケートプレビュー画面へ戻る要求メッセージング
        /// </summary>
        public const string M009 = "BackToEnqList";

        /// <summary>
        /// アンケート送信完了要求メッセージング
        /// </summary>
        public const string M010 = "SentComplete";

        /// <summary>
        /// アンケート回答内容確認要求メッセージング
        /// </summary>
        public const string M011 = "AnswerCheck";

        /// <summary>
        /// アンケート回答画面通信エラー時返信メッセージング
        /// </summary>
        public const string M012 = "EnqueteNetworkError";

        /// <summary>
        /// アンケート既に回答済みメッセージング
        /// </summary>
        public const string M013 = "AlreadyAnswer";

        /// <summary>
        /// スケジュールビルダー画面遷移要求メッセージング
        /// </summary>
        public const string M014 = "GoToScheduleBuilder";

        /// <summary>
        /// スケジュールビルダー画面通信エラー時返信メッセージング
        /// </summary>
        public const string M015 = "ScheduleBuilderPreviewNetworkError";

        /// <summary>
        /// セッション検索画面遷移要求メッセージング
        /// </summary>
        public const string M016 = "GoToSessionFilter";

        /// <summary>
        /// スケジュールビルダー画面へ戻る要求メッセージング
        /// </summary>
        public const string M017 = "BackToScheduleBuilder";

        /// <summary>
        /// セッション検索実行要求メッセージング
        /// </summary>
        public const string M018 = "FilterWithCondition";

        /// <summary>
        /// セッション情報詳細参加予定通信エラー時返信メッセージング
        /// </summary>
        public const string M019 = "SessionDetailParticipateError";

        /// <summary>
        /// ログイン画面用認証エラー時返信メッセージング
        /// </summary>
        public const string M020 = "UserLoginAuthError";

        /// <summary>
        /// ログイン画面用 ユーザ情報メッセージング
        /// </summary>
        public const string M021 = "UserLoginMessage";

        /// <summary>
        /// ログイン画面用 Microsoft認証エラー時返信メッセージング
        /// </summary>
        public const string M022 = "UserLoginMSAuthError";
    }
}
