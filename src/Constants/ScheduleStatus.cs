using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// スケジュールセルのステータス
    /// </summary>
    public enum ScheduleStatus
    {
        /// <summary>
        /// 不明
        /// </summary>
        None,
        /// <summary>
        /// 参加済み
        /// </summary>
        Joined,
        /// <summary>
        /// 満席
        /// </summary>
        Full
    }
}
