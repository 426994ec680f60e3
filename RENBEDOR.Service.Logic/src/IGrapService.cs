using RENBEDOR.Core.Entity;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 抓取的相关服务
    /// </summary>
    public interface IGrapService
    {
        /// <summary>
        /// 根据参数，获取网页的html元素
        /// </summary>
        /// <param name="cpType">彩票类型</param>
        /// <param name="urlPathType">目标信息类型(开奖或下一期)</param>
        /// <param name="startNumId">当前期号</param>
        /// <returns></returns>
        string GetHtmlString(CpType cpType, GrapUrlType urlPathType, decimal? startNumId = null);

        /// <summary>
        /// 把html文件，转换成NumberInfo的List
        /// </summary>
        /// <returns></returns>
        List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank);
    }
}
