using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 应用服务
    /// </summary>
    public class AppServicesMsc
    {
        /// <summary>
        /// 唯一ID
        /// </summary>
        public string KeyID { get; set; }

        /// <summary>
        /// 服务名称
        /// </summary>
        public string ParamKey { get; set; }

        /// <summary>
        /// 服务简名
        /// </summary>
        public string ParamValue { get; set; }

        /// <summary>
        /// 状态（非表字段）
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// 目录
        /// </summary>
        public string DirPath { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }
    }
}
