namespace RENBEDOR.Service.WeiXin
{
    /// <summary>
    /// 微信推送实体类
    /// </summary>
    public class WeiXinEntitySend
    {
        /// <summary>
        /// Carries the values that GetSendDataStr places into the template JSON. Only ToUser,
        /// TemplateId, Url, TopColor, first, keyword1, keyword2, remark and the mini program fields
        /// are written there. KeyWord_3 to KeyWord_5 and Param1 to Param3 are not sent.
        /// </summary>
        public WeiXinEntitySend()
        {

        }

        /// <summary>
        /// 模板ID
        /// </summary>
        public string TemplateId
        {
            get;
            set;
        }
        /// <summary>
        /// 目标会话
        /// ToUser：[{
        ///  “value”:{0},
        ///  "color":"{1}"
        /// }]
        /// </summary>
        public string ToUser
        {
            get;
            set;
        }
        /// <summary>
        /// topColor 模板消息上端颜色
        /// </summary>
        public string TopColor
        {
            get;
            set;
        }
        /// <summary>
        /// 开头文字
        /// “first”:
        /// {
        ///   “value”:  {0},
        ///    "color":"{1}"
        /// }
        /// </summary>
        public string FirstStr
        {
            get;
            set;
        }
        /// <summary>
        /// 开头文字颜色
        /// </summary>
        public string FirstStr_Color
        {
            get;
            set;
        }
        /// <summary>
        /// KeyWord_1  
        /// keyword1:{
        ///  "value":"溜达快记",
        ///  "color":"{3}"
        /// },
        /// </summary>
        public string KeyWord_1
        {
            get;
            set;
        }
        public string KeyWord_1_Color
        {
            get;
            set;
        }

        /// <summary>
        /// KeyWord_2
        /// keyword2:{
        ///    "value":"一起嗨起来",
        ///    "color":"{4}"
        /// },
        /// </summary>
        public string KeyWord_2
        {
            get;
            set;
        }
        public string KeyWord_2_Color
        {
            get;
            set;
        }

        /// <summary>
        /// KeyWord_3
        /// keyword3:{
        ///    "value":"05月20日 18:00",
        ///    "color":"{5}"
        /// },
        /// </summary>
        public string KeyWord_3
        {
            get;
            set;
        }
        public string KeyWord_3_Color
        {
            get;
            set;
        }

        /// <summary>
        /// KeyWord_4
        /// keyword3:{
        ///    "value":"05月20日 18:00",
        ///    "color":"{5}"
        /// },
        /// </summary>
        public string KeyWord_4
        {
            get;
            set;
        }
        public string KeyWord_4_Color
        {
            get;
            set;
        }

        /// <summary>
        /// KeyWord_5
        /// keyword3:{
        ///    "value":"05月20日 18:00",
        ///    "color":"{5}"
        /// },
        /// </summary>
        public string KeyWord_5
        {
            get;
            set;
        }
        public string KeyWord_5_Color
        {
            get;
            set;
        }

        /// <summary>
        /// Remark 结尾描述
        /// remark:{
        ///   "value":"欢迎再次购买！",
        ///   "color":"{1}"
        /// }
        /// </summary>
        public string Remark
        {
            get;
            set;
        }
        public string Remark_Color
        {
            get;
            set;
        }

        /// <summary>
        /// Url 详情网址
        /// </summary>
        public string Url
        {
            get;
            set;
        }

        /// <summary>
        /// 小程序跳转网址
        /// </summary>
        public string MiniProgramUrl
        {
            get;
            set;
        }
        /// <summary>
        /// Paired with MiniProgramUrl as the miniprogram appid and pagepath of the message.
        /// </summary>
        public string MiniProgramAppId
        {
            get;
            set;
        }

        public string Param1
        {
            get;
            set;
        }
        public string Param2
        {
            get;
            set;
        }
        public string Param3
        {
            get;
            set;
        }

        /// <summary>
        /// 单个推送的时候 用得着 
        /// </summary>
        public string OpenId
        {
            // Checked by SendMessageByEx. When it is empty the send is refused without calling the
            // API.
            get;
            set;
        }
    }
}
