using System;

namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// スケジュール検索のイベント実施日フラグ
    /// </summary>
    [Flags]
    public enum EventDateFlag
    {
        /// <summary>
        /// 全て非選択
        /// </summary>
        None = 0,
        /// <summary>
        /// 1日目
        /// </summary>
        Day1 = 1,
        /// <summary>
        /// 2日目
        /// </summary>
        Day2 = 2,
        /// <summary>
        /// 全ての日
        /// </summary>
        All = Day1 | Day2
    }
}
