using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System.Web;


namespace RENBEDOR.Service.WELREDEX
{
    #region 消息通知

    /// <summary>
    /// 消息类型
    /// </summary>
    public enum MessageTypeEnum
    {
        /// <summary>
        /// 日常记录
        /// </summary>
        OperateLog = 0,

        /// <summary>
        /// 外发通知
        /// </summary>
        TalkOut = 1,

        /// <summary>
        /// 接收通知
        /// </summary>
        TalkIn = 2,

        /// <summary>
        /// 定时提醒
        /// </summary>
        TargetTimeSend = 3,

        /// <summary>
        /// 附件上传
        /// </summary>
        UploadFile = 4,

        /// <summary>
        /// 项目删除
        /// </summary>
        DeleteProject = 5,
    }
    #endregion
}
