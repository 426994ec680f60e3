using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 应用角色
    /// </summary>
    public class AppRole
    {
        /// <summary>
        /// KeyID
        /// </summary>
        [DbKey]
        public string KeyID { get; set; }

        /// <summary>
        /// 角色代码
        /// </summary>
        public string RoleCode { get; set; }

        /// <summary>
        /// 角色名称
        /// </summary>
        public string RoleName { get; set; }

        /// <summary>
        /// 默认页面
        /// </summary>
        public string DefaultPage { get; set; }

        /// <summary>
        /// 是否管理员
        /// </summary>
        public string IsAdministrator { get; set; }

        /// <summary>
        /// 备注1
        /// </summary>
        public string Remark1 { get; set; }

        /// <summary>
        /// 备注2
        /// </summary>
        public string Remark2 { get; set; }
    }
}
