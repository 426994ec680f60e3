using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 应用用户
    /// </summary>
    public class AppUser
    {
        /// <summary>
        /// KeyID
        /// </summary>
        [DbKey]
        public string KeyID { get; set; }

        /// <summary>
        /// 登录账号
        /// </summary>
        public string LoginName { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string LoginPassword { get; set; }

        /// <summary>
        /// 显示名
        /// </summary>
        public string DisplayName { get; set; }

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

        /// <summary>
        /// Nullable int beside a plain bool, which defaults to false.
        /// </summary>
        public int? TestInt { get; set; }

        public bool TestBool { get; set; }

    }
}
