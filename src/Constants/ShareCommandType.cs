namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 「共有」ボタンからshareができる方法を現す列挙型クラス
    /// </summary>
    public enum ShareCommandType
    {
        /// <summary>
        /// 共有なし
        /// </summary>
        None,

        /// <summary>
        /// twitterで共有
        /// </summary>
        Twitter,

        /// <summary>
        /// Facebookで共有
        /// </summary>
        Facebook,

        /// <summary>
        /// LinkedInで共有
        /// </summary>
        LinkedIn
    }
}
