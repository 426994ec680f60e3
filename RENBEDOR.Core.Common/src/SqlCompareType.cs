namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// Sql比较类型
    /// </summary>
    public enum SqlCompareType
    {
        /// <summary>
        /// 等于
        /// </summary>
        Equal,
        /// <summary>
        /// 不等于
        /// </summary>
        NotEqual,
        /// <summary>
        /// 大于
        /// </summary>
        MoreThan,
        /// <summary>
        /// 大于等于
        /// </summary>
        MoreThanOrEqual,
        /// <summary>
        /// 小于
        /// </summary>
        LessThan,
        /// <summary>
        /// 小于等于
        /// </summary>
        LessThanOrEqual,
        /// <summary>
        /// 包含
        /// </summary>
        Like,
        /// <summary>
        /// 左包含
        /// </summary>
        LikeStart,
        /// <summary>
        /// 右包含
        /// </summary>
        LikeEnd,
        /// <summary>
        /// 不包含
        /// </summary>
        NotLike,
        /// <summary>
        /// 在条件之内
        /// </summary>
        In,
        /// <summary>
        /// 在条件之外
        /// </summary>
        NotIn
    }
}
