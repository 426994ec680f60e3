/*
 * Wraps the WeChat official-account HTTP endpoints. These endpoints fetch an access token, list
 * follower openids, read a user profile, send template messages, create a temporary QR code and
 * resolve tags to their followers. Most calls take an access token; the appId/secret overloads
 * first call GetAccessToken and pass its result on, so each of those calls requests a new token.
 * Each method builds a URL under GongZhongHaoStatic.weiXinApiUrl, calls a web helper and
 * deserializes the reply with Json.NET. Most failures come back as empty strings, empty lists or
 * null rather than as exceptions, and the raw reply is handed back through returnMsg where that
 * parameter exists.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Newtonsoft.Json;

namespace RENBEDOR.Service.WeiXin
{
    public static class UtilForWeiXinGZH
    {
        #region 获取操作进度

        /// <summary>
        /// 获取AccessToken
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="secret"></param>
        /// <param name="returnMsg">返回接口反馈消息</param>
        /// <returns></returns>
        public static string GetAccessToken(string appId, string secret, out string returnMsg)
        {
            // returnMsg is assigned first so that every exit path leaves it set, including the
            // empty-input return and the catch; once the request has run it holds the raw token
            // reply.
            returnMsg = "";
            try
            {
                if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(secret))
                {
                    return "";
                }
                //1、获取AccessToken
                string tokenurl = string.Format(GongZhongHaoStatic.weiXinApiUrl + "/cgi-bin/token?grant_type=client_credential&appid={0}&secret={1}", appId, secret);
                string tokenJsonStr = UtilForWebClient.GetHtmlString(tokenurl, null, "");
                returnMsg = tokenJsonStr;
                AccessTokenEntity tokenEntity = JsonConvert.DeserializeObject<AccessTokenEntity>(tokenJsonStr);

                // An error reply deserializes with a null access_token, so null is returned. A
                // null entity, as from an empty reply, throws here and the catch turns that into
                // an empty string.
                return tokenEntity.access_token;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取绑定关注的openid集合
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="secret"></param>
        /// <param name="returnMsg"></param>
        /// <returns></returns>
        public static List<string> GetBindOpenIdList(string appId, string secret, out string returnMsg)
        {
            // The token reply written to returnMsg is replaced by the list call; if no token came
            // back, the second call leaves returnMsg as an empty string.
            string accessToken = GetAccessToken(appId, secret, out returnMsg);
            return GetBindOpenIdList(accessToken, out returnMsg);
        }

        /// <summary>
        /// 获取绑定关注的openid集合
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="returnMsg"></param>
        /// <returns></returns>
        public static List<string> GetBindOpenIdList(string accessToken, out string returnMsg)
        {
            returnMsg = "";
            try
            {
                if (string.IsNullOrEmpty(accessToken))
                {
                    return new List<string>();
                }
                // Without next_openid the endpoint returns the first page; the loop below appends
                // each cursor to this same base URL.
                string getOpenIdListUrl = GongZhongHaoStatic.weiXinApiUrl + "/cgi-bin/user/get?access_token=" + accessToken;
                string jsonStr = UtilForWebClient.GetHtmlString(getOpenIdListUrl, null, "");
                returnMsg = jsonStr;
                BindOpenIdEntity jEntity = JsonConvert.DeserializeObject<BindOpenIdEntity>(jsonStr);
                if (jEntity == null || jEntity.data == null)
                {
                    return new List<string>();
                }
                List<string> list = new List<string>();
                List<string> cur = jEntity.data.openid;
                // AddRange throws if the first page has a null openid list, and the catch then
                // returns an empty list.
                list.AddRange(cur);
                List<string> next = new List<string>();
                //判断是否返回数量超过1W条
                string nextOpenId = jEntity.next_openid;
                while (!string.IsNullOrEmpty(nextOpenId))
                {
                    // Fetches further pages until next_openid is empty, does not move, or a page
                    // comes back without openids.
                    string nextUrl = getOpenIdListUrl + "&next_openid=" + nextOpenId;
                    // Later pages do not update returnMsg, which keeps only the first page's
                    // reply.
                    BindOpenIdEntity nextEntity = JsonConvert.DeserializeObject<BindOpenIdEntity>(UtilForWebClient.GetHtmlString(nextUrl, null, ""));
                    if (nextEntity == null || nextEntity.data == null || nextEntity.data.openid == null || nextEntity.data.openid.Count == 0)
                    {
                        break;
                    }
                    next = nextEntity.data.openid;
                    list.AddRange(next);
                    // Without this check an unchanged cursor would request the same page again and
                    // again.
                    if (nextEntity.next_openid == nextOpenId)
                    {
                        break;
                    }
                    nextOpenId = nextEntity.next_openid;
                }
                return list;
            }
            catch (Exception ex)
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Fetches exactly one page after nextOpenId and follows no further cursors. An empty
        /// nextOpenId yields an empty list rather than the first page, so the first page comes from
        /// the other overloads.
        /// </summary>
        public static List<string> GetBindOpenIdList(string accessToken, string nextOpenId)
        {
            try
            {
                if (string.IsNullOrEmpty(nextOpenId))
                {
                    return new List<string>();
                }
                if (string.IsNullOrEmpty(accessToken))
                {
                    return new List<string>();
                }
                string getOpenIdListUrl = GongZhongHaoStatic.weiXinApiUrl + "/cgi-bin/user/get?access_token=" + accessToken + "&next_openid=" + nextOpenId;
                string jsonStr = UtilForWebClient.GetHtmlString(getOpenIdListUrl, null, "");
                BindOpenIdEntity jEntity = JsonConvert.DeserializeObject<BindOpenIdEntity>(jsonStr);
                if (jEntity == null || jEntity.data == null)
                {
                    return new List<string>();
                }
                List<string> cur = jEntity.data.openid;
                // The page's openid list is returned as deserialized; the reply's next_openid is
                // not passed back.
                return cur;
            }
            catch (Exception ex)
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// 根据openId获取用户信息
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="secret"></param>
        /// <param name="openId"></param>
        /// <param name="returnMsg"></param>
        /// <returns></returns>
        public static WeiXinUserEntity GetUserByOpenId(string appId, string secret, string openId, out string returnMsg)
        {
            string accessToken = GetAccessToken(appId, secret, out returnMsg);
            // As in GetBindOpenIdList, returnMsg ends up holding the user-info reply, not the
            // token reply.
            return GetUserByOpenId(accessToken, openId, out returnMsg);
        }

        /// <summary>
        /// 根据openId获取用户信息
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="openId"></param>
        /// <param name="returnMsg"></param>
        /// <returns></returns>
        public static WeiXinUserEntity GetUserByOpenId(string accessToken, string openId, out string returnMsg)
        {
            returnMsg = "";
            try
            {
                if (string.IsNullOrEmpty(accessToken) || string.IsNullOrEmpty(openId))
                {
                    return null;
                }
                string strUrl = String.Format(GongZhongHaoStatic.weiXinApiUrl + "/cgi-bin/user/info?access_token={0}&openid={1}&lang=zh_CN", accessToken, openId);
                string userJsonStr = UtilForWebClient.GetHtmlString(strUrl, null, "");
                returnMsg = userJsonStr;
                // An error reply still deserializes, leaving fields such as openid null and sex 0,
                // so a non-null result alone does not show success; returnMsg holds the raw reply.
                WeiXinUserEntity userEntity = JsonConvert.DeserializeObject<WeiXinUserEntity>(userJsonStr);

                return userEntity;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        #endregion

        #region 发送微信模板消息
        /// <summary>
        /// 发送微信用户关注公众号消息
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="sendDataJsonStr"></param>
        /// <param name="returnMsg"></param>
        /// <returns></returns>
        public static bool SendMessageBy(string accessToken, string sendDataJsonStr, out string returnMsg)
        {
            returnMsg = "";
            // Unlike the other calls here this method has no try/catch, so an exception from the
            // HTTP helper reaches the caller.
            if (string.IsNullOrEmpty(accessToken))
            {
                return false;
            }
            string sendUrl = string.Format(GongZhongHaoStatic.weiXinApiUrl + "/cgi-bin/message/template/send?access_token={0}", accessToken);

            // sendDataJsonStr is posted as given; the reply is both returned through returnMsg and
            // judged by ResultIsSuccess.
            returnMsg = UtilForWebClient.GetHtmlStringWithJson(sendUrl, sendDataJsonStr, null, "");
            return ResultIsSuccess(returnMsg);
        }


        /// <summary>
        /// 判断返回结果是否成功
        /// </summary>
        /// <param name="returnMsg"></param>
        /// <returns></returns>
        public static bool ResultIsSuccess(string returnMsg)
        {
            if (string.IsNullOrEmpty(returnMsg))
            {
                return false;
            }

            //60011 无效openid      40037  的openid错误（模板消息ID有问题）.
            string msgxx = returnMsg;
            // Quotes are removed so the checks below can match "errcode":0, as errcode:0,. For
            // example {"errcode":43004,"errmsg":"require subscribe"} becomes
            // {errcode:43004,errmsg:require subscribe} and fails the errcode test below.
            msgxx = msgxx.Replace("\"", "");
            //40001 access_token错误
            if (msgxx.Contains("access_token is invalid"))
            {
                return false;
            }
            //无效的openid
            if (msgxx.Contains("invalid credential"))
            {
                return false;
            }
            // Any reply containing the substring invalid fails, whatever its errcode; every match
            // here is case-sensitive.
            if (msgxx.Contains("invalid"))
            {
                return false;
            }

            // 47001 is matched anywhere in the text, not only as the errcode value.
            if (msgxx.Contains("47001"))
            {
                return false;
            }
            if (msgxx.Contains("data format error rid"))
            {
                return false;
            }
            if (msgxx.Contains("error rid"))
            {
                return false;
            }
            // A reply with a non-zero errcode, such as a send to a user who does not follow, is a
            // failure.
            if (msgxx.Contains("errcode:") && !msgxx.Contains("errcode:0,"))
            {
                return false;
            }
            if (msgxx.Contains("errmsg:ok,"))
            {
                return true;
            }

            // Any other response without a failure marker, such as user data, counts as success.
            return true;
        }
        #endregion
        #region 生成临时二维码

        /// <summary>
        /// 生成临时二维码
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns></returns>
        public static QrCodeEntity GetQrCodeImage(string accessToken)
        {
            try
            {
                if (string.IsNullOrEmpty(accessToken))
                {
                    return null;
                }
                // string.Format with no arguments only turns the doubled braces into single ones.
                // The body uses single-quoted keys and asks for a 604800-second (7-day) QR_SCENE
                // code with the fixed scene_id 123, so every code created here carries the same
                // scene.
                string reqSceneStr = string.Format(" {{  'expire_seconds':'604800',  'action_name':'QR_SCENE',  'action_info':  \t{{  \t\t'scene':   \t\t{{  \t\t\t'scene_id':'123',  \t\t}}  \t}}  }} ");

                string strUrl = GongZhongHaoStatic.weiXinApiUrl + "/cgi-bin/qrcode/create?access_token=" + accessToken;
                // This request posts through UtilForHttpWebRequest, while the other calls in this
                // class use UtilForWebClient.
                string str = UtilForHttpWebRequest.GetHtmlString(strUrl, reqSceneStr, "");
                // An error reply deserializes to an entity whose ticket and url are null.
                QrCodeEntity qrCodeEntity = JsonConvert.DeserializeObject<QrCodeEntity>(str);
                return qrCodeEntity;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        #endregion

        #region 根据标签发布消息
        /// <summary>
        /// 获取所有组
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="returnMsg"></param>
        /// <returns></returns>
        public static List<TagItem> GetTagList(string accessToken, out string returnMsg)
        {
            returnMsg = "";
            try
            {
                if (string.IsNullOrEmpty(accessToken))
                {
                    return new List<TagItem>();
                }
                string url = string.Format(GongZhongHaoStatic.weiXinApiUrl + "/cgi-bin/tags/get?access_token={0}", accessToken);

                returnMsg = UtilForWebClient.GetHtmlString(url, null, "");
                // This case and an exception both return null, while an empty token or a null
                // entity returns an empty list; GetTagId treats null and empty alike.
                if (returnMsg.Contains("40001") && returnMsg.Contains("errmsg"))
                {
                    return null;
                }
                TagsEntity tagEntity = JsonConvert.DeserializeObject<TagsEntity>(returnMsg);
                if (tagEntity == null)
                {
                    return new List<TagItem>();
                }
                // tags can itself be null when the reply has no tags member.
                return tagEntity.tags;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// 根据组名获取TagId
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public static string GetTagId(string accessToken, string tagName)
        {
            string returnMsg = "";
            List<TagItem> tagAll = GetTagList(accessToken, out returnMsg);
            if (tagAll == null || tagAll.Count == 0)
            {
                return "";
            }
            // Takes the first tag whose name equals tagName exactly.
            TagItem tag = tagAll.Find(c => c.name == tagName);
            if (tag == null)
            {
                return "";
            }
            // The numeric id is returned as a string, and GetOpenIdByTagName passes it on as the
            // tagid in GetOpenIdByTagId's request body.
            return tag.id.ToString();
        }

        /// <summary>
        /// 根据TagId获取OpenId列表(不建议使用，每天只能用一次)
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="tagId"></param>
        /// <param name="returnMsg"></param>
        /// <returns></returns>
        public static List<string> GetOpenIdByTagId(string accessToken, string tagId, out string returnMsg)
        {
            returnMsg = "";
            try
            {
                if (string.IsNullOrEmpty(accessToken))
                {
                    return new List<string>();
                }
                string url = GongZhongHaoStatic.weiXinApiUrl + "/cgi-bin/user/tag/get?access_token=" + accessToken;
                // The cursor is always sent empty, so only the first page of the tag's followers
                // comes back and the reply's next_openid is not used.
                string postJson1 = string.Format(" {{  'tagid':'{0}',  'next_openid':'{1}' }} ", tagId, "");
                returnMsg = UtilForWebClient.GetHtmlStringWithJson(url, postJson1, null, "");
                BindOpenIdEntity jEntity = JsonConvert.DeserializeObject<BindOpenIdEntity>(returnMsg);
                if (jEntity == null || jEntity.data == null)
                {
                    return new List<string>();
                }
                List<string> cur = jEntity.data.openid;
                return cur;
            }
            catch (Exception ex)
            {
                return new List<string>();
            }
        }

        public static List<string> GetOpenIdByTagName(string accessToken, string tagName, out string returnMsg)
        {
            returnMsg = "";
            // An empty tagId covers both a missing tag name and a failed tag fetch; in either case
            // returnMsg is set to a fixed not-found message.
            string tagId = GetTagId(accessToken, tagName);
            if (string.IsNullOrEmpty(tagId))
            {
                returnMsg = "未找到分组标签";
                return new List<string>();
            }

            return GetOpenIdByTagId(accessToken, tagId, out returnMsg);
        }
        #endregion
    }
}
