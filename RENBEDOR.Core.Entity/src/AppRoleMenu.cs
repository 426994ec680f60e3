using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 角色菜单关系表
    /// </summary>
    public class AppRoleMenu
    {
        /// <summary>
        /// KeyID
        /// </summary>
        [DbKey]
        public string KeyID { get; set; }

        /// <summary>
        /// 角色KeyID
        /// </summary>
        public string RoleKeyID { get; set; }

        /// <summary>
        /// 菜单KeyID
        /// </summary>
        public string MenuKeyID { get; set; }
    }
}
