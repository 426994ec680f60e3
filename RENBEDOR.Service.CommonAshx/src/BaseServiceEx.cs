/*
 * Extends BaseService with user lookup for services that check login. GetUserEntity reads the
 * loginUserId parameter through GetUserId and passes it to GetUserEntityById, which queries the
 * sysuser table by keyId and copies the first returned row into a BaseUserEntity. GetWeiXinOpenId,
 * GetWeiXinMobile and CheckLogin are empty virtual methods that do nothing unless a derived
 * service overrides them. A blank or rejected id, or a query that finds nothing, gives back a new,
 * unfilled BaseUserEntity, never null.
 */
using RENBEDOR.Service.CommonUtil;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Web;
using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.CommonAshx
{
    /// <summary>
    /// 由各个具体服务实现此接口类
    /// 适用于通过CheckLogin检查登录的
    /// </summary>
    public class BaseServiceEx : BaseService
    {
        #region 获取微信匿名ID
        /// <summary>
        /// 获取微信匿名ID
        /// GetWeiXinOpenId
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public virtual void GetWeiXinOpenId(HttpContext context, JObject jsonObj)
        {

        }
        /// <summary>
        /// 获取微信绑定手机号码
        /// GetWeiXinMobile
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public virtual void GetWeiXinMobile(HttpContext context, JObject jsonObj)
        {

        }
        #endregion

        #region 检查用户登录
        /// <summary>
        /// 检查用户登录
        /// CheckLogin
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public virtual void CheckLogin(HttpContext context, JObject jsonObj)
        {

        }
        
        /// <summary>
        /// 获取用户额Id
        /// GetUserId
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        /// <returns></returns>
        public virtual string GetUserId(HttpContext context, JObject jsonObj)
        {
            // The id is read from the request through the inherited GetParamVal under the key
            // loginUserId, so derived services can override this method to take the id from
            // elsewhere.
            string userId = GetParamVal(context, jsonObj, "loginUserId");
            return userId;
        }
        #endregion

        #region 通过用户Id获取用户基本数据
        /// <summary>
        /// 通过用户Id获取登录用户信息
        /// GetUserEntityById
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="tableName">表名</param>
        /// <param name="keyColName"></param>
        /// <returns></returns>
        public virtual BaseUserEntity GetUserEntityById(string userId,string tableName = "sysuser",string keyColName="keyId")
        {         
            // Only digits, commas, hyphens and spaces are accepted, so an id such as 12 or a list
            // such as 12,13 passes, while 12a or an empty string returns an empty entity without
            // querying.
            if (string.IsNullOrEmpty(userId) || userId.Any(ch => (ch < '0' || ch > '9') && ch != ',' && ch != '-' && ch != ' '))
            {
                return new BaseUserEntity();
            }
            // The id text is placed inside an IN list, so several ids can match several rows, but
            // only the first row is read below.
            string sql = "select * from " + tableName + " where "+ keyColName + " in ("+userId+")";
            // The result is stored in the inherited dt member rather than a local, so it stays
            // visible to other code on this service instance after the call.
            dt = SearchBySql(sql);
            if (dt == null || dt.Rows.Count == 0)
            {
                return new BaseUserEntity();
            }

            BaseUserEntity user = new BaseUserEntity();
            // UserId is parsed from the input text, not from the returned row, with 0 as the
            // fallback value passed to UtilForParse.ToInt.
            user.UserId = UtilForParse.ToInt(userId,0);
            user.RoleId = 0;
            // Each column is optional: a missing column leaves 0 for numbers or an empty string
            // for text, so tables without every field still map.
            if (dt.Columns.Contains("RoleId"))
            {
                user.RoleId = GetColumnValInt(dt.Rows[0], "RoleId");
            }
            user.DepartmentId = 0;
            if (dt.Columns.Contains("DepartmentId"))
            {
                user.DepartmentId = GetColumnValInt(dt.Rows[0], "DepartmentId");
            }
            user.UserName = "";
            if (dt.Columns.Contains("UserName"))
            {
                user.UserName = GetColumnVal(dt.Rows[0],"UserName");
            }
            user.TrueName = "";
            if (dt.Columns.Contains("TrueName"))
            {
                user.TrueName = GetColumnVal(dt.Rows[0],"TrueName");
            }
            user.Mobile = "";
            if (dt.Columns.Contains("Mobile"))
            {
                user.Mobile = GetColumnVal(dt.Rows[0],"Mobile");
            }
            user.RoleName = "";
            if (dt.Columns.Contains("RoleName"))
            {
                user.RoleName = GetColumnVal(dt.Rows[0], "RoleName");
            }
            user.DepartmentName = "";
            if (dt.Columns.Contains("DepartmentName"))
            {
                user.DepartmentName = GetColumnVal(dt.Rows[0], "DepartmentName");
            }
            user.IsDelete = "";
            if (dt.Columns.Contains("IsDelete"))
            {
                user.IsDelete = GetColumnVal(dt.Rows[0], "IsDelete");
            }
          
            user.IsAdmin = false;
            if (dt.Columns.Contains("IsAdmin"))
            {
                string isAdmin = GetColumnVal(dt.Rows[0],"IsAdmin");
                // Only the exact strings Y or 1 mark an administrator; y, N, 0 or any other value
                // leaves IsAdmin false.
                if (isAdmin.Equals("Y") || isAdmin.Equals("1"))
                {
                    user.IsAdmin = true;
                }
            }
            return user;
        }
        /// <summary>
        /// 通过UserId获取登录用户信息
        /// GetUserEntity
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        /// <returns></returns>
        public virtual BaseUserEntity GetUserEntity(HttpContext context, JObject jsonObj)
        {
            // The table and key column are passed explicitly, so an override of GetUserEntityById
            // receives sysuser and keyId here.
            string userId = GetUserId(context, jsonObj);
            return GetUserEntityById(userId, "sysuser", "keyId");
        }
        #endregion
    }
}
