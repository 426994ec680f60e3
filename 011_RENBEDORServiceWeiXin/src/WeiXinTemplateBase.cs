using System;

namespace RENBEDOR.Service.WeiXin
{
    /// <summary>
    /// 微信模板推送操作类
    /// </summary>
    public class WeiXinTemplateBase
    {
        private static WeiXinTemplateBase instance;
        public static WeiXinTemplateBase GetInstance()
        {
            if (instance == null)
                instance = new WeiXinTemplateBase();

            return instance;
        }

        public WeiXinTemplateBase()
        {

        }

        /// <summary>
        /// 组装 Json 字符串
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public string GetSendDataStr(WeiXinEntitySend entity)
        {
            try
            {          
                // Builds JSON with single quotes, and doubled braces escape string.Format. Values
                // are inserted as they are, so a quote inside a value changes the JSON. Only
                // first, keyword1, keyword2 and remark are emitted; placeholders 12 and 13 fill
                // miniprogram.
                string jsonStr = string.Format(" {{  'touser':'{0}',  'template_id':'{1}',  'url':'{2}',  'miniprogram':{{'appid':'{12}','pagepath':'{13}'}}, 'topcolor':'{3}',  'data':  \t{{  \t\t'first':   \t\t{{  \t\t\t'value':'{4}',  \t\t\t'color':'{5}'  \t\t}},  \t\t'keyword1':  \t\t{{  \t\t\t'value':'{6}',  \t\t\t'color':'{7}'  \t\t}},  \t\t'keyword2':   \t\t{{  \t\t\t'value':'{8}',  \t\t\t'color':'{9}'  \t\t}},  \t\t'remark':  \t\t{{  \t\t\t'value':'{10}',  \t\t\t'color':'{11}'  \t\t}}  \t}}  }} "
                    , entity.ToUser
                    , entity.TemplateId
                    , entity.Url
                    , entity.TopColor
                    , entity.FirstStr
                    , entity.FirstStr_Color
                    , entity.KeyWord_1
                    , entity.KeyWord_1_Color
                    , entity.KeyWord_2
                    , entity.KeyWord_2_Color
                    , entity.Remark
                    , entity.Remark_Color
                    , entity.MiniProgramAppId
                    , entity.MiniProgramUrl);

                return jsonStr;
            }
            catch (Exception ex)
            {
                return "";
            }
        }
    }
}
