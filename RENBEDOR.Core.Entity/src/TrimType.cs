namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// Trim类型
    /// </summary>
    public enum TrimType
    {
        /// <summary>
        /// 清空左边的0
        /// </summary>
        Left,
        /// <summary>
        /// 清空右边的0
        /// </summary>
        Right,
        /// <summary>
        /// 去掉中间连续的0,只保留1个
        /// </summary>
        NumInMiddle,
        /// <summary>
        /// 在头部补齐到5位
        /// </summary>
        HeadTrim,
        /// <summary>
        /// 在尾部补齐到5位
        /// </summary>
        TailTrim,
        /// <summary>
        /// 3位时头尾各补1位
        /// </summary>
        HeadTailTrim
    }
}
