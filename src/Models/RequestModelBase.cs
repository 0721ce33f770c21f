namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// リクエスト用ModelBaseクラス
    /// </summary>
    public class RequestModelBase
    {
        /// <summary>
        /// AccessToken
        /// </summary>
        /// <value>The access token.</value>
        public string AccessToken { get; set; }

        public RequestModelBase()
        {
            // The token is copied once, when the object is created. A request built before
            // sign-in, or kept after App.AuthToken changes, sends the old value.
            AccessToken = App.AuthToken;
        }

    }
}
