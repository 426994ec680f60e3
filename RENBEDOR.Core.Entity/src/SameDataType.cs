namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 相同号码,重号类型,判断出现位置
    /// </summary>
    public enum SameDataType
    {
        /// <summary>
        /// 无本
        /// </summary>
        Same_0,
        /// <summary>
        /// 两星对子
        /// </summary>
        Same_2,
        /// <summary>
        /// 三星对子
        /// </summary>
        Same_3,
        /// <summary>
        /// 四星对子
        /// </summary>
        Same_4,
        /// <summary>
        /// 五星对子
        /// </summary>
        Same_5,
        /// <summary>
        /// 全部
        /// </summary>
        Same_mix,
        /// <summary>
        /// 对子
        /// </summary>
        对子,
        /// <summary>
        /// 豹子
        /// </summary>
        豹子,
        /// <summary>
        /// 组六
        /// </summary>
        组六,
        /// <summary>
        /// 半顺
        /// </summary>
        半顺,
        /// <summary>
        /// 全顺
        /// </summary>
        全顺
    }
}
