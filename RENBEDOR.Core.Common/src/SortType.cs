namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 排序方向
    /// </summary>
    public enum SortType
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
