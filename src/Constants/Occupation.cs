using System;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// スケジュール検索の職種フラグ
    /// </summary>
    [Flags]
    public enum Occupation
    {
        /// <summary>
        /// 全て非選択
        /// </summary>
        None = 0,
        /// <summary>
        /// 経営企画部門
        /// </summary>
        Management = 1,
        /// <summary>
        /// 経理/財務部門
        /// </summary>
        Accounting = 2,
        /// <summary>
        /// 人事/総務部門
        /// </summary>
        HumanResources = 4,
        /// <summary>
        /// マーケティング
        /// </summary>
        Marketing = 8,
        /// <summary>
        /// IT企画/情報システム部門
        /// </summary>
        IT = 16,
        /// <summary>
        /// 営業
        /// </summary>
        Sales = 32,
        /// <summary>
        /// 金融/財務部門
        /// </summary>
        Finance = 64,
        /// <summary>
        /// 研究開発
        /// </summary>
        ResearchAndDevelopment = 128,
        /// <summary>
        /// その他
        /// </summary>
        Other = 256,
        /// <summary>
        /// 全部
        /// </summary>
        All = Management | Accounting | HumanResources | Marketing | IT | Sales | Finance | ResearchAndDevelopment | Other
    }
}
