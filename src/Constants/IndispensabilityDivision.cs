namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// アンケート回答画面で使用する 入力必須区分列挙クラス
    /// </summary>
    public enum IndispensabilityDivision
    {
        /// <summary>
        /// 入力必須
        /// </summary>
        Indispensable = 1,

        /// <summary>
        /// リンク設問入力必須
        /// </summary>
        LinkageIndispensable = 2,

        /// <summary>
        /// 入力任意
        /// </summary>
        Optional = 3,

        /// <summary>
        /// リンク設問入力任意
        /// </summary>
        LinkageOptional = 4
    }
}
