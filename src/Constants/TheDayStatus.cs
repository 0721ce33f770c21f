namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 日付セルのステータス
    /// </summary>
    public enum TheDayStatus
    {
        /// <summary>
        /// 未回答
        /// </summary>
        Unaswered,
        /// <summary>
        /// 保存済み
        /// </summary>
        Saved,
        /// <summary>
        /// 送信済み
        /// </summary>
        Sent,
        /// <summary>
        /// 不明
        /// </summary>
        None
    }
}
