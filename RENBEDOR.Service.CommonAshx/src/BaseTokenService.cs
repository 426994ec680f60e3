/*
 * Builds and reads user tokens. GetUserToken joins ten entity fields with @@, the last being a
 * creation time, and encrypts the text with UtilForSZ.EncryptTo64; the DataRow overload first maps
 * a row into an entity and then calls the entity overload. Every reader goes through GetListBy,
 * which decrypts and splits the token back into fields, and then picks fields by position, so the
 * order written in GetUserToken must match the indexes used in GetUserEntityByToken, IsTimeOut and
 * IsValid. Failures reach callers as an empty string, null or a boolean rather than as exceptions.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace RENBEDOR.Service.CommonAshx
{
    /// <summary>
    /// 考核用户Token加密与解密
    /// </summary>
    public class BaseTokenService
    {
        private static BaseTokenService instance;
        public static BaseTokenService GetInstance()
        {
            if (instance == null)
            {
                return new BaseTokenService();
            }
            return instance;
        }
        /// <summary>
        /// The constructor is private, so code outside the class obtains an instance only through
        /// GetInstance.
        /// </summary>
        private BaseTokenService()
        {
        }
        #region 获取考核用户Token
        /// <summary>
        /// 获取考核用户Token
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public string GetUserToken(BaseUserEntity entity)
        {
            try
            {
                if (entity == null)
                {
                    return "";
                }
                // Empty text fields are replaced with 无 because GetListBy splits with
                // RemoveEmptyEntries, which would drop an empty field and shift every later
                // position by one; these assignments also change the entity the caller passed in.
                entity.UserName = string.IsNullOrEmpty(entity.UserName) ? "无" : entity.UserName;
                entity.TrueName = string.IsNullOrEmpty(entity.TrueName) ? "无" : entity.TrueName;
                entity.Mobile = string.IsNullOrEmpty(entity.Mobile) ? "无" : entity.Mobile;
                entity.RoleName = string.IsNullOrEmpty(entity.RoleName) ? "无" : entity.RoleName;
                entity.DepartmentName = string.IsNullOrEmpty(entity.DepartmentName) ? "无" : entity.DepartmentName;
                string isAdmin = entity.IsAdmin ? "Y" : "N";
                // The timestamp keeps milliseconds and is always the tenth field, which IsTimeOut
                // reads at index 9 to measure the token's age.
                string timeStr = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                // For UserId 5, RoleId 2, DepartmentId 3 and an administrator, the text starts
                // 5@@2@@3@@Y@@ followed by the five names and the time.
                string cont = string.Format("{0}@@{1}@@{2}@@{3}@@{4}@@{5}@@{6}@@{7}@@{8}@@{9}",
                    entity.UserId, entity.RoleId, entity.DepartmentId, isAdmin, entity.UserName,
                    entity.TrueName, entity.Mobile, entity.RoleName, entity.DepartmentName, timeStr);
                string token = UtilForSZ.EncryptTo64(cont, "");
                return token;
            }
            catch (Exception)
            {
                // Any failure while building or encrypting yields an empty string rather than an
                // exception.
                return "";
            }
        }
        /// <summary>
        /// 获取考核用户Token
        /// </summary>
        /// <param name="userRow"></param>
        /// <returns></returns>
        public string GetUserToken(DataRow userRow)
        {
            try
            {
                if (userRow == null)
                {
                    return "";
                }
                // The row is turned into a table only so that its Columns can be checked for which
                // fields exist.
                DataTable dt = UtilForDataRow.ToDataTable(userRow);
                BaseUserEntity entity = new BaseUserEntity();
                // UserId is preferred, KeyId is the fallback, and a row with neither gets 0.
                if (dt.Columns.Contains("UserId"))
                {
                    entity.UserId = UtilForDataTable.GetColumnValInt(userRow, "UserId");
                }
                else if (dt.Columns.Contains("KeyId"))
                {
                    entity.UserId = UtilForDataTable.GetColumnValInt(userRow, "KeyId");
                }
                else
                {
                    entity.UserId = 0;
                }
                entity.RoleId = dt.Columns.Contains("RoleId") ? UtilForDataTable.GetColumnValInt(userRow, "RoleId") : 0;
                entity.DepartmentId = dt.Columns.Contains("DepartmentId") ? UtilForDataTable.GetColumnValInt(userRow, "DepartmentId") : 0;
                entity.UserName = dt.Columns.Contains("UserName") ? UtilForDataTable.GetColumnVal(userRow, "UserName") : "";
                entity.TrueName = dt.Columns.Contains("TrueName") ? UtilForDataTable.GetColumnVal(userRow, "TrueName") : "";
                entity.Mobile = dt.Columns.Contains("Mobile") ? UtilForDataTable.GetColumnVal(userRow, "Mobile") : "";
                entity.RoleName = dt.Columns.Contains("RoleName") ? UtilForDataTable.GetColumnVal(userRow, "RoleName") : "";
                entity.DepartmentName = dt.Columns.Contains("DepartmentName") ? UtilForDataTable.GetColumnVal(userRow, "DepartmentName") : "";
                entity.IsAdmin = false;
                if (dt.Columns.Contains("IsAdmin"))
                {
                    string isAdmin = UtilForDataTable.GetColumnVal(userRow, "IsAdmin");
                    // As in GetUserEntityById, only the exact strings Y or 1 count as
                    // administrator.
                    entity.IsAdmin = isAdmin.Equals("Y") || isAdmin.Equals("1") ? true : false;
                }
                // Empty names left by missing columns get the 无 placeholder inside the entity
                // overload.
                return GetUserToken(entity);
            }
            catch (Exception)
            {
                return "";
            }
        }
        #endregion

        #region 根据Token获取考核用户Id
        /// <summary>
        /// 根据Token获取考核用户Id
        /// </summary>
        /// <param name="userToken"></param>
        /// <returns></returns>
        public string GetUserIdByToken(string userToken)
        {
            BaseUserEntity entity = GetUserEntityByToken(userToken);
            if (entity != null)
            {
                // GetUserEntityByToken returns null for any unreadable token, which this method
                // turns into an empty string.
                return entity.UserId.ToString();
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region 根据Token获取考核用户
        /// <summary>
        /// 根据Token获取考核用户
        /// </summary>
        /// <param name="userToken"></param>
        /// <returns></returns>
        public BaseUserEntity GetUserEntityByToken(string userToken)
        {
            try
            {
                List<string> cList = GetListBy(userToken);
                // GetListBy returns an empty list for an empty token or decrypted text without @@,
                // giving null here.
                if (cList == null || cList.Count == 0)
                {
                    return null;
                }
                BaseUserEntity entity = new BaseUserEntity();
                // Fields are read by fixed position 0 to 8; a token with fewer than nine fields
                // throws on indexing, and the catch turns that into null.
                entity.UserId = UtilForParse.ToInt(cList[0],0);
                entity.RoleId = UtilForParse.ToInt(cList[1],0);
                entity.DepartmentId = UtilForParse.ToInt(cList[2],0);
                string isAdmin = cList[3];
                entity.IsAdmin = isAdmin.Equals("Y")||isAdmin.Equals("1")?true:false;
                entity.UserName = cList[4];
                entity.TrueName = cList[5];
                entity.Mobile = cList[6];
                entity.RoleName = cList[7];
                entity.DepartmentName = cList[8];
                return entity;
            }
            catch(Exception)
            {
                return null;
            }
        }
        #endregion

        #region 判断TOKEN是否已过期
        /// <summary>
        /// 判断TOKEN是否已过期
        /// </summary>
        /// <param name="userToken"></param>
        /// <returns></returns>
        public bool IsTimeOut(string userToken,int minutes=10)
        {
            try
            {
                List<string> cList = GetListBy(userToken);
                if (cList == null || cList.Count == 0)
                {
                    return true;
                }
                // The creation time is taken from index 9, so a token with fewer than ten fields
                // throws here and is treated as expired.
                string strDateTime = cList[9];
                DateTime dt = UtilForDateTime.ToDateTime(strDateTime);
                DateTime dt2 = dt.AddMinutes(minutes);
                // With the default of 10 minutes, a token created at 08:00:00.000 is accepted only
                // while the current local time is before 08:10:00.000.
                if (DateTime.Now < dt2)
                {                 
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure in decrypting or parsing counts as expired, so an unreadable token
                // never passes this check.
                return true;
            }
        }
        #endregion

        #region 判断HJ_USER_TOKEN是否有效
        /// <summary>
        /// 判断HJ_USER_TOKEN是否有效
        /// </summary>
        /// <param name="userToken"></param>
        /// <returns></returns>
        public bool IsValid(string userToken)
        {
            try
            {
                List<string> cList = GetListBy(userToken);
                if (cList == null || cList.Count == 0) {
                    return false;
                }
                // At least six fields are required, and the last field, not index 9, must parse as
                // a date; the token's age is not checked here.
                if (cList.Count < 6)
                {
                    return false;
                }
                string dateTime = cList[cList.Count-1];
                DateTime dt = DateTime.Now;
                if(!DateTime.TryParse(dateTime,out dt))
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region 通过Token获取列表数据
        private List<string> GetListBy(string userToken)
        {
            if (string.IsNullOrEmpty(userToken))
            {
                return new List<string>();
            }
            // GetListBy does not catch exceptions itself; a failure while decrypting reaches the
            // public callers, which each catch it.
            string cont = UtilForSZ.DecryptTo64(userToken, "");
            // Decrypted text without the @@ separator cannot be a token made by GetUserToken, so
            // it is treated like an empty token.
            if (cont.IndexOf("@@") < 0)
            {
                return new List<string>();
            }
            // RemoveEmptyEntries discards empty pieces, which is why GetUserToken never writes an
            // empty field.
            string[] cs = cont.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries);
            if (cs == null || cs.Length == 0)
            {
                return new List<string>();
            }
            return cs.ToList();
        }
        #endregion
    }
}
