/*
 * Gets access tokens and keeps the current one per AppId in a token table. GetAccessTokenEx first
 * tries an external endpoint named by the TokenUrl setting, used only for the ZhiHuiQiaoLiang app,
 * and then falls back to the table. GetAccessTokenDB reads the first matching row, inserts a row
 * if none exists, requests a new token once the stored one is 110 minutes old, and otherwise
 * checks it with CheckToken. InsertTokenDB and UpdateTokenDB each fetch a fresh token from the API
 * before writing, and return it only if a row changed. CheckToken tests a token by requesting a QR
 * code with it, and GetGongZhongHaoName maps known AppIds to the names stored in the Code column.
 * Errors mostly give an empty string.
 */
using System;
using System.Data;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json;

namespace RENBEDOR.Service.WeiXin
{
    /// <summary>
    /// 微信接口服务公共类
    /// </summary>
    public class WeiXinServiceToken
    {
        /// <summary>
        /// Receives the message from the last direct token request on this shared instance; nothing
        /// in this class branches on it.
        /// </summary>
        private string returnMsg = "";

        private static WeiXinServiceToken instance;

        /// <summary>
        /// Creates the instance on the first call and returns the same object after that.
        /// </summary>
        public static WeiXinServiceToken GetInstance()
        {
            if (instance == null)
                instance = new WeiXinServiceToken();

            return instance;
        }

        public WeiXinServiceToken()
        {
            returnMsg = "";
        }

        /// <summary>
        /// 获取公众号 应用编码
        /// </summary>
        /// <returns></returns>
        public string GetAppId(string appId)
        {
            return WeiXinServiceDefault.GetInstance().GetAppId(appId);
        }
        /// <summary>
        /// 获取微信公众号应用机密
        /// </summary>
        /// <returns></returns>
        public string GetAppSecret(string appSecret)
        {
            return WeiXinServiceDefault.GetInstance().GetAppSecret(appSecret);
        }

        public string GetConnName(string connName)
        {
            return WeiXinServiceDefault.GetInstance().GetConnName(connName);
        }
        public string GetTokenTableName(string tokenTableName)
        {
            return WeiXinServiceDefault.GetInstance().GetTokenTableName(tokenTableName);
        }

