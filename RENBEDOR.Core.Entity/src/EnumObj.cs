namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// Shared base for enum display items: int value, same value as text, member name and label.
    /// </summary>
    public class EnumObj
    {
        /// <summary>
        /// 枚举值
        /// </summary>
        public int EnumIndex { get; set; }

        /// <summary>
        /// 枚举值字符串
        /// </summary>
        public string EnumIndexStr { get; set; }

        /// <summary>
        /// 枚举名称
        /// </summary>
        public string EnumName { get; set; }

        /// <summary>
        /// 显示文本
        /// </summary>
        public string Text { get; set; }
    }
}
