using SQLite;
using ALLATIX.PelsaRix.Constants;
using MvvmHelpers;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// アンケート質問マスタモデル
    /// </summary>
    public class QuestionMasterModel : BaseDataObject
    {
        /// <summary>アンケート質問ID</summary>
        [PrimaryKey]
        public string QuestionID { get; set; }
        /// <summary>アンケートの質問</summary>
        public string Question { get; set; }
        /// <summary>選択区分</summary>
        public SelectionDividion SelectionDivision { get; set; }
        /// <summary>必須非必須区分</summary>
        public IndispensabilityDivision IndispensabilityDivision { get; set; }
        /// <summary>表示順</summary>
        public int Order { get; set; }
        /// <summary>セッションID</summary>
        public string SessionID { get; set; }
    }
}
