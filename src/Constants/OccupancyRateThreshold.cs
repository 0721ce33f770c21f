namespace ALLATIX.PelsaRix.Constants
{
    /// <summary>
    /// 定員に対する参加者の割合のしきい値
    /// </summary>
    public class OccupancyRateThreshold
    {
        /// <summary>
        /// 満席とみなす参加割合
        /// </summary>
        public const double FULLOCCUPANCY = 0.95;

        /// <summary>
        /// 空き十分とみなす参加割合
        /// </summary>
        public const double UNDEROCCUPIED = 0.70;
    }
}
