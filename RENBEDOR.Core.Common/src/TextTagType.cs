namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 文本和标识枚举
    /// </summary>
    public enum TextTagType
    {
        /// <summary>
        /// 文本
        /// </summary>
        Text,
        /// <summary>
        /// 标识
        /// </summary>
        Tag
    }
}
