namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// Holds dialog title strings shown by pages. T007 is an empty string, so a dialog using it
    /// shows no title text.
    /// </summary>
    public class DialogTitleConst
    {
        /// <summary>
        /// 参加予定キャンセル
        /// </summary>
        public const string T001 = "参加予定キャンセル";

        /// <summary>
        /// 参加予定追加
        /// </summary>
        public const string T002 = "参加予定追加";

        /// <summary>
        /// 通信エラー
        /// </summary>
        public const string T003 = "通信エラー";

        /// <summary>
        /// 送信完了
        /// </summary>
        public const string T004 = "送信完了";

        /// <summary>
        /// 回答内容確認
        /// </summary>
        public const string T005 = "回答内容確認";

        /// <summary>
        /// 送信失敗
        /// </summary>
        public const string T006 = "送信失敗";

        /// <summary>
        /// システムエラー
        /// </summary>
        public const string T007 = "";
    }
}
