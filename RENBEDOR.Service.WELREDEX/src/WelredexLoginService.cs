/*
 * Handles login. GetWeiXinMobile exchanges a mini-program code for a phone number through the
 * WeChat API at weiXinApiUrl and records that number in verifiedMobiles. CheckLogin lets that
 * number sign in once without a password; every other login must match userPassword against
 * UtilForSZ.EncryptTo64 of the given password. A successful CheckLogin stores the time in
 * loginLogWeb through InsertLoginLogWeb and returns the user row, a web token and that time.
 * GetLoginLogWeb later reads the time back by token. HandleWebRequest and HandleWebResponse carry
 * the outbound POSTs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.WeiXin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexLoginService : WelredexBaseService
    {
        private static WelredexLoginService instance;

        public static WelredexLoginService GetInstance()
        {
            if (instance == null) return new WelredexLoginService();
            return instance;
        }

        private string tableName = "sysuser";
        //微信确认过、尚未用于登录的手机号(每个号码只可免密登录一次)
        private static readonly ConcurrentDictionary<string, bool> verifiedMobiles = new ConcurrentDictionary<string, bool>();
        /// <summary>
        /// Private, so objects are only created through GetInstance.
        /// </summary>
        private WelredexLoginService()
        {

        }

        public override void GetWeiXinMobile(HttpContext context, JObject jsonObj)
        {
            try
            {
                string code = GetParamVal(context, jsonObj, "code");
                string AppID = GongZhongHaoStatic.mini_AppId_GalreRo;
                string AppSecret = GongZhongHaoStatic.mini_AppSecret_GalreRo;
                // The first call gets an access token from the app id and secret. The token is cut
                // out of the raw response text by position rather than parsed as JSON.
                string url = string.Format(GongZhongHaoStatic.weiXinApiUrl + "/cgi-bin/token?grant_type=client_credential&appid={0}&secret={1}", AppID, AppSecret);
                string result0 = HandleWebRequest(url); //token
                string accessToken = result0.Substring(result0.IndexOf("access_token") + 15, result0.IndexOf("expires") - 20);

                url = string.Format(GongZhongHaoStatic.weiXinApiUrl + "/wxa/business/getuserphonenumber?access_token={0}", accessToken);
                // The second call sends the client's code in a small JSON body and deserialises
                // the reply into PhoneNumberEntity.
                string sendDataJsonStr = string.Format("{{\"code\":\"{0}\"}}", code);
                PhoneNumberEntity entity = JsonConvert.DeserializeObject<PhoneNumberEntity>(HandleWebRequest(url, sendDataJsonStr));
                // A missing entity, missing phone_info or empty number all give the same failure
                // message.
                if (entity == null || entity.phone_info == null || string.IsNullOrEmpty(entity.phone_info.phoneNumber))
                {
                    ToJsonResultFail(context, "获取手机号码失败");
                    return;
                }
                string phoneNumber = entity.phone_info.phoneNumber;
                // verifiedMobiles is static and concurrent, so the mark is shared by all service
                // objects and requests. A repeat confirmation before login sets the same key
                // again, so still only one password-free login is available.
                verifiedMobiles[phoneNumber] = true;
                //返回数据
                ToJsonResultOk(context, phoneNumber);
            }
            catch (Exception e)
            {
                // Exceptions from either call or from deserialising give a plain failure reply.
                ToJsonResultFail(context);
            }
        }

        //登录账号检查
        public override void CheckLogin(HttpContext context, JObject jsonObj)
        {
            string userName = GetParamVal(context, jsonObj, "userName");
            string passWord = GetParamVal(context, jsonObj, "passWord");
            string loginByMobile = GetParamVal(context, jsonObj, "loginByMobile");
            // When needDecryptParams is present, both credentials arrive encoded and are decoded
            // with UtilForBase64.Decrypt before any use.
            if (!string.IsNullOrEmpty(GetParamVal(context, jsonObj, "needDecryptParams")))
            {
                userName = UtilForBase64.Decrypt(userName);
                passWord = UtilForBase64.Decrypt(passWord);
            }
            string userPasswordReal = UtilForSZ.EncryptTo64(passWord, "");
            //手机号登录只对 GetWeiXinMobile 刚确认过的号码免密
            bool loginByVerifiedMobile = !string.IsNullOrEmpty(loginByMobile) && loginByMobile.Equals("true") && verifiedMobiles.TryRemove(userName, out _);
            // TryRemove consumes the mark, so the password clause below is dropped at most once
            // per confirmation. That happens only when loginByMobile is exactly "true" and
            // userName equals the confirmed number. Because && short-circuits, a normal login
            // never consumes a mark.
            string whereStr = "1=1";
            // One input is tried against userName, trueName and mobile, so a login can use any of
            // the three.
            whereStr += " and ( us.userName = '" + WelredexSqlText.Escape(userName) + "' || us.trueName = '" + WelredexSqlText.Escape(userName) + "' || us.mobile = '" + WelredexSqlText.Escape(userName) + "' )";
            whereStr += " and us.IsDelete = '0'";
            if (!loginByVerifiedMobile)
            {
                whereStr += " and us.userPassword = '" + WelredexSqlText.Escape(userPasswordReal) + "'";
            }
            dt = WelredexUserService.GetInstance().GetUserDT(whereStr);
            if (dt == null || dt.Rows.Count == 0)
            {
                ToJsonResultFail(context, "账号或者密码错误");
                return;
            }
            // Several matches, for example two users sharing a trueName, are rejected rather than
            // picking one.
            if (dt.Rows.Count > 1)
            {
                ToJsonResultFail(context, "该用户名有多个账号");
                return;
            }
            string userId = GetColumnVal(dt.Rows[0], "keyId");
            // The stored time is also returned to the client as loginTimeWeb; it is an empty
            // string if logging failed.
            string loginTimeWeb = InsertLoginLogWeb(userId);
            string jsonStr = GetJsonStr(dt);
            string webToken = WelredexWebTokenService.GetInstance().GetWebToken(dt.Rows[0]);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("dataList", jsonStr);
            Dictionary<string, string> dicWeb = new Dictionary<string, string>();
            dicWeb.Add("webToken", webToken);
            dicWeb.Add("loginTimeWeb", loginTimeWeb);
            ToJsonResultDic(context, dic, dicWeb, null);
        }

        /// <summary>
        /// Keeps one row per user in loginLogWeb, inserting when the count is 0 and otherwise
        /// updating. Returns the yyyyMMddHHmmss time written, or an empty string for an empty
        /// userId, no affected row or any exception.
        /// </summary>
        private string InsertLoginLogWeb(string userId)
        {
            try
            {
                if (string.IsNullOrEmpty(userId)) return "";
                string currentDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
                sql = "select count(*) from loginLogWeb where userId = '" + userId + "'";
                result = DbEntry.ExecuteScalarInt(sql, "WelredexDB");
                if (result == 0)
                {
                    sql = "insert into loginLogWeb(userId,loginTime) values('" + userId + "','" + currentDateTime + "')";
                }
                else
                {
                    sql = "update loginLogWeb set loginTime = '" + currentDateTime + "' where userId = '" + userId + "'";
                }
                result = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
                if (result > 0) return currentDateTime;
                else return "";
            }
            catch (Exception e)
            {
                return "";
            }
        }

        public void GetLoginLogWeb(HttpContext context, JObject jsonObj)
        {
            // The reply always carries a loginTime key. It stays empty unless the token resolves
            // to a user with a log row, and errors fall back to the empty value too.
            Dictionary<string, string> dicWeb = new Dictionary<string, string>();
            dicWeb.Add("loginTime", "");
            try
            {
                string webToken = GetParamVal(context, jsonObj, "webToken");
                string userId = WelredexWebTokenService.GetInstance().GetUserIdByWebToken(webToken);
                if (string.IsNullOrEmpty(userId))
                {
                    ToJsonResultDic(context, null, dicWeb, null);
                    return;
                }
                sql = "select * from loginLogWeb where userId = '" + userId + "'";
                dt = DbEntry.GetDataTable(sql, "WelredexDB");
                if (dt == null || dt.Rows.Count == 0)
                {
                    ToJsonResultDic(context, null, dicWeb, null);
                    return;
                }
                string loginTime = GetColumnVal(dt.Rows[0], "loginTime");
                dicWeb["loginTime"] = loginTime;
                ToJsonResultDic(context, null, dicWeb, null);
            }
            catch (Exception e)
            {
                ToJsonResultDic(context, null, dicWeb, null);
            }
        }

        public string HandleWebRequest(string url, string sendDataJsonStr = "")
        {
            try
            {
                //设置http请求头
                HttpWebRequest httpRequest = WebRequest.Create(url) as HttpWebRequest;
                // Always a POST, even for the token request whose body is empty. Single quotes in
                // the body are turned into double quotes so callers can write JSON with either
                // quote style.
                httpRequest.Method = "POST";
                httpRequest.ContentType = "application/x-www-form-urlencoded";
                sendDataJsonStr = sendDataJsonStr.Replace("'", "\"");
                byte[] byteData = null;
                byteData = Encoding.UTF8.GetBytes(sendDataJsonStr);
                httpRequest.ContentLength = byteData.Length;
                Stream postStream = httpRequest.GetRequestStream();
                postStream.Write(byteData, 0, byteData.Length);
                postStream.Close();
                //返回
                HttpWebResponse httpResponse = httpRequest.GetResponse() as HttpWebResponse;
                return HandleWebResponse(httpResponse);
            }
            catch (Exception ex)
            {
                // Any failure yields an empty string, which GetWeiXinMobile then treats as missing
                // data.
                return "";
            }
        }

        public string HandleWebResponse(HttpWebResponse webResponse)
        {
            StreamReader StreamReader = null;
            string ResultText = "";
            try
            {
                // Reads the whole response body as text; the finally block closes the response
                // stream and the reader.
                StreamReader = new StreamReader(webResponse.GetResponseStream());
                ResultText = StreamReader.ReadToEnd();
            }
            catch { }
            finally
            {
                webResponse.GetResponseStream().Close();
                StreamReader.Close();
                StreamReader = null;
            }
            return ResultText;
        }
    }
}
