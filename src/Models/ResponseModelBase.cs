namespace ALLATIX.PelsaRix.Models
{
    /// <summary>
    /// レスポンス用ModelBase
    /// </summary>
    public class ResponseModelBase
    {
        /// <summary>
        /// JsonRPCのバージョン
        /// </summary>
        /// <value>The json rpc.</value>
        public string JsonRPC { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }
    }
}
