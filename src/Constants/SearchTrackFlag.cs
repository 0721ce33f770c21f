using System;

namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// スケジュール検索のトラックフラグ
    /// </summary>
    [Flags]
    public enum SearchTrackFlag
    {
        /// <summary>
        /// 全て非選択
        /// </summary>
        None = 0,

        /// <summary>
        /// 生産性 : Productivity & Workstyle 
        /// </summary>
        ProductivityWorkstyle = 1,

        /// <summary>
        /// アプリケーションプラットフォーム : Application Platform 
        /// </summary>
        ApplicationPlatform = 2,

        /// <summary>
        /// データ蓄積 : Data Accumulation 
        /// </summary>
        AccumulationData = 4,

        /// <summary>
        /// 展開・管理 : Deployment & Management 
        /// </summary>
        DeploymentManagement = 8,

        /// <summary>
        /// クラウドインフラ : Cloud Infrastructure 
        /// </summary>
        CloudInfrastructure = 16,

        /// <summary>
        /// セキュリティ＆モビリティ Security & Mobility 
        /// </summary>
        SecurityMobility = 32,

        /// <summary>
        /// その他 : Special 
        /// </summary>
        Special = 64,

        /// <summary>
        /// 後援 : Sponsor 
        /// </summary>
        Sponsor = 128,

        /// <summary>
        /// 全てを選択
        /// </summary>
        All = ProductivityWorkstyle | ApplicationPlatform | AccumulationData | DeploymentManagement | CloudInfrastructure | SecurityMobility | Special | Sponsor
    }
}
