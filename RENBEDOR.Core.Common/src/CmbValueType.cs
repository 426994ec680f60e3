namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 下拉菜单绑定值枚举
    /// </summary>
    public enum CmbValueType
    {
        /// <summary>
        /// 显示值
        /// </summary>
        DisplayValue,
        /// <summary>
        /// 真实值
        /// </summary>
        FactValue
    }
}
