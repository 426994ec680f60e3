/*
 * Holds the basic profile of a signed-in user as plain settable properties with no logic; IsDelete
 * is kept as a string while IsAdmin is a bool.
 */
namespace RENBEDOR.Service.CommonAshx
{
    /// <summary>
    /// 登录用户基本信息（Token与各系统用户实体的基类）
    /// </summary>
    public class BaseUserEntity
    {
        public int UserId { get; set; }
        public int RoleId { get; set; }
        public int DepartmentId { get; set; }
        public string UserName { get; set; }
        public string TrueName { get; set; }
        public string Mobile { get; set; }
        public string RoleName { get; set; }
        public string DepartmentName { get; set; }
        public string IsDelete { get; set; }
        public bool IsAdmin { get; set; }
    }
}
