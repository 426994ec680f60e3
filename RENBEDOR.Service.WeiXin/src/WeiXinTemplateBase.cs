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
                // have backslashes and quotes escaped before they are inserted, a single quote as
                // \u0027 so that the sender's swap of single for double quotes leaves it. Only
                // first, keyword1, keyword2 and remark are emitted; placeholders 12 and 13 fill
                // miniprogram.
                string jsonStr = string.Format(" {{  'touser':'{0}',  'template_id':'{1}',  'url':'{2}',  'miniprogram':{{'appid':'{12}','pagepath':'{13}'}}, 'topcolor':'{3}',  'data':  \t{{  \t\t'first':   \t\t{{  \t\t\t'value':'{4}',  \t\t\t'color':'{5}'  \t\t}},  \t\t'keyword1':  \t\t{{  \t\t\t'value':'{6}',  \t\t\t'color':'{7}'  \t\t}},  \t\t'keyword2':   \t\t{{  \t\t\t'value':'{8}',  \t\t\t'color':'{9}'  \t\t}},  \t\t'remark':  \t\t{{  \t\t\t'value':'{10}',  \t\t\t'color':'{11}'  \t\t}}  \t}}  }} "
                    , Esc(entity.ToUser)
                    , Esc(entity.TemplateId)
                    , Esc(entity.Url)
                    , Esc(entity.TopColor)
                    , Esc(entity.FirstStr)
                    , Esc(entity.FirstStr_Color)
                    , Esc(entity.KeyWord_1)
                    , Esc(entity.KeyWord_1_Color)
                    , Esc(entity.KeyWord_2)
                    , Esc(entity.KeyWord_2_Color)
                    , Esc(entity.Remark)
                    , Esc(entity.Remark_Color)
                    , Esc(entity.MiniProgramAppId)
                    , Esc(entity.MiniProgramUrl));

                return jsonStr;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        private static string Esc(object value)
        {
            if (value == null)
                return null;
            return value.ToString().Replace("\\", "\\\\").Replace("'", "\\u0027").Replace("\"", "\\\"");
        }
    }
}
