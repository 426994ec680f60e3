/*
 * Gathers follower sync and template-message sending behind one shared instance. Token work is
 * forwarded to WeiXinServiceToken, user-table work to GongZhongHaoUserDal, and remote API calls to
 * UtilForWeiXinGZH. Methods that call the API take an access token and return a possibly refreshed
 * one through an out parameter, so callers pass the newest token into the next call, as
 * UpdateUserData does inside its loop. RefreshUserList adds followers that are not yet in the user
 * table, UpdateUserData pulls each stored follower's profile and writes back QrScene and Remark,
 * and SendMessageByEx retries a send with fresh tokens. Most failures end up logged, or returned
 * as false or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.WeiXin
{
    /// <summary>
    /// 微信接口服务公共类
    /// </summary>
    public class WeiXinServiceBase
    {
        /// <summary>
        /// Holds the message from the last user lookup in GetWeiXinUserEntity; it lives on the
        /// shared instance, so concurrent lookups share it.
        /// </summary>
        private string returnMsg = "";

        private static WeiXinServiceBase instance;

        /// <summary>
        /// Creates the instance on the first call and returns the same object after that.
        /// </summary>
        public static WeiXinServiceBase GetInstance()
        {
            if (instance == null)
                instance = new WeiXinServiceBase();

            return instance;
        }

        public WeiXinServiceBase()
        {
            returnMsg = "";
        }

        /// <summary>
        /// 获取绑定关联的 OpenId 
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="newAccessToken"></param>
        /// <returns></returns>
        public List<string> GetBindOpenIdList(string accessToken,out string newAccessToken)
        {
            // Callers get the token they passed in unless a refresh happens below.
            newAccessToken = accessToken;

            // This local hides the field of the same name, so this lookup leaves the field
            // untouched.
            string returnMsg = "";
            // On failure the token is refreshed from the configured defaults, and the call is made
            // once more with the new token.
            List<string> listOpenId = UtilForWeiXinGZH.GetBindOpenIdList(accessToken, out returnMsg);            
            bool isSus = UtilForWeiXinGZH.ResultIsSuccess(returnMsg);
            if (!isSus)
            {
                newAccessToken = UpdateTokenDB();
                // The second result is returned without checking it, so if this call also fails
                // the caller gets whatever the helper returned and there is no further retry.
                return UtilForWeiXinGZH.GetBindOpenIdList(newAccessToken, out returnMsg);
            }
            else 
            {
                return listOpenId;
            }            
        }

        /// <summary>
        /// 获取微信用户实体类 
        /// 绑定关注公众号后返回
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="openId"></param>
        /// <param name="newAccessToken"></param>
        /// <returns></returns>
        public WeiXinUserEntity GetWeiXinUserEntity(string accessToken, string openId, out string newAccessToken)
        {
            //默认返回
            newAccessToken = accessToken;

            try
            {
                WeiXinUserEntity wxUserEntity = UtilForWeiXinGZH.GetUserByOpenId(accessToken, openId, out returnMsg);
                // An empty message is taken as no answer: null is returned and the token is not
                // refreshed.
                if (string.IsNullOrEmpty(returnMsg))
                    return null;

                bool isSus = UtilForWeiXinGZH.ResultIsSuccess(returnMsg);
                if (!isSus)
                {
                    // A failed lookup refreshes the token from the appSettings defaults and still
                    // returns null, so the caller skips this user but uses the new token on the
                    // next call.
                    newAccessToken = UpdateTokenDB();

                    return null;  //不找其他方法获取了
                }
                else
                {
                    return wxUserEntity;
                }

            }
            catch (Exception ex)
            {
                // On any exception the result is null and newAccessToken stays as passed in.
                return null;
            }
        }

        /// <summary>
        /// 刷新用户 如果存在不添加  如果不存在添加----只是记录关注微信公众号的人 不与项目用户相关 所以 随时刷新
        /// </summary>
        /// <param name="connName"></param>
        /// <param name="userTableName"></param>
        public void RefreshUserList(string connName, DataTable dtHistory, string accessToken, string userTableName, string appId, out string newAccessToken)
        {
            //默认返回
            newAccessToken = accessToken;

            try
            {
                // When the caller has no rows, the table is loaded for appId, so that followers
                // already stored are skipped below.
                if (dtHistory == null || dtHistory.Rows.Count == 0)
                    dtHistory = GetBaseDataTable(connName, userTableName, appId);

                DataRow[] arr = null;
                // newAccessToken is assigned here, so a refresh made during the list call reaches
                // the caller even though the insert loop uses no token.
                List<string> bindOpenIdList = GetBindOpenIdList(accessToken, out newAccessToken);
                for (int i = 0; i < bindOpenIdList.Count; i++)
                {
                    //判断是否已经添加
                    if (dtHistory != null && dtHistory.Rows.Count > 0)
                    {
                        // Single quotes in the OpenId are doubled for the DataTable filter, and a
                        // null OpenId is searched as an empty string. Each follower costs one scan
                        // of the history rows.
                        arr = dtHistory.Select(string.Format("OpenId = '{0}'", (bindOpenIdList[i] ?? "").Replace("'", "''")));
                        if (arr != null && arr.Length != 0)
                            continue;
                    }

                    // Only openid is set, so the new row gets null NickName, QrScene and Remark
                    // until UpdateUserData fills them.
                    WeiXinUserEntity entity = new WeiXinUserEntity();
                    entity.openid = bindOpenIdList[i];
                    InsertGongZhongHaoUser(entity, connName, userTableName, appId);

                }

            }
            catch (Exception ex)
            {
                // Rows inserted before the exception stay in place; the caller only sees the log
                // entry.
                UtilForLog.Insert("RefreshUserList 异常:" + ex.Message);
            }
        }
        /// <summary>
        /// Same as the overload above with appId fixed to gzh_AppId_ZhiHuiQiaoLiang.
        /// </summary>
        public void RefreshUserList(string connName, DataTable dtHistory, string accessToken, string userTableName , out string newAccessToken)
        {
            //默认智慧桥梁
            string appId = GongZhongHaoStatic.gzh_AppId_ZhiHuiQiaoLiang;

            RefreshUserList(connName, dtHistory, accessToken, userTableName, appId, out newAccessToken);  
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        /// <param name="dtHistory"></param>
        /// <param name="accessToken"></param>
        /// <param name="userTableName"></param>
        /// <param name="appId"></param>
        public void UpdateUserData(DataTable dtHistory, string accessToken, string userTableName = "" , string appId = "")
        {
            try
            {
                // A null connection name is passed on, and GetConnName treats null as empty, so
                // the default database is used.
                if (dtHistory == null || dtHistory.Rows.Count == 0)
                    dtHistory = GetBaseDataTable(null, userTableName, appId);                

                // With no stored followers there is nothing to refresh.
                if (dtHistory == null || dtHistory.Rows.Count == 0)
                    return;

                string openId = "";
                string newToken = accessToken;

                WeiXinUserEntity userEntity = null;

                foreach (DataRow row in dtHistory.Rows)
                {
                    openId = UtilForDataTable.GetColumnVal(row, "OpenId");

                    // The token is passed in and back out through the same variable, so after a
                    // refresh all later rows use the new token. A user whose lookup fails is
                    // skipped, not retried.
                    userEntity = GetWeiXinUserEntity(newToken, openId, out newToken);
                    if (userEntity == null)
                        continue;

                    //在内部写的时候 已经处理了连接问题了
                    UpdateGongZhongHaoUser(userEntity, "", userTableName);
                }
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("RefreshUserList 异常:" + ex.Message);
            }

        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="accessToken">令牌Token</param>
        /// <param name="sendDataJsonStr">推送数据 整个串</param>
        /// <param name="returnMsg">返回的结果</param>
        /// <returns></returns>
        public bool SendMessageBy(string accessToken, string sendDataJsonStr, out string returnMsg)
        {            
            // Returns whatever UtilForWeiXinGZH.SendMessageBy reports; the recipient comes from
            // inside the JSON.
            return UtilForWeiXinGZH.SendMessageBy(accessToken, sendDataJsonStr, out returnMsg);            
        }
        /// <summary>
        /// openId only gates the call: an empty one gives false with an empty returnMsg, and
        /// otherwise it is not passed on.
        /// </summary>
        public bool SendMessageBy(string accessToken, string openId, string sendDataJsonStr, out string returnMsg)
        {
            returnMsg = "";

            if (string.IsNullOrEmpty(openId))
                return false;

            return SendMessageBy(accessToken, sendDataJsonStr, out returnMsg);
        }

        /// <summary>
        /// 单条发送 失败后 5次操作 因为token失效 可能导致发送失败
        /// </summary>
        /// <param name="accessToken">令牌Token</param>
        /// <param name="openId">用户， openId</param>
        /// <param name="sendDataJsonStr">推送数据字符串</param>
        /// <param name="returnMsg">返回消息</param>
        /// <param name="accessTokenNew">新的Token串</param>
        /// <param name="connName">连接名，非必填</param>
        /// <param name="appId">公众号应用Id，非必填</param>
        /// <param name="appSecret">公众号应用秘密，非必填</param>
        /// <returns></returns>
        public bool SendMessageByEx(string accessToken, string openId, string sendDataJsonStr, out string returnMsg,out string accessTokenNew,string connName = "" , string appId = "" , string appSecret="")
        {
            //默认为
            accessTokenNew = accessToken;
            // Both out values are set before any check, so an early return still leaves them
            // defined.
            returnMsg = "";            

            if (string.IsNullOrEmpty(openId))
                return false;

            try
            {
                // There are at most five attempts, and each failure is followed by a token refresh
                // for the given app and connection. Example: five failures give five refreshes,
                // then the log entry below, so accessTokenNew is the newest token even though
                // nothing was sent.
                bool bResult = false;

                //推送5次 都是失败就写日志
                for (int i = 0; i < 5; i++)
                {
                    // accessTokenNew starts as the caller's token and then holds each refreshed
                    // one, so a retry never reuses the token that just failed.
                    bResult = SendMessageBy(accessTokenNew, sendDataJsonStr, out returnMsg);
                    if (bResult)
                        return true;
                    else
                        accessTokenNew = WeiXinServiceBase.GetInstance().UpdateTokenDB(appId, appSecret, null, connName);
                }

                //写日志
                if (!bResult)
                    UtilForLog.InsertAppLog("OpenId:[ " + openId + " ]推送5次均失败、失败消息:[ " + returnMsg + " ]"  , "C");

                // Reaching this line means all five attempts failed, so the value is always false
                // here.
                return bResult;
            }
            catch (Exception ex)
            {
                // On an exception, accessTokenNew keeps whatever token was current when it was
                // thrown.
                return false;
            }
        }

        /// <summary>
        /// 获取 AccessToken 直接 调取接口 获取
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="appSecret"></param>
        /// <returns></returns>
        public string GetAccessToken(string appId = "", string appSecret = "")
        {
            // Asks the remote API directly on every call; nothing is read from or written to the
            // token table.
            return WeiXinServiceToken.GetInstance().GetAccessToken(appId,appSecret);
        }
        /// <summary>
        /// 获取Token 走数据库方式 返回一定可用的
        /// 1、走地址   2、走数据库存储
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public string GetAccessTokenEx(string connName = "", string appId = "", string appSecret = "", string tokenTableName = "")
        {
            // Tries the TokenUrl endpoint first and falls back to the token table; see
            // WeiXinServiceToken.GetAccessTokenEx.
            return WeiXinServiceToken.GetInstance().GetAccessTokenEx(connName, appId, appSecret, tokenTableName);         
        }
        /// <summary>
        /// 读取数据库  公众号的Token
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="appSecret"></param>
        /// <param name="whereStr"></param>
        /// <param name="connName"></param>
        /// <returns></returns>
        public string GetAccessTokenDB(string appId = "", string appSecret = "", string whereStr = "", string connName = "")
        {
            // This wrapper and the next two take no table name, so they always work on the default
            // token table.
            return WeiXinServiceToken.GetInstance().GetAccessTokenDB(appId,appSecret, whereStr, connName);
        }
        /// <summary>
        /// 插入数据库  为了更新 Token
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="appSecret"></param>
        /// <param name="connName"></param>
        /// <returns></returns>
        public string InsertTokenDB(string appId = "", string appSecret = "", string connName = "" )
        {
            return WeiXinServiceToken.GetInstance().InsertTokenDB(appId, appSecret, connName);
        }
        /// <summary>
        /// 更新数据库  为了更新 Token
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="appSecret"></param>
        /// <param name="whereStr"></param>
        /// <param name="connName"></param>
        /// <returns></returns>
        public string UpdateTokenDB(string appId = "", string appSecret = "", string whereStr = "", string connName = "")
        {

            return WeiXinServiceToken.GetInstance().UpdateTokenDB(appId, appSecret, whereStr, connName);             
        }

        /// <summary>
        /// 插入一条数据
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int InsertGongZhongHaoUser(WeiXinUserEntity entity, string connName = "", string userTableName = "" ,string appId = "" )
        {
            // These three methods forward unchanged to the user DAL, which applies the defaults
            // and catches exceptions.
            return GongZhongHaoUserDal.GetInstance().InsertGongZhongHaoUser(entity, connName, userTableName, appId);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int UpdateGongZhongHaoUser(WeiXinUserEntity entity, string connName = "", string userTableName = "")
        {
            return GongZhongHaoUserDal.GetInstance().UpdateGongZhongHaoUser(entity, connName, userTableName);
        }

        /// <summary>
        /// 数据备份
        /// </summary>
        /// <param name="connName"></param>
        /// <param name="userTableName"></param>
        /// <returns></returns>
        public DataTable GetBaseDataTable(string connName = "", string userTableName = "", string appId = "")
        {
            return GongZhongHaoUserDal.GetInstance().GetBaseDataTable( connName, userTableName, appId);
        }
    }
}
