using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 应用参数
    /// </summary>
    public class AppParams
    {
        /// <summary>
        /// 唯一ID
        /// </summary>
        public string KeyID { get; set; }

        /// <summary>
        /// 键
        /// </summary>
        public string ParamKey { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public string ParamValue{ get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }

        /// <summary>
        /// 参数类型
        /// </summary>
        public string ParamType { get; set; }
    }
}
