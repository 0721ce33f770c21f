namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 文言列挙クラス
    /// </summary>
    public class MessageConst
    {
        /// <summary>
        /// 送信が完了しました。
        /// </summary>
        public const string I001 = @"アンケートの送信が完了しました。";

        /// <summary>
        /// 回答必須で未入力の項目があります。
        /// </summary>
        public const string I002 = @"回答必須で未入力の項目があります。";

        /// <summary>
        /// セッション参加予定をキャンセルしました。
        /// </summary>
        public const string I003 = @"セッション参加予定をキャンセルしました。";

        /// <summary>
        /// セッション参加予定に追加しました。
        /// </summary>
        public const string I004 = @"セッション参加予定に追加しました。";

        /// <summary>
        /// 本アプリは PelsaRix にお申し込みいただいた方専用のアプリです。
        /// またMicrosoft アカウントへのサインインが必要になります。
        /// </summary>
        public const string I005 = "本アプリは PelsaRix にお申し込みいただいた方専用のアプリです。\nまたMicrosoft アカウントへのサインインが必要になります。";

        /// <summary>
        /// 処理に失敗しました。
        /// 通信状態を確認して再度実行してください。
        /// </summary>
        public const string E001 = "処理に失敗しました。\n通信状態を確認して再度実行してください。";

        /// <summary>
        /// 他の端末で回答済みです。
        /// </summary>
        public const string E002 = @"他の端末で回答済みです。";

        /// <summary>
        /// 認証できません。
        /// </summary>
        public const string E003 = @"認証できません。";

        /// <summary>
        /// PelsaRix へのお申し込みが確認できません。
        /// </summary>
        public const string E004 = @"PelsaRix へのお申し込みが確認できません。";
    }
}
