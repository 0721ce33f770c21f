using System;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// スケジュール検索のセッションレベルフラグ
    /// </summary>
    [Flags]
    public enum SessionLevelFlag
    {
        /// <summary>
        /// 全て非選択
        /// </summary>
        None = 0,
        /// <summary>
        /// 100 レベル
        /// </summary>
        Level100 = 1,
        /// <summary>
        /// 200 レベル
        /// </summary>
        Level200 = 2,
        /// <summary>
        /// 300 レベル
        /// </summary>
        Level300 = 4,
        /// <summary>
        /// 400 レベル
        /// </summary>
        Level400 = 8,
        /// <summary>
        /// 500 レベル
        /// </summary>
        Level500 = 16,
        /// <summary>
        /// 全て選択
        /// </summary>
        All = Level100 | Level200 | Level300 | Level400 | Level500
    }
}
