namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 文本和值枚举
    /// </summary>
    public enum TextValueType
    {
        /// <summary>
        /// 文本
        /// </summary>
        Text,
        /// <summary>
        /// 值
        /// </summary>
        Value
    }
}
