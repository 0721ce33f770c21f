using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// ログインレスポンスモデル
    /// </summary>
    public class ResponseLoginModel : ResponseModelBase
    {
        /// <summary>ログイン処理結果モデルリスト</summary>
        public List<LoginResult> Result { get; set; }
    }

    /// <summary>
    /// ログイン処理結果モデル
    /// </summary>
    public class LoginResult : ResultModelBase
    {
        /// <summary>トークンキー</summary>
        public string Token { get; set; }
        /// <summary>登録者ID</summary>
        public string RegistersID { get; set; }
    }
}
