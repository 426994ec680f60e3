using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 采集网址配置
    /// </summary>
    [DbTable("TOOL_GrapUrl")]
    public class GrapUrlConfig
    {
        /// <summary>
        /// 唯一编号
        /// </summary>
        [DbKey]
        public string KeyID { get; set; }

        /// <summary>
        /// 域名名称
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// 域名URL
        /// </summary>
        public string DomainUrl { get; set; }

        /// <summary>
        /// 详细查看URL
        /// </summary>
        public string DetailUrl { get; set; }

        /// <summary>
        /// 搜索关键字
        /// </summary>
        public string SearchText { get; set; }

        /// <summary>
        /// 默认采集页面
        /// </summary>
        public string DefaultGrapPage { get; set; }
    }
}
