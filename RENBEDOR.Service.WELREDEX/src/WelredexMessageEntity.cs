using System;

namespace RENBEDOR.Service.WELREDEX
{
    #region 消息实体类
    /// <summary>
    /// Plain data holder for a project message; the numbered and long remark fields have no fixed
    /// meaning here. OpenSendMessage, MessageType and CreateTime are nullable so that "not set" can
    /// be told apart from false, the first enum value, or a real time.
    /// </summary>
    public class WelredexMessageEntity
    {
        /// <summary>
        /// 键id
        /// </summary>
        public int KeyId { get; set; }

        /// <summary>
        /// 项目id
        /// </summary>
        public string ProId { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProName { get; set; }

        /// <summary>
        /// 消息标题
        /// </summary>
        public string MessageTitle { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string MessageContent { get; set; }

        /// <summary>
        /// 消息内容-短
        /// </summary>
        public string MessageContentShort { get; set; }

        /// <summary>
        /// 消息备用1
        /// </summary>
        public string MessageRemark_1 { get; set; }

        /// <summary>
        /// 消息备用2
        /// </summary>
        public string MessageRemark_2 { get; set; }

        /// <summary>
        /// 消息备用3
        /// </summary>
        public string MessageRemark_3 { get; set; }

        /// <summary>
        /// 消息备用4
        /// </summary>
        public string MessageRemark_4 { get; set; }

        /// <summary>
        /// 消息备用5
        /// </summary>
        public string MessageRemark_5 { get; set; }

        /// <summary>
        /// 消息备用6
        /// </summary>
        public string MessageRemark_6 { get; set; }

        /// <summary>
        /// 消息备用长文本
        /// </summary>
        public string MessageRemark_Long { get; set; }

        /// <summary>
        /// 是否开启发送消息
        /// </summary>
        public bool? OpenSendMessage { get; set; }

        /// <summary>
        /// 消息类型
        /// </summary>
        public MessageTypeEnum? MessageType { get; set; }

        /// <summary>
        /// 创建人id
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 接收人Id
        /// </summary>
        public string RecUserId { get; set; }

        /// <summary>
        /// 项目时间
        /// </summary>
        public string RecTargetTime { get; set; }
    }
    #endregion
}
