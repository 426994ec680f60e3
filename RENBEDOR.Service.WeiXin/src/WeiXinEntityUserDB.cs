/*
 * Extends WeiXinUserEntity with fields a database user record adds: a key, user id and names, role
 * and department ids and names, a group id and five spare Param slots. Every field is a plain
 * string property with no behaviour.
 */
namespace RENBEDOR.Service.WeiXin
{
    public class WeiXinEntityUserDB : WeiXinUserEntity
    {
        public string KeyId
        {
            get;
            set;
        }
        public string UserId
        {
            get;
            set;
        }
        public string UserName
        {
            get;
            set;
        }
        public string TrueName
        {
            get;
            set;
        }
        public string FackName
        {
            get;
            set;
        }
        public string RoleId
        {
            get;
            set;
        }
        public string RoleName
        {
            get;
            set;
        }
        public string DepartmentId
        {
            get;
            set;
        }
        public string DepartmentName
        {
            get;
            set;
        }
        public string GroupIdDB
        {
            get;
            set;
        }
        /// <summary>
        /// Param_1 to Param_5 are untyped extra slots; nothing in the shown code gives them a fixed
        /// meaning.
        /// </summary>
        public string Param_1
        {
            get;
            set;
        }
        public string Param_2
        {
            get;
            set;
        }
        public string Param_3
        {
            get;
            set;
        }
        public string Param_4
        {
            get;
            set;
        }
        public string Param_5
        {
            get;
            set;
        }

    }
}
