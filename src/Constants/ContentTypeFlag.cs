using System;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// スケジュール検索のコンテンツ形式フラグ
    /// </summary>
    [Flags]
    public enum ContentTypeFlag
    {
        /// <summary>
        /// 全て非選択
        /// </summary>
        None = 0,

        /// <summary>
        /// Breakout Session
        /// </summary>
        BreakoutSession = 1,

        /// <summary>
        /// Hands on Learning
        /// </summary>
        HandsOnLearning = 2,

        /// <summary>
        /// Mini Session
        /// </summary>
        MiniSession = 4,

        /// <summary>
        /// Breakout・Hands・Mini
        /// </summary>
        All = BreakoutSession | HandsOnLearning | MiniSession
    }
}
