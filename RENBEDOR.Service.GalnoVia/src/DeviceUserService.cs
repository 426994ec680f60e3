/*
 * Manages sysuser accounts for request handlers: list with filters, create or edit, reset the
 * password, enable or disable, and delete. GetUserDT is the shared query, used here and by the
 * login check; it joins the department name and leaves out the password. Callers pass a where
 * clause with @pN placeholders and the values in matching order. Writes go through UpdateSql or
 * the delete helper and return the affected-row count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 设备系统用户(sysuser)
    /// </summary>
    public class DeviceUserService : DeviceBaseService
    {
        private static DeviceUserService instance;
        public static DeviceUserService GetInstance()
        {
            if (instance == null)
            {
                instance = new DeviceUserService();
            }
            return instance;
        }

        private string tableName = "sysuser";

        /// <summary>
        /// 用户列表（含停用的），可按keyId、部门、姓名/手机号筛选
        /// </summary>
        public void GetUserList(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string departmentId = GetParamVal(context, jsonObj, "departmentId");
            string searchText = GetParamVal(context, jsonObj, "searchText");

            // Each filter takes the next @p index from values.Count before adding its value, so
            // the indices stay in step with the array. For example, with only departmentId and
            // searchText set, they become @p0 and @p1.
            string whereStr = "1=1";
            List<object> values = new List<object>();
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and us.keyId = @p" + values.Count;
                values.Add(keyId);
            }
            if (!string.IsNullOrEmpty(departmentId))
            {
                whereStr += " and us.departmentId = @p" + values.Count;
                values.Add(departmentId);
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                // Both LIKE tests share one parameter, "%" + searchText + "%", so the text matches
                // anywhere in the name or the mobile.
                whereStr += " and ( us.trueName like @p" + values.Count + " or us.mobile like @p" + values.Count + " )";
                values.Add("%" + searchText + "%");
            }
            // No isDelete filter is added, so disabled users are listed too.
            dt = GetUserDT(whereStr, values.ToArray());
            ToJsonResultDt(context, dt);
        }

        /// <summary>
        /// 新增(keyId为空，默认密码123456)或修改用户
        /// </summary>
        public void UpdateUser(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string mobile = GetParamVal(context, jsonObj, "mobile");
            string userName = GetParamVal(context, jsonObj, "userName");
            if (string.IsNullOrEmpty(userName))
            {
                // With no userName, the mobile number becomes the login name, which CheckLogin
                // also matches.
                userName = mobile; //手机当账户
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("userName", userName);
            dic.Add("trueName", GetParamVal(context, jsonObj, "trueName"));
            dic.Add("mobile", mobile);
            dic.Add("departmentId", GetParamVal(context, jsonObj, "departmentId"));
            dic.Add("isAdmin", GetParamVal(context, jsonObj, "isAdmin"));
            // Only a new user (no keyId) gets the default password 123456, isDelete "0" and a
            // createTime. Edits leave these columns untouched.
            if (string.IsNullOrEmpty(keyId))
            {
                dic.Add("userPassword", UtilForSZ.EncryptTo64("123456"));
                dic.Add("isDelete", "0");
                dic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            sql = UpdateSql(dic, tableName, keyId);
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 重置密码：targetUserId为空时改当前用户，password为空时为123456
        /// </summary>
        public void UpdateUserPassword(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "targetUserId");
            string currentUserId = GetUserId(context, jsonObj);
            if (string.IsNullOrEmpty(keyId))
            {
                keyId = currentUserId;
            }
            else if (!keyId.Equals(currentUserId) && !GetUserEntity(context, jsonObj).IsAdmin)
            {
                ToJsonResultFail(context);
                return;
            }
            // Reached when neither a target user id nor a current user id is available.
            if (string.IsNullOrEmpty(keyId))
            {
                ToJsonResultFail(context);
                return;
            }
            string password = GetParamVal(context, jsonObj, "password");
            if (string.IsNullOrEmpty(password))
            {
                // An empty password resets to the default 123456, which is then encoded like any
                // other password.
                password = "123456";
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("userPassword", UtilForSZ.EncryptTo64(password));
            sql = UpdateSql(dic, tableName, keyId);
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 启用/停用用户：state 为 isDelete 的值（0启用，1停用）
        /// </summary>
        public void UpdateUserState(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "targetUserId");
            string state = GetParamVal(context, jsonObj, "state");
            if (string.IsNullOrEmpty(keyId) || string.IsNullOrEmpty(state))
            {
                ToJsonResultFail(context);
                return;
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // state is written unchanged into isDelete: "0" enables the user and "1" disables
            // them, since the login check only accepts '0'.
            dic.Add("isDelete", state);
            sql = UpdateSql(dic, tableName, keyId);
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        public void DeleteUser(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "targetUserId");
            if (string.IsNullOrEmpty(keyId))
            {
                ToJsonResultFail(context);
                return;
            }
            // Removes the row by its keyId column, unlike UpdateUserState, which keeps the row.
            sql = DbEntry.GetDeleteSQLByKey(tableName, "keyId", keyId);
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 用户及部门名称（不含密码）
        /// </summary>
        public DataTable GetUserDT(string whereStr, params object[] values)
        {
            // whereStr is inserted as text and must refer to values only through @p0, @p1, …. The
            // select list leaves out userPassword, so the result can go straight into a response.
            sql = "select us.keyId,us.userName,us.trueName,us.mobile,us.departmentId,d.departmentName,us.isAdmin,us.isDelete,us.createTime from sysuser us\r\n"
                + "left join sysDepartment d on us.departmentId = d.keyId\r\n"
                + "where " + whereStr + " order by us.keyId";
            return SearchBySql(sql, values);
        }
    }
}
