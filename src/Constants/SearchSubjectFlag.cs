using System;

namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// スケジュール検索の可能対象者のフラグ
    /// </summary>
    [Flags]
    public enum SearchSubjectFlag
    {
        /// <summary>
        /// 全て非選択
        /// </summary>
        None = 0,

        /// <summary>
        /// 経営企画
        /// </summary>
        StrategyPlanning = 1,

        /// <summary>
        /// インフラストラクチャ エンジニア
        /// </summary>
        InfrastructureEngineer = 2,

        /// <summary>
        /// アーキテクト
        /// </summary>
        Architect = 4,

        /// <summary>
        /// 開発者
        /// </summary>
        Developer = 8,

        /// <summary>
        /// 全て選択
        /// </summary>
        All = StrategyPlanning | InfrastructureEngineer | Architect | Developer
    }
}
