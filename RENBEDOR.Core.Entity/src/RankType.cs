namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// The two members are 0 and 1 by order. Each summary states which comparison returns Val1.
    /// </summary>
    public enum RankType
    {
        /// <summary>
        /// Val1 > Val2 返回 Val1
        /// </summary>
        MinRank,
        /// <summary>
        /// Val1 < Val2 返回 Val1
        /// </summary>
        MaxRank
    }
}
