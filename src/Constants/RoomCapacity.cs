namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 会場定員の閾値
    /// </summary>
    public class RoomCapacity
    {
        /// <summary>
        /// 会場定員小と判断する最低ラインの定員人数
        /// </summary>
        public const int MINIMUM = 90;
    }
}
