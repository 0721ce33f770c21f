using System;

namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// スケジュール検索の使用言語フラグ
    /// </summary>
    [Flags]
    public enum SearchLanguageFlag
    {
        /// <summary>
        /// 全て非選択
        /// </summary>
        None = 0,
        /// <summary>
        /// 日本語
        /// </summary>
        Japanese = 1,
        /// <summary>
        /// 英語
        /// </summary>
        English = 2,
        /// <summary>
        /// 同時通訳
        /// </summary>
        Interpretation = 4,
        /// <summary>
        /// 日本語 / 英語 / 同時通訳
        /// </summary>
        All = Japanese | English | Interpretation
    }
}
