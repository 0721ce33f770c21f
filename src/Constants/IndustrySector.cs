using System;

namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// スケジュール検索の業種フラグ
    /// </summary>
    [Flags]
    public enum IndustrySector
    {
        /// <summary>
        /// 全て非選択
        /// </summary>
        None = 0,
        /// <summary>
        /// 建設
        /// </summary>
        Construction = 1,
        /// <summary>
        /// 金融
        /// </summary>
        FinancialBusiness = 2,
        /// <summary>
        /// 製造
        /// </summary>
        Manufacturing = 4,
        /// <summary>
        /// 民間
        /// </summary>
        Government = 8,
        /// <summary>
        /// 流通
        /// </summary>
        Distribution = 16,
        /// <summary>
        /// サービス
        /// </summary>
        Service = 32,
        /// <summary>
        /// メディア
        /// </summary>
        Media = 64,
        /// <summary>
        /// 全ての業種
        /// </summary>
        AllIndustrySector = 128,
        /// <summary>
        /// 全て選択
        /// </summary>
        All = Construction | FinancialBusiness | Manufacturing | Government | Distribution | Service | Media | AllIndustrySector
    }
}