        #region Token 方法
        /// <summary>
        /// 获取 AccessToken 直接 调取接口 获取
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="appSecret"></param>
        /// <returns></returns>
        public string GetAccessToken(string appId = "", string appSecret = "")
        {
            appId = GetAppId(appId);
            appSecret = GetAppSecret(appSecret);

            // Calls the API every time; this method neither reads nor stores the table.
            return UtilForWeiXinGZH.GetAccessToken(appId, appSecret, out returnMsg);
        }
        /// <summary>
        /// 获取 AccessToken 直接 调取接口 获取
        /// 为了获取可用 Token 记录数据表
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="appSecret"></param>
        /// <returns></returns>
        public string GetAccessTokenEx(string connName = "" , string appId = "", string appSecret = "", string tokenTableName = "")
        {
            try
            {
                appId = GetAppId(appId);
                appSecret = GetAppSecret(appSecret);
                connName = GetConnName(connName);
                tokenTableName = GetTokenTableName(tokenTableName);

                // The check runs after the defaults are applied, so it fails only when both the
                // argument and the appSettings value are empty.
                if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(appSecret))
                    return "";

                string accessToken = GetTokenByUrl(appId, appSecret, connName, tokenTableName);
                // An empty result from the URL route, including the case of any app other than
                // ZhiHuiQiaoLiang, leads to the table route.
                if (string.IsNullOrEmpty(accessToken))
                    accessToken = GetAccessTokenDB(appId, appSecret, "", connName, tokenTableName);

                return accessToken;

            }
            catch (Exception ex)
            {
                // Any exception gives an empty token, so callers such as WinServiceDemo.Start stop
                // early.
                return "";
            }
        }
        /// <summary>
        /// 网络获取 Token  一定可用
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        private string GetTokenByUrl(string appId, string appSecret, string connName = "", string tokenTableName = "")
        {
            try
            {
                // With no TokenUrl configured, this method returns an empty string without any
                // request.
                string tokenUrl = UtilForAppConfig.GetAppSettingVal("TokenUrl");
                if (!string.IsNullOrEmpty(tokenUrl))
                {
                    // Only the ZhiHuiQiaoLiang AppId uses the endpoint; other apps get an empty
                    // string and go to the table.
                    if (!appId.Equals(GongZhongHaoStatic.gzh_AppId_ZhiHuiQiaoLiang))
                        return "";

                    // The AppId is appended with "&", so TokenUrl must already hold a query
                    // string. Example: "base?k=1" becomes "base?k=1&appId=" followed by the AppId.
                    string url = tokenUrl + "&appId=" + appId;                    
                    string jsonStr = UtilForWebClient.GetHtmlString(url, null, "");
                    // Only the Token member of the reply is read; Message is not looked at.
                    GongZhongHaoTokenEntity entity = JsonConvert.DeserializeObject<GongZhongHaoTokenEntity>(jsonStr);

                    if (entity != null && !string.IsNullOrEmpty(entity.Token))
                    {
                        // The token from the endpoint is still checked. If the check fails, a new
                        // one is fetched and written to the table rows for this AppId.
                        return CheckToken( entity.Token,  appId,  appSecret, null, connName, tokenTableName);                       
                    }
                }

                return "";

            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 查询数据库 Token 直接获取微信接口 新的 存储到数据表里面
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public string GetAccessTokenDB(string appId = "", string appSecret = "", string whereStr ="" , string connName = "", string tokenTableName = "")
        {
            try
            {
                appId = GetAppId(appId);
                appSecret = GetAppSecret(appSecret);
                connName = GetConnName(connName);
                tokenTableName = GetTokenTableName(tokenTableName);

                // A caller's whereStr is used as given. Otherwise it filters on AppId, for example
                // appId wx1 gives "1=1 and AppId = 'wx1'", or it is just "1=1" when appId is
                // empty.
                if (string.IsNullOrEmpty(whereStr))
                {
                    whereStr = "1=1";
                    if (!string.IsNullOrEmpty(appId))
                        whereStr += " and AppId = '" + appId.Replace("'", "''") + "'";
                }

                string sql = string.Format("select * from {0} where {1}", tokenTableName, whereStr);                
                DataTable dt = DbHelper.GetDataTable(sql, connName);
                // With no stored row, the insert both creates the row and returns the freshly
                // fetched token.
                if (dt == null || dt.Rows.Count == 0)
                {
                    //库里面没有 则插数据库
                    return InsertTokenDB( appId, appSecret, connName, tokenTableName);
                }

                // Only the first returned row is used, and the query sets no order.
                string oldToken = UtilForDataTable.GetColumnVal(dt.Rows[0], "Token");
                string updateTime = UtilForDataTable.GetColumnVal(dt.Rows[0], "CreateTime");

                //2小时更新一次
                DateTime updateDateTime = UtilForDateTime.ToDateTime( updateTime );
                // A token older than two hours counts as expired and is replaced.
                DateTime dateTimeMax = updateDateTime.AddHours(2);

                // If every refresh path below returns empty, the old token is returned even when
                // it has expired.
                string newToken = "";

                bool isOut = UtilForDateTime.IsLargeThan(System.DateTime.Now.ToString(), dateTimeMax.ToString());
                if (isOut)
                {
                    //超时 调取微信获取 更新数据表
                    newToken = UpdateTokenDB( appId, appSecret, whereStr,connName, tokenTableName);
                }
                else
                {
                    //生成 access_token 后超过 110 分钟 则更新
                    double timecha = UtilForDateTime.GetTimeSpanMinutes(updateTime);//生成 access_token 后到当前时间 所经过分钟
                    // Tokens aged from 110 minutes up to the two-hour mark are renewed early.
                    // Example: 100 minutes old goes to CheckToken, 115 minutes is renewed here,
                    // and 130 minutes is renewed in the branch above.
                    if (timecha >= 110.0)
                    {
                        newToken = UpdateTokenDB( appId, appSecret, whereStr ,connName, tokenTableName);
                    }
                    else
                    {
                        //检测 Token 是否 可用 不可用则重新获取
                        newToken = CheckToken(oldToken,appId,appSecret, whereStr, connName,tokenTableName);
                    }
                }

                //理论上讲 Token值不会空
                return string.IsNullOrEmpty(newToken) ? oldToken : newToken;

            }
            catch (Exception ex)
            {
                // The error is logged and an empty token returned, so GetAccessTokenEx gives "" as
                // well.
                UtilForLog.Insert("GetAccessTokenDB 异常:" + ex.Message);
                return "";
            }
        }
        /// <summary>
        /// 插入数据库
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public string InsertTokenDB(string appId = "", string appSecret = "", string connName = "" , string tokenTableName = "")
        {
            try
            {
                appId = GetAppId(appId);
                appSecret = GetAppSecret(appSecret);
                connName = GetConnName(connName);
                tokenTableName = GetTokenTableName(tokenTableName);
                // Unknown AppIds get an empty name, and the row is still inserted with an empty
                // Code.
                string codeName = GetGongZhongHaoName(appId);
                if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(appSecret))
                    return "";

                //因为本方法 是以取得token 为目的 插数据库只是为了以后读取 所以 需要先获取
                string accessToken = GetAccessToken(appId, appSecret);
                // If the API returns no token, no row is written, so the next call tries the
                // insert again.
                if (string.IsNullOrEmpty(accessToken))
                    return "";

                // Local time in yyyy-MM-dd HH:mm:ss; GetAccessTokenDB measures the token's age
                // from this value.
                string createTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                //插数据库 Code 值放公众号名称
                string sql = string.Format("insert into {0}(Token,CreateTime,AppId,Secret,Code) values('{1}','{2}','{3}','{4}','{5}')", tokenTableName, accessToken.Replace("'", "''"), createTime, appId.Replace("'", "''"), appSecret.Replace("'", "''"), codeName.Replace("'", "''"));

                int intRow = DbHelper.ExecuteNonQuery(sql, connName);
                UtilForLog.Insert("Insert公众号Token");

                // The token is returned only when the insert wrote a row, so a fetched token is
                // dropped if the insert affects nothing.
                return intRow > 0 ? accessToken : "";

            }
            catch (Exception ex)
            {
                UtilForLog.Insert("添加Token 异常:" + ex.Message);
                return "";
            }
        }
        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public string UpdateTokenDB(string appId = "", string appSecret = "", string whereStr = "", string connName = "" , string tokenTableName = "")
        {
            try
            {
                appId = GetAppId(appId);
                appSecret = GetAppSecret(appSecret);
                connName = GetConnName(connName);
                tokenTableName = GetTokenTableName(tokenTableName);
                string codeName = GetGongZhongHaoName(appId);

                // The filter is built the same way as in GetAccessTokenDB, so both methods target
                // the same rows when neither is given a whereStr.
                if (string.IsNullOrEmpty(whereStr))
                {
                    whereStr = "1=1";
                    if (!string.IsNullOrEmpty(appId))
                        whereStr += " and AppId = '" + appId.Replace("'", "''") + "'";
                }

                // The new token is fetched before the update; if that fails, the table is left as
                // it was and "" is returned.
                string accessToken = GetAccessToken(appId, appSecret);
                if (string.IsNullOrEmpty(accessToken))
                    return "";

                string createTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Placeholder 3 is the filter and 4 is the Code name, out of order on purpose.
                // Every row that matches gets the same Token and CreateTime.
                string sql = string.Format("update {0} set Token = '{1}',CreateTime = '{2}',code = '{4}' where {3}", tokenTableName, accessToken.Replace("'", "''"), createTime, whereStr, codeName.Replace("'", "''"));

                int intRow = DbHelper.ExecuteNonQuery(sql, connName);
                UtilForLog.Insert("[ Update公众号Token ]");

                // If no row matches, the token fetched above is not returned, and GetAccessTokenDB
                // then falls back to the old token.
                return intRow > 0 ? accessToken : "";

            }
            catch (Exception ex)
            {
                UtilForLog.Insert("更新Token 异常:" + ex.Message);
                return "";
            }
        }
        /// <summary>
        /// 检测 Token 是否 可用 此处 不需要其他参数了-如果可用 则 更新数据库 否则 重新获取所有值
        /// </summary>
        /// <param name="accessToken">检测的Token</param>
        /// <returns></returns>
        public string CheckToken(string accessToken = "", string appId = "", string appSecret = "", string whereStr = "", string connName = "", string tokenTableName = "")
        {
            try
            {
                // The QR-code request works as a probe: the token counts as valid only if the
                // reply has both a ticket and a url.
                QrCodeEntity qrEntity = UtilForWeiXinGZH.GetQrCodeImage(accessToken);
                if (qrEntity != null && !string.IsNullOrEmpty(qrEntity.ticket) && !string.IsNullOrEmpty(qrEntity.url))
                {
                    return accessToken;
                }
                else
                {
                    // A failed probe leads to a fresh token being written under the same filter;
                    // that result is returned even if it is empty.
                    return UpdateTokenDB(appId, appSecret, whereStr, connName, tokenTableName); ;
                }
            }
            catch (Exception ex)
            {
                //微信端校验有问题 假定为可用的
                return accessToken;
            }
            
        }
        /// <summary>
        /// 获取公众号名称 供页面分配使用
        /// </summary>
        /// <returns></returns>
        public string GetGongZhongHaoName(string appId)
        {
            //公众号 智慧桥梁
            if (appId.Equals(GongZhongHaoStatic.gzh_AppId_ZhiHuiQiaoLiang))
                return "智慧桥梁";
            //公众号 城运管养
            else if (appId.Equals(GongZhongHaoStatic.gzh_AppId_ChengYun))
                return "城运管养";
            //公众号 桥隧维保
            else if (appId.Equals(GongZhongHaoStatic.gzh_AppId_QiaoSuiWeiBao))
                return "桥隧维保";
            //公众号 智慧桥梁 资源共享
            else if (appId.Equals(GongZhongHaoStatic.gzh_AppId_ZiYuanGongSi))
                return "地铁资源";
            //智慧桥研
            else if (appId.Equals(GongZhongHaoStatic.gzh_AppId_QiaoYan))
                return "智慧桥研";
            else
                return "";
        }
        #endregion


    }

    /// <summary>
    /// gettoken 实体类
    /// </summary>
    public class GongZhongHaoTokenEntity
    {
        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message
        {
            get;
            set;
        }
        /// <summary>
        /// 获取到的凭证
        /// </summary>
        public string Token
        {
            // Filled from the TokenUrl reply in GetTokenByUrl, where only a non-empty Token is
            // used.
            get; 
            set;
        }
    }
}
