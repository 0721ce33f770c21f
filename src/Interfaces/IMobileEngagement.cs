using System.Collections.Generic;
namespace ALLATIX.PelsaRix.Interfaces
{
    /// <summary>
    /// プラットフォーム固有実装部のSDK利用I/F
    /// </summary>
    public interface IMobileEngagement
    {
        /// <summary>
        /// アプリケーションログ
        /// </summary>
        /// <param name="pageName">ページ名</param>
        /// <param name="extra">拡張情報</param>
        void StartActivity(string pageName, Dictionary<string, string> extra = null);

        /// <summary>
        /// カスタムイベント
        /// </summary>
        /// <param name="eventName">イベント名</param>
        /// <param name="extra">拡張情報</param>
        void SendEvent(string eventName, Dictionary<string, string> extra = null);

        /// <summary>
        /// カスタムエラー
        /// </summary>
        /// <param name="eventName">エラー名</param>
        /// <param name="extra">拡張情報</param>
        void SendError(string eventName, Dictionary<string, string> extra = null);

        /// <summary>
        /// パーソナルデータ
        /// </summary>
        /// <param name="appInfo">パーソナルデータ情報(key, value)</param>
        void SendAppInfo(Dictionary<string, string> appInfo);
    }
}
