using System;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// Masterページ表示用リストモデル
    /// </summary>
    public class MasterPageItemModel 
    {
        /// <summary>タイトル</summary>
        public string Title { get; set; }
        /// <summary>アイコンのURL</summary>
        public string IconSource { get; set; }
        /// <summary>遷移先</summary>
        public Type TargetType { get; set; }
        /// <summary>セパレーター表示フラグ</summary>
        public bool IsShowSeparator { get; set; }
    }
}
