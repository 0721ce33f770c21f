using System;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// スケジュール検索のテーマフラグ
    /// </summary>
    [Flags]
    public enum SessionTheme
    {
        /// <summary>
        /// 全て非選択
        /// </summary>
        None = 0,
        /// <summary>
        /// お客様とつながる
        /// </summary>
        ConnectCustomersTheme = 1,
        /// <summary>
        /// 従業員を力づける
        /// </summary>
        PowerEmployeesTheme = 2,
        /// <summary>
        /// ビジネスを最適化する
        /// </summary>
        OptimizationBusinessTheme = 4,
        /// <summary>
        /// プロダクトを変革する
        /// </summary>
        ReformProductTheme = 8,
        /// <summary>
        /// 信頼できるクラウドプラットフォーム
        /// </summary>
        SecurityTheme = 16,
        /// <summary>
        /// 全て選択(5つ)
        /// </summary>
        All = ConnectCustomersTheme + PowerEmployeesTheme + OptimizationBusinessTheme + ReformProductTheme + SecurityTheme
    }
}
