/*
 * Provides the helpers shared by the WELREDEX services. It resolves a project id and the current
 * user from request parameters, loads a sysuser row into a WelredexUserEntity, runs filtered
 * "select *" queries and doubles single quotes in values that are spliced into SQL. The current
 * user comes from an explicit loginUserId or, when that is empty, from the id carried in a web
 * token that WelredexWebTokenService decodes. The methods store their SQL and tables in the
 * inherited sql and dt fields, which later steps of the same service also use.
 */
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.WeiXin;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexBaseService : BaseServiceEx
    {
        /// <summary>
        /// Prefers the proId parameter. When proId is empty, the keyId parameter is returned
        /// instead, so a request that carries only keyId 12 yields "12".
        /// </summary>
        public string GetProId(HttpContext context,JObject jsonObj)
        {
            string proId = GetParamVal(context,jsonObj, "proId");
            if (!string.IsNullOrEmpty(proId))
            {
                return proId;
            }
            return GetParamVal(context, jsonObj, "keyId");
        }

        /// <summary>
        /// Returns a non-empty proId unchanged. Otherwise it reads the proId column of the row in
        /// tableName whose KeyId equals keyId.
        /// </summary>
        public string GetProId(string tableName,string proId,string keyId)
        {
            if (!string.IsNullOrEmpty(proId))
            {
                return proId;
            }
            sql = "select proId from " + tableName + " where KeyId = '"+ EscapeSql(keyId) + "'";
            proId = DbEntry.ExecuteScalar(sql, "WelredexDB");
            return proId;
        }

        public string GetUserId(HttpContext context, JObject jsonObj)
        {
            string userId = GetParamVal(context,jsonObj, "loginUserId"); //获取登录人userId
            // The token lookup runs only when loginUserId is empty. An empty or unreadable token
            // makes GetUserIdByWebToken return "".
            if (string.IsNullOrEmpty(userId)) { //attention 这个特指企业微信的情况下获取 userId
                string webToken = GetParamVal(context,jsonObj, "webToken"); //获取web token
                userId = WelredexWebTokenService.GetInstance().GetUserIdByWebToken(webToken); //获取登录userId
            }
            return userId;
        }

        public WelredexUserEntity GetUserEntityById(string userId)
        {
            sql = "select * from sysuser where keyId in ('" + EscapeSql(userId) + "')";
            dt = DbEntry.GetDataTable(sql, WelredexStatic.dbName);
            // When no row matches, the result is null, so callers of GetUserEntity must handle
            // null.
            if (dt == null || dt.Rows.Count == 0) { return null; }

            WelredexUserEntity user = new WelredexUserEntity()
            {
                UserId = UtilForParse.ToInt(userId),
                TrueName = GetColumnVal(dt.Rows[0], "TrueName"),
                RoleId = GetColumnValInt(dt.Rows[0], "RoleId"),
                RoleName = GetColumnVal(dt.Rows[0], "RoleName"),
                DepartmentId = GetColumnValInt(dt.Rows[0], "DepartmentId"),
                DepartmentName = "",
            };

            string isAdmin = GetColumnVal(dt.Rows[0], "IsAdmin"); //是否超级管理
            // Only the exact string "1" marks an administrator. Values such as "0", "" or "true"
            // all give false.
            user.IsAdmin = isAdmin.Equals("1");
            return user;
        }

        public WelredexUserEntity GetUserEntity(HttpContext context, JObject jsonObj)
        {
            string userId = GetUserId(context,jsonObj); //获取登录userId
            return GetUserEntityById(userId);
        }

        /// <summary>
        /// With the default arguments it builds "select * from T where W order by orderNum asc".
        /// For example, proArea with " 1=1" becomes "select * from proArea where  1=1 order by
        /// orderNum asc". Any exception makes it return null instead of propagating the error.
        /// </summary>
        public virtual DataTable GetDataTable(string tableName, string whereStr,string orderByStr = "orderNum",string sortType = "asc")
        {
            try
            {
                sql = "select * from " + tableName + " where " + whereStr + " order by " + orderByStr + " " + sortType + "";
                return DbEntry.GetDataTable(sql, "WelredexDB");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal: "O'Neil"
            // becomes "O''Neil". A null value passes through as null.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
