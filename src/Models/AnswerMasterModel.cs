using SQLite;
using MvvmHelpers;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// アンケート回答マスタモデル
    /// </summary>
    public class AnswerMasterModel : BaseDataObject
    {
        /// <summary>アンケート回答ID</summary>
        [PrimaryKey]
        public string AnswerID { get; set; }
        /// <summary>アンケート質問ID</summary>
        public string QuestionID { get; set; }
        /// <summary>アンケート回答</summary>
        public string Answer { get; set; }
        /// <summary>表示順</summary>
        public int Order { get; set; }
    }
}
