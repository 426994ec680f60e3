namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 要抓取的页面处理需求,因为同一个页面返回数据的格式可能不同
    /// 遇到使用需求不同的话,由这个类生成
    /// </summary>
    public enum GrapUrlType
    {
        /// <summary>
        /// 用于获取基本信息时,最小单位为秒
        /// </summary>
        ForBasic,
        /// <summary>
        /// 用于获取历史时,最小单位为分钟
        /// </summary>
        ForHistory,
        /// <summary>
        /// 良久2
        /// </summary>
        良久2,
        /// <summary>
        /// 当天
        /// </summary>
        当天
    }
}
