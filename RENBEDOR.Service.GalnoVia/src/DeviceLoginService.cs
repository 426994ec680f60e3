/*
 * Handles mini-program login for the device system. It exchanges a WeChat login code for an
 * openId, and it checks an account name or mobile plus a password against sysuser. The password is
 * encoded with UtilForSZ.EncryptTo64 before matching. The user row comes from
 * DeviceUserService.GetUserDT, so the response never includes the password column.
 */
using System.Data;
using System.Web;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.WeiXin;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 设备小程序登录
    /// </summary>
    public class DeviceLoginService : DeviceBaseService
    {
        private static DeviceLoginService instance;
        public static DeviceLoginService GetInstance()
        {
            if (instance == null)
            {
                instance = new DeviceLoginService();
            }
            return instance;
        }

        /// <summary>
        /// 小程序 wx.login() 的 code 换取 openId，msg 为 openId
        /// </summary>
        public override void GetWeiXinOpenId(HttpContext context, JObject jsonObj)
        {
            string code = GetParamVal(context, jsonObj, "code");
            // An empty openId from the exchange is reported as a failure, including one caused by
            // a missing code.
            string openId = UtilForWeiXinMini.GetOpenId(GongZhongHaoStatic.mini_AppId_Device, GongZhongHaoStatic.mini_AppSecret_Device, code);
            if (string.IsNullOrEmpty(openId))
            {
                ToJsonResultFail(context, "获取openId失败");
                return;
            }
            ToJsonResultOk(context, openId);
        }

        /// <summary>
        /// 登录账号检查：账号(用户名或手机号) + 密码，返回用户信息
        /// </summary>
        public override void CheckLogin(HttpContext context, JObject jsonObj)
        {
            string userName = GetParamVal(context, jsonObj, "userName");
            string passWord = GetParamVal(context, jsonObj, "passWord");
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(passWord))
            {
                ToJsonResultFail(context, "账号或者密码错误");
                return;
            }
            string userPasswordReal = UtilForSZ.EncryptTo64(passWord, "");

            // @p0 appears twice, so one input matches either userName or mobile. Disabled users,
            // whose isDelete is not '0', never match.
            string whereStr = "( us.userName = @p0 or us.mobile = @p0 )";
            whereStr += " and us.isDelete = '0'";
            whereStr += " and us.userPassword = @p1";
            dt = DeviceUserService.GetInstance().GetUserDT(whereStr, userName, userPasswordReal);
            if (dt == null || dt.Rows.Count == 0)
            {
                ToJsonResultFail(context, "账号或者密码错误");
                return;
            }
            // More than one row means the input matched several accounts, e.g. one user's userName
            // equals another user's mobile. Login is then refused instead of picking one of them.
            if (dt.Rows.Count > 1)
            {
                ToJsonResultFail(context, "该用户名有多个账号");
                return;
            }
            ToJsonResultDt(context, dt);
        }
    }
}
