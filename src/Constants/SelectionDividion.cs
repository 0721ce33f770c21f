namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// アンケート回答画面で使用する 選択区分列挙クラス
    /// </summary>
    public enum SelectionDividion
    {
        /// <summary>
        /// 単一選択
        /// </summary>
        SingleSelect = 1,

        /// <summary>
        /// 複数選択
        /// </summary>
        MultiSelect = 2,

        /// <summary>
        /// 自由コメント
        /// </summary>
        FreeText = 3
    }
}
