namespace RENBEDOR.Service.WeiXin
{
    /// <summary>
    /// 公众号静态类
    /// </summary>
    public class GongZhongHaoStatic
    {
        /// <summary>
        /// Holds only static members, so creating an instance carries no state. The table names are
        /// the defaults WeiXinServiceDefault uses when a caller passes an empty name. The
        /// per-account AppId/AppSecret pairs are matched by value elsewhere, for example by
        /// GetGongZhongHaoName and by the token-URL check in GetTokenByUrl.
        /// </summary>
        public GongZhongHaoStatic()
        { 
        }

        /// <summary>
        /// 公众号 token 表名
        /// </summary>
        public static string tableName_GZH_Token = "GongZhongHaoToken";
        /// <summary>
        /// 公众号标记表名
        /// </summary>
        public static string tableName_GZH_Tag = "GongZhongHaoTag";
        /// <summary>
        /// 公众号标记关联表名
        /// </summary>
        public static string tableName_GZH_TagUser = "GongZhongHaoTagUser";
        /// <summary>
        /// 公众号用户表名
        /// </summary>
        public static string tableName_GZH_User = "GongZhongHaoUser";
        /// <summary>
        /// 公众号模板消息记录表名
        /// </summary>
        public static string tableName_GZH_Message = "GongZhongHaoMessage";

        /// <summary>
        /// 微信接口地址 appSettings 的 WeiXinApiUrl，默认 https://api.weixin.qq.com
        /// </summary>
        public static string weiXinApiUrl = RENBEDOR.Service.CommonUtil.UtilForAppConfig.GetAppSettingVal("WeiXinApiUrl", "https://api.weixin.qq.com");

        #region 公众号常量
        //公众号 智慧桥梁
        public static string gzh_AppId_ZhiHuiQiaoLiang = "YOUR_GZH_APPID_ZHIHUIQIAOLIANG";
        //公众号 AppSecret 智慧桥梁
        public static string gzh_AppSecret_ZhiHuiQiaoLiang = "YOUR_GZH_APPSECRET_ZHIHUIQIAOLIANG";
        //公众号 城运管养
        public static string gzh_AppId_ChengYun = "YOUR_GZH_APPID_CHENGYUN";
        //公众号  AppSecret 城运管养
        public static string gzh_AppSecret_ChengYun = "YOUR_GZH_APPSECRET_CHENGYUN";
        //公众号 桥隧维保
        public static string gzh_AppId_QiaoSuiWeiBao = "YOUR_GZH_APPID_QIAOSUIWEIBAO";
        //公众号  AppSecret 桥隧维保
        public static string gzh_AppSecret_QiaoSuiWeiBao = "YOUR_GZH_APPSECRET_QIAOSUIWEIBAO";
        //公众号 智慧桥梁 资源共享
        public static string gzh_AppId_ZiYuanGongSi = "YOUR_GZH_APPID_ZIYUANGONGSI";
        //公众号  AppSecret 资源共享
        public static string gzh_AppSecret_ZiYuanGongSi = "YOUR_GZH_APPSECRET_ZIYUANGONGSI";
        //公众号 智慧桥研
        public static string gzh_AppId_QiaoYan = "YOUR_GZH_APPID_QIAOYAN";
        //公众号  AppSecret 智慧桥研
        public static string gzh_AppSecret_QiaoYan = "YOUR_GZH_APPSECRET_QIAOYAN";
        //公众号 智慧出坑
        public static string gzh_AppId_ChuKang = "YOUR_GZH_APPID_CHUKANG";
        //公众号  AppSecret 智慧出坑
        public static string gzh_AppSecret_ChuKang = "YOUR_GZH_APPSECRET_CHUKANG";
        #endregion

        #region 小程序常量
        //小程序 智慧桥梁
        public static string mini_AppId_ZhiHuiQiaoLiang = "YOUR_MINI_APPID_ZHIHUIQIAOLIANG";
        //小程序 AppSecret 智慧桥梁
        public static string mini_AppSecret_ZhiHuiQiaoLiang = "YOUR_MINI_APPSECRET_ZHIHUIQIAOLIANG";
        //小程序 城运管养
        public static string mini_AppId_ChengYun = "YOUR_MINI_APPID_CHENGYUN";
        //小程序 AppSecret 城运管养
        public static string mini_AppSecret_ChengYun = "";  //此小程序，暂无身份验证密钥
        //小程序 智慧桥隧
        public static string mini_AppId_QiaoSuiWeiBao = "YOUR_MINI_APPID_QIAOSUIWEIBAO";
        //小程序 AppSecret 智慧桥隧
        public static string mini_AppSecret_QiaoSuiWeiBao = "YOUR_MINI_APPSECRET_QIAOSUIWEIBAO";
        //小程序 地铁资源
        public static string mini_AppId_ZiYuanGongSi = "YOUR_MINI_APPID_ZIYUANGONGSI";
        //小程序 AppSecret 地铁资源
        public static string mini_AppSecret_ZiYuanGongSi = "YOUR_MINI_APPSECRET_ZIYUANGONGSI";
        //小程序 AppId_DongHuGaoXin
        public static string mini_AppId_DongHuGaoXin = "YOUR_MINI_APPID_DONGHUGAOXIN";
        //小程序 AppSecret_DongHuGaoXin
        public static string mini_AppSecret_DongHuGaoXin = "YOUR_MINI_APPSECRET_DONGHUGAOXIN";
        //小程序 桥研
        public static string mini_AppId_QiaoYan = "YOUR_MINI_APPID_QIAOYAN";
        //小程序 AppSecret 桥研
        public static string mini_AppSecret_QiaoYan = "YOUR_MINI_APPSECRET_QIAOYAN";
        //小程序 AppId_Device
        public static string mini_AppId_Device = "YOUR_MINI_APPID_DEVICE";
        //小程序 密钥_Device
        public static string mini_AppSecret_Device = "YOUR_MINI_APPSECRET_DEVICE";
        //小程序 AppId_GalreRo
        public static string mini_AppId_GalreRo = "YOUR_MINI_APPID_GALRERO";
        //小程序 密钥_GalreRo
        public static string mini_AppSecret_GalreRo = "YOUR_MINI_APPSECRET_GALRERO";
        #endregion
    }
}
