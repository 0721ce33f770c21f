/*
 * Logout response holding LogoutResult items that add nothing to ResultModelBase; the
 * parameterless constructor only calls the base constructor.
 */
using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// ログアウトレスポンスモデル
    /// </summary>
    public class ResponseLogoutModel : ResponseModelBase
    {
        /// <summary>ログアウト処理結果モデルリスト</summary>
        public List<LogoutResult> Result { get; set; }

        /// <summary>
        /// Newtonsoft uses this parameterless constructor when deserializing, leaving Result null
        /// if absent.
        /// </summary>
        public ResponseLogoutModel()
            : base()
        { }
    }

    /// <summary>
    /// ログアウト処理結果モデル
    /// </summary>
    public class LogoutResult : ResultModelBase { }
}
