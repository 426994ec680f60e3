/*
 * Sets out a job for a scheduler to run: doHandle keeps two runs from overlapping through
 * _isCanWork, and Start gets a token for the ZhiHuiQiaoLiang app, builds a template message for
 * each OpenId in its list with GetSendEntity and WeiXinTemplateBase, and sends each one with
 * SendMessageByEx. The token returned by each send is used for the next one. HandleSendOver runs
 * once, and only if at least one send succeeded.
 */
using System;
using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.WeiXin;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.WeiXin
{
    /// <summary>
    /// win 服务 示例 类
    /// </summary>
    public class WinServiceDemo
    {
        //调用方式： WinServiceDemo.GetInstance().doHandle(); //处理线程不重复
        #region 单例
        private static WinServiceDemo instance = null;
        /// <summary>
        /// Lock object for GetInstance, so callers on several threads still get a single instance.
        /// </summary>
        public static object obj = new object();

        public static WinServiceDemo GetInstance()
        {
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new WinServiceDemo();
                }

                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Filled by Start and passed to SendMessageByEx, so token refreshes during sending use the
        /// same app and database.
        /// </summary>
        private string connName = "";
        private string appId = "";
        private string appSecret = "";
        private string tokenTableName = "";

        public WinServiceDemo()
        {
        }

        //控制线程不重复
        private bool _isCanWork = true;
        public void doHandle()
        {
            // A call made while Start is still running returns at once. The finally block resets
            // the flag even when Start throws.
            if (_isCanWork)
            {
                try
                {
                    _isCanWork = false;
                    //开始任务
                    Start();
                }
                catch (Exception ex)
                {
                    //写 LOG
                    UtilForLog.Insert("WinServiceDemo 异常：" + ex.Message);
                }
                finally
                {
                    //更改状态
                    _isCanWork = true;
                }
            }
        }

        public void Start()
        {
            try
            {
                connName = CommonStatic.defaultDbName;
                appId = GongZhongHaoStatic.gzh_AppId_ZhiHuiQiaoLiang;
                appSecret = GongZhongHaoStatic.gzh_AppSecret_ZhiHuiQiaoLiang;

                // The token comes from the endpoint or the token table; if it is empty, the run
                // ends without sending.
                string accessToken = WeiXinServiceBase.GetInstance().GetAccessTokenEx(connName, appId, appSecret, GongZhongHaoStatic.tableName_GZH_Token);
                if (string.IsNullOrEmpty(accessToken))
                    return;

                // Carried across iterations, so a refresh made during one send is used for all
                // later ones.
                string newToken = accessToken;
                string returnMsg = string.Empty;
                int sendSuccessNum = 0;  //发送成功量

                List<string> bindOpenIdList = new List<string>();  //绑定 OpenId 列表

                for (int i = 0; i < bindOpenIdList.Count; i++)
                {
                    //获取 发送实体
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("OpenId", bindOpenIdList[i]);
                    // A null entity means it could not be built, and that recipient is skipped.
                    WeiXinEntitySend sendEntity = GetSendEntity(dic);
                    if(sendEntity == null)
                        continue;

                    //发送前 组装推送字符串 
                    string postJsonStr = WeiXinTemplateBase.GetInstance().GetSendDataStr(sendEntity);
                    //推送 
                    bool bResult = WeiXinServiceBase.GetInstance().SendMessageByEx(newToken, sendEntity.OpenId, postJsonStr, out returnMsg, out newToken, connName, appId, appSecret);
                    // Only successful sends are counted; failures have already been logged by
                    // SendMessageByEx after five attempts.
                    if (bResult)
                        sendSuccessNum++;
                }

                if (sendSuccessNum > 0)
                {
                    HandleSendOver();
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns a filled message entity, or null if any exception is thrown while building it.
        /// </summary>
        private WeiXinEntitySend GetSendEntity(Dictionary<string, string> dic)
        {
            try
            {
                #region 测试用 模板 
                // Top, first and keyword texts share one colour; the remark gets its own.
                string topColor = "#173177";
                string firstColor = topColor;
                string color_1 = topColor;
                string color_2 = topColor;
                string color_3 = topColor;
                string color_4 = topColor;
                string color_remark = "#CC3333";

                WeiXinEntitySend entity = new WeiXinEntitySend();

                // ToUser becomes the JSON recipient, while OpenId is what SendMessageByEx checks
                // for emptiness.
                entity.OpenId = dic["OpenId"];
                entity.ToUser = entity.OpenId;

                entity.TemplateId = "PnA9bZ3sFbAajfgJYWSfiXEUKLfHbVI-ya_QGrCgZJg";
                entity.Url = "";
                // Besides OpenId, dic must hold FackName, aaaa, bbbb, UserId and cccc; a missing
                // key throws, and the method returns null.
                entity.FirstStr = string.Format("您好，{0}，您报送的病害(编号:{1}){2}。", dic["FackName"], dic["aaaa"], dic["bbbb"]);
                entity.KeyWord_1 = "消息提醒";
                entity.KeyWord_2 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // GetSendDataStr writes only first, keyword1, keyword2 and remark, so KeyWord_3,
                // KeyWord_4 and their colours do not appear in the sent JSON.
                entity.KeyWord_3 = "";
                entity.KeyWord_4 = "";
                entity.Remark = "点击进入小程序，查看详情信息";

                //小程序 智慧桥隧
                entity.MiniProgramAppId = "YOUR_MINI_APPID_QIAOSUIWEIBAO";
                // The mini-program page receives UserId and DiseaseId as query parameters, taken
                // from dic as they are.
                entity.MiniProgramUrl = "/pages/MetroHistory/HistoryDiseaseDetailNew?UserId=" + dic["UserId"] + "&DiseaseId=" + dic["cccc"];

                entity.TopColor = topColor;
                entity.FirstStr_Color = firstColor;
                entity.KeyWord_1_Color = color_1;
                entity.KeyWord_2_Color = color_2;
                entity.KeyWord_3_Color = color_3;
                entity.KeyWord_4_Color = color_4;
                entity.Remark_Color = color_remark;
                #endregion

                return entity;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        private void HandleSendOver()
        {
        }

    }

}
