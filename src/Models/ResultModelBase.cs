using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// Result Model Base
    /// </summary>
    public class ResultModelBase
    {
        /// <summary>
        /// 処理ステータス
        /// </summary>
        /// <value>The status.</value>
        public string Status { get; set; }

        /// <summary>
        /// エラー情報
        /// </summary>
        /// <value>The error info.</value>
        public List<ErrorInfoModel> ErrorInfo { get; set; }
    }



    /// <summary>
    /// エラー情報モデル
    /// </summary>
    public class ErrorInfoModel
    {
        /// <summary>
        /// エラーコード
        /// </summary>
        /// <value>The code.</value>
        public string Code { get; set; }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }

        /// <summary>
        /// スタックトレース
        /// </summary>
        /// <value>The stack trace.</value>
        public string StackTrace { get; set; }
    }
}
