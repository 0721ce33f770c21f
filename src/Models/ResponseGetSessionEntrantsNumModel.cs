using System.Collections.Generic;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// セッション申込者数情報取得レスポンスモデル
    /// </summary>
    public class ResponseGetSessionEntrantsNumModel : ResponseModelBase
    {
        /// <summary>セッション申し込み数情報リスト</summary>
        public List<GetSessionEntrantsNumResult> Result { get; set; }
    }

    /// <summary>
    /// セッション申込者数情報取得結果モデル
    /// </summary>
    public class GetSessionEntrantsNumResult : ResultModelBase
    {
        /// <summary>セッション申し込み数情報リスト</summary>
        public List<SessionModel> SessionList { get; set; }
    }
}
