using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// スケジュールセルのサブキャプションの種類
    /// </summary>
    public enum ScheduleSubCaptionType
    {
        /// <summary>
        /// なし
        /// </summary>
        None,
        /// <summary>
        /// 単行
        /// </summary>
        Singleline,
        /// <summary>
        /// 複数行
        /// </summary>
        Multiline
    }
}
