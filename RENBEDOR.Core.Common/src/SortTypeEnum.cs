namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 排序类型
    /// </summary>
    public enum SortTypeEnum
    {
        /// <summary>
        /// 正序
        /// </summary>
        Asc,
        /// <summary>
        /// 倒序
        /// </summary>
        Desc
    }
}
