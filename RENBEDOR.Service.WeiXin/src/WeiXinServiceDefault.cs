/*
 * Supplies the fallbacks used when a caller leaves a setting empty: AppId and Secret come from
 * appSettings, the connection name from CommonStatic.defaultDbName, and the token and user table
 * names from GongZhongHaoStatic. Each method returns its argument unchanged when it is non-empty,
 * and null counts as empty. The token service and the user DAL both call these methods, so the
 * defaults live in this one class.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;

using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.WeiXin
{
    /// <summary>
    /// 微信接口服务默认处理类
    /// </summary>
    public class WeiXinServiceDefault
    {
        private static WeiXinServiceDefault instance;

        public static WeiXinServiceDefault GetInstance()
        {
            if (instance == null)
                instance = new WeiXinServiceDefault();

            return instance;
        }
        public WeiXinServiceDefault()
        { 
        }

        /// <summary>
        /// 获取公众号 应用编码
        /// </summary>
        /// <returns></returns>
        public string GetAppId(string appId)
        {
            // A non-empty appId always wins over the setting, even when it names a different app.
            if (string.IsNullOrEmpty(appId))
                appId = UtilForAppConfig.GetAppSettingVal("AppId");


            return appId;
        }

        /// <summary>
        /// 获取微信公众号应用机密
        /// </summary>
        /// <returns></returns>
        public string GetAppSecret(string appSecret)
        {
            if (string.IsNullOrEmpty(appSecret))
                appSecret = UtilForAppConfig.GetAppSettingVal("Secret");


            return appSecret;
        }

        public string GetConnName(string connName)
        {
            if (string.IsNullOrEmpty(connName))
                connName = CommonStatic.defaultDbName;

            return connName;
        }
        /// <summary>
        /// A non-empty table name is returned as given, and callers put it straight into SQL text.
        /// </summary>
        public string GetTokenTableName(string tokenTableName)
        {
            if (string.IsNullOrEmpty(tokenTableName))
                tokenTableName = GongZhongHaoStatic.tableName_GZH_Token;

            return tokenTableName;
        }
        public string GetUserTableName(string userTableName)
        {
            if (string.IsNullOrEmpty(userTableName))
                userTableName = GongZhongHaoStatic.tableName_GZH_User;

            return userTableName;
        }

    }
}
