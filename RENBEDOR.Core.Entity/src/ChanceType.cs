namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// Members are implicitly numbered 0, 1 and 2. The fractions in each summary describe that
    /// level only.
    /// </summary>
    public enum ChanceType
    {
        /// <summary>
        /// 50/50
        /// </summary>
        Normal,
        /// <summary>
        /// 18/49
        /// </summary>
        Better,
        /// <summary>
        /// 8/50
        /// 6/76
        /// </summary>
        Best
    }
}
