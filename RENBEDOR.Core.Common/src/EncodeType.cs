namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 编码类型
    /// </summary>
    public enum EncodeType
    {
        /// <summary>
        /// UTF-8编码
        /// </summary>
        UTF8,
        /// <summary>
        /// GB2312编码
        /// </summary>
        GB2312,
        /// <summary>
        /// ASCII编码
        /// </summary>
        ASCII
    }
}
