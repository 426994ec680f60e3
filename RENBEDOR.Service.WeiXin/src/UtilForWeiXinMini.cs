/*
 * Calls WeChat mini-program endpoints: exchanging a wx.login code for an openid, getting an access
 * token and trading a phone-number code for the user's phone number. GetPhoneNumber first calls
 * GetAccessToken with the same appId and secret, so each lookup fetches a new token. Every method
 * returns an empty string on missing input or exception, and none of them pass back the raw reply.
 */
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;

namespace RENBEDOR.Service.WeiXin
{
    public static class UtilForWeiXinMini
    {
        /// <summary>
        /// 通过loginCode登录小程序，获取openId
        /// </summary>
        /// <param name="appId">小程序appId</param>
        /// <param name="secret">小程序appsecret</param>
        /// <param name="loginCode">小程序登录授权登录wx.login()的方式授权后返回的用户身份识别码</param>
        /// <returns></returns>
        public static string GetOpenId(string appId, string secret, string loginCode)
        {
            try
            {
                if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(secret) || string.IsNullOrEmpty(loginCode))
                {
                    return "";
                }
                //1、获取
                string url = string.Format(GongZhongHaoStatic.weiXinApiUrl + "/sns/jscode2session?appid={0}&secret={1}&js_code={2}&grant_type=authorization_code", appId, secret, loginCode);
                string str = UtilForWebClient.GetHtmlString(url, null, "");
                // The reply is flattened rather than parsed. Braces and quotes are removed, commas
                // and colons become @, and everything after the last @ is kept. For example
                // {"session_key":"k","openid":"o"} becomes session_key@k@openid@o and yields o, so
                // the result is whatever value comes last in the reply.
                str = str.Replace("{", "");
                str = str.Replace("}", "");
                str = str.Replace("\"", "");
                str = str.Replace(",", "@");
                str = str.Replace(":", "@");
                // With no @ in the text LastIndexOf returns -1, Remove(0, 0) removes nothing and
                // the whole stripped string is returned.
                int flog = str.LastIndexOf("@");
                string openId = str.Remove(0, flog + 1);
                return openId;
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        /// <summary>
        /// 获取access_token
        /// </summary>
        /// <param name="appId">第三方用户唯一凭证</param>
        /// <param name="secret">第三方用户唯一凭证密钥，即appsecret</param>
        /// <returns></returns>
        public static string GetAccessToken(string appId, string secret)
        {
            try
            {
                if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(secret))
                {
                    return "";
                }

                //1、获取
                string url = string.Format(GongZhongHaoStatic.weiXinApiUrl + "/cgi-bin/token?grant_type=client_credential&appid={0}&secret={1}", appId, secret);
                string str = UtilForWebClient.GetHtmlString(url, null, "");
                AccessTokenEntity accessToken = Newtonsoft.Json.JsonConvert.DeserializeObject<AccessTokenEntity>(str);

                // A null entity throws here and is caught as an empty string; an error reply gives
                // a null token.
                return accessToken.access_token;
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        /// <summary>
        /// 此方法效率更高，并且2019年春节之后的小程序号码才可以使用
        /// </summary>
        /// <param name="appId">小程序 appId</param>
        /// <param name="secret">小程序 appsecret</param>
        /// <param name="code"> 手机号获取凭证</param>
        /// <returns></returns>
        public static string GetPhoneNumber(string appId, string secret, string code)
        {
            try
            {
                if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(secret) || string.IsNullOrEmpty(code))
                {
                    return "";
                }
                //1、获取
                string accessToken = GetAccessToken(appId, secret);
                string url = string.Format(GongZhongHaoStatic.weiXinApiUrl + "/wxa/business/getuserphonenumber?access_token={0}", accessToken);
                // The doubled braces become literal braces, so the body is {"code":"..."} with the
                // code placed between escaped quotes.
                string postStr = string.Format("{{\"code\":\"{0}\"}}", code);
                string str = UtilForWebClient.GetHtmlStringWithJson(url, postStr, null, "");
                PhoneNumberEntity phoneEntity = Newtonsoft.Json.JsonConvert.DeserializeObject<PhoneNumberEntity>(str);
                // An error reply has no phone_info, so it ends in this empty-string branch, as
                // does a reply with an empty phoneNumber.
                if (phoneEntity == null || phoneEntity.phone_info == null || string.IsNullOrEmpty(phoneEntity.phone_info.phoneNumber))
                {
                    return "";
                }
                return phoneEntity.phone_info.phoneNumber;
            }
            catch (Exception ex)
            {
                return "";
            }
        }
    }
}
