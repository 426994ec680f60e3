/*
 * Issues and reads the web tokens that identify logged-in users. GetWebToken joins fields of a
 * sysuser row with "@@", appends a timestamp with milliseconds and encodes the text with
 * UtilForSZ.EncryptTo64. GetUserIdByWebToken decodes a token and returns its first field. Both
 * methods return "" when an exception occurs instead of propagating it.
 * WelredexBaseService.GetUserId relies on the reader when a request carries no loginUserId.
 */
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Data;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    /// <summary>
    /// 企业微信web token服务
    /// </summary>
    public class WelredexWebTokenService : BaseServiceEx
    {
        private static WelredexWebTokenService instance;

        /// <summary>
        /// Returns the static field when it is set and otherwise constructs a new service. Outside
        /// code has no other way to get one because the constructor is private.
        /// </summary>
        public static WelredexWebTokenService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexWebTokenService();
            }
            return instance;
        }

        private WelredexWebTokenService()
        {

        }

        /// <summary>
        /// 获取web token 
        /// </summary>
        /// <returns></returns>
        public string GetWebToken(DataRow userRow)
        {
            try
            {
                string keyId = GetColumnVal(userRow, "keyId");
                // A blank field is replaced with "无" so that no segment is empty. Readers that
                // split with RemoveEmptyEntries then keep every field at its fixed position.
                keyId = string.IsNullOrEmpty(keyId) ? "无" : keyId;
                string TrueName = GetColumnVal(userRow, "trueName");
                TrueName = string.IsNullOrEmpty(TrueName) ? "无" : TrueName;
                string mobile = GetColumnVal(userRow, "mobile");
                mobile = string.IsNullOrEmpty(mobile) ? "无" : mobile;
                string roleId = GetColumnVal(userRow, "roleId");
                roleId = string.IsNullOrEmpty(roleId) ? "无" : roleId;
                string roleName = GetColumnVal(userRow, "roleName");
                roleName = string.IsNullOrEmpty(roleName) ? "无" : roleName;                
                string isAdmin = GetColumnVal(userRow, "isAdmin");
                isAdmin = string.IsNullOrEmpty(isAdmin) ? "无" : isAdmin;

                // The timestamp is the last segment, so two tokens for the same user differ when
                // they are issued at different milliseconds.
                string str = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                return UtilForSZ.EncryptTo64(keyId + "@@" + roleId + "@@" + isAdmin + "@@" + TrueName + "@@" +
                    mobile + "@@" + roleName + "@@" + str);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 根据webToken获取userId
        /// </summary>
        /// <param name="webToken"></param>
        /// <returns></returns>
        public string GetUserIdByWebToken(string webToken)
        {
            try
            {
                // An empty token gives "" before any decoding is tried.
                if (string.IsNullOrEmpty(webToken)) { return ""; }

                string str = UtilForSZ.DecryptTo64(webToken);
                // Decoded text without the "@@" separator is not treated as a token and yields "".
                if (str.IndexOf("@@") < 0) { return ""; }
                
                // The first segment is the keyId written by GetWebToken, which callers use as the
                // user id.
                return str.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries)[0];
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
