/*
 * Manages the system accounts in sysuser. It saves users with a role name derived from roleId,
 * resets passwords behind an admin check, lists users with several filters, looks up display names
 * by id and rebuilds a user from a web token. Saving always writes departmentId '1', and the list
 * returns only department '1', apart from the leader clause, which applies the same condition. The
 * mobile number also serves as the login name. The token reader expects the "@@"-joined layout
 * that WelredexWebTokenService.GetWebToken produces and reads fields by their position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.WeiXin;
using Newtonsoft.Json.Linq;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexUserService : WelredexBaseService
    {
        private static WelredexUserService instance;

        /// <summary>
        /// Returns the static field if it is set and otherwise a freshly constructed service. The
        /// private constructor leaves this method as the only way in.
        /// </summary>
        public static WelredexUserService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexUserService();
            }
            return instance;
        }

        string tableName = "sysuser";

        private WelredexUserService()
        {

        }

        public void UpdateUser(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string trueName = GetParamVal(context, jsonObj, "trueName");
            string mobile = GetParamVal(context, jsonObj, "mobile"); //手机当账户
            string roleId = GetParamVal(context, jsonObj, "roleId");
            //新增默认密码 --加密123456
            string password = UtilForSZ.EncryptTo64("123456");
            string orderNum = GetParamVal(context, jsonObj, "orderNum"); //排序值
            string roleName = "";
            // Only roleId 1, 2 and 3 map to a role name. Any other value, including "", stores an
            // empty roleName.
            if (roleId.Equals("1"))
            {
                roleName = "领导";
            } else if (roleId.Equals("2"))
            {
                roleName = "商务对接";
            } else if (roleId.Equals("3"))
            {
                roleName = "技术支持";
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The mobile number is stored as both userName and mobile, so changing it also changes
            // the login name.
            dic.Add("userName", mobile);
            dic.Add("mobile", mobile);
            dic.Add("trueName", trueName);
            dic.Add("departmentId", "1");
            dic.Add("isDelete", "0");
            dic.Add("roleId", roleId);
            dic.Add("roleName", roleName);
            if (string.IsNullOrEmpty(keyId))
            {
                // A new user without an explicit order is placed after the largest active
                // orderNum. When the maximum is 7, the new user gets "8".
                if (string.IsNullOrEmpty(orderNum))
                {
                    sql = "select max(orderNum) from sysuser where isDelete = '0'";
                    orderNum = (DbHelper.ExecuteScalarInt(sql, "WelredexDB") + 1).ToString();
                }
                dic.Add("userPassword", password);
            }
            dic.Add("orderNum", orderNum);
            sql = UpdateSql(dic, tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }

        /// <summary>
        /// 重置用户密码
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateUserPassword(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "targetUserId"); //现定为：重置的目标人员id
            string currentUserId = GetUserId(context, jsonObj);
            // An empty target means users are resetting their own password. Another user's id is
            // accepted only when the caller is an administrator. Otherwise ToJsonResultFail
            // answers and nothing is written.
            if (string.IsNullOrEmpty(keyId)) {
                keyId = currentUserId; //更新为当前用户
            } else if (!keyId.Equals(currentUserId) && !GetUserEntity(context, jsonObj).IsAdmin) {
                ToJsonResultFail(context);
                return;
            }
            string password = GetParamVal(context, jsonObj, "password"); //新的密码
            // An empty new password falls back to the same fixed default that new accounts
            // receive, and it is encoded before it is stored.
            if (string.IsNullOrEmpty(password)) {
                password = "123456";
            }
            password = UtilForSZ.EncryptTo64(password);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("keyId", keyId);
            dic.Add("userPassword", password);
            sql = UpdateSql(dic, tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }

        /// <summary>
        /// 得到用户列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetUserList(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string searchText = GetParamVal(context, jsonObj, "searchText");

            WelredexUserEntity loginUser = GetUserEntity(context, jsonObj);

            // The alias us is required because GetUserDT selects from "sysuser us". Every result
            // is limited to department '1' and to undeleted rows.
            string whereStr = " 1=1 and us.departmentId = '1' and us.isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and us.keyId = '" + EscapeSql(keyId) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                whereStr += " and (us.trueName like '%" + EscapeSql(searchText) + "%' or us.mobile like '%" + EscapeSql(searchText) + "%')";
            }

            //是否只获取商务对接、技术支持人员
            string searchOnlyProUser = GetParamVal(context, jsonObj, "searchOnlyProUser");
            // Any non-empty value for searchOnlyProUser restricts the results to roleId 2 and 3.
            if (!string.IsNullOrEmpty(searchOnlyProUser))
            {
                //roleId应该从1开始：只获取商务对接、技术支持人员
                whereStr += " and us.roleId in ('2','3')" ;
            }

            //获取项目id
            string proId = GetParamVal(context, jsonObj, "proId");
            // With a proId, ToWhereStr turns the project's proUserId value from prorecord into the
            // list for an "in" clause. If the project row is missing, this filter is skipped and
            // users are not limited to the project.
            if (!string.IsNullOrEmpty(proId))
            {
                string proUserId = "";
                sql = "select proUserId from prorecord where keyId = '" + EscapeSql(proId) + "'";
                dt = DbEntry.GetDataTable(sql, "WelredexDB");
                if (dt != null && dt.Rows.Count > 0)
                {
                    proUserId = GetColumnVal(dt.Rows[0], "proUserId");
                    proUserId = ToWhereStr(proUserId);
                    whereStr += " and keyId in (" + proUserId + ")";
                }
            }

            //是否包含领导，默认展示的时候
            string containLeader = GetParamVal(context, jsonObj, "containLeader");
            if (!string.IsNullOrEmpty(containLeader))
            {
                // containLeader wraps the whole filter in parentheses and ORs in every active
                // role-1 user of department 1. Leaders therefore appear regardless of the search,
                // role or project filters: a search for "Li" returns the matching users plus all
                // leaders.
                whereStr = "(" + whereStr + ") or ( us.roleId in ('1') and us.departmentId = '1' and us.isDelete = '0')";
            }

            dt = GetUserDT(whereStr);
            ToJsonResultDt(context, dt);
        }

        /// <summary>
        /// 逻辑删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveUser(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            sql = DeleteSql(tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }

        public DataTable GetUserDT(string whereStr)
        {
            // The result is sorted by role first and then by orderNum within each role.
            sql = "select * from sysuser us where " + whereStr + " order by roleId,orderNum";
            return DbEntry.GetDataTable(sql, "WelredexDB");
        }

        /// <summary>
        /// 获取名称列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public string GetUserNameBy(string userId)
        {
            // ToWhereStr turns userId into the contents of the "in" list. The matching trueName
            // values are joined with "、", and no match yields "".
            string whereStr = ToWhereStr(userId);
            sql = "select trueName from sysuser where keyId in (" + whereStr + ")";
            DataTable dt = DbEntry.GetDataTable(sql, "WelredexDB");
            if (dt == null || dt.Rows.Count == 0)
            {
                return "";
            }
            return UtilForDataTable.GetColumnValList(dt.Rows, "trueName", false).ToString("、");
        }

        public WelredexUserEntity GetUserByWebToken(string str)
        {
            try
            {
                // An empty token, like any decoding or parsing failure caught below, yields a
                // blank entity rather than null.
                if (string.IsNullOrEmpty(str)) {
                    return new WelredexUserEntity();
                }
                // The positions follow GetWebToken: 0 is keyId, 1 is roleId, 2 is isAdmin, 3 is
                // trueName, 4 is mobile (not read here), 5 is roleName and 6 is the timestamp. A
                // token with fewer than six parts throws on indexing and ends in the catch.
                string[] strArray = UtilForSZ.DecryptTo64(str).Split(new string[1]
                {
                    "@@"
                }, StringSplitOptions.RemoveEmptyEntries);
                WelredexUserEntity user = new WelredexUserEntity()
                {
                    UserId = UtilForParse.ToInt(strArray[0]),
                    RoleId = UtilForParse.ToInt(strArray[1]),
                };
                string isAdmin = strArray[2];
                user.IsAdmin = isAdmin.Equals("1");
                user.TrueName = strArray[3];
                user.RoleName = strArray[5];
                return user;
            }
            catch (Exception)
            {
                return new WelredexUserEntity();
            }
        }
    }
}
