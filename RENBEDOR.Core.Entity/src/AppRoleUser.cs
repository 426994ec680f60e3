using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 角色用户关系表
    /// </summary>
    public class AppRoleUser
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
        /// 用户KeyID
        /// </summary>
        public string UserKeyID { get; set; }
    }
}
