namespace RENBEDOR.Service.WELREDEX
{
    /// <summary>
    /// 发送消息实体类
    /// </summary>
    public class WelredexMessageSendEntity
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
        /// 项目消息Id
        /// </summary>
        public string ProMessageId { get; set; }

        /// <summary>
        /// 接收通知人userId
        /// </summary>
        public string RecUserId { get; set; }

        /// <summary>
        /// 是否发送消息成功
        /// </summary>
        public string IsSendSuccess { get; set; }

        /// <summary>
        /// 发送消息时间
        /// </summary>
        public string SendTime { get; set; }

        /// <summary>
        /// 是否已经读取
        /// </summary>
        public string IsRead { get; set; }

        /// <summary>
        /// 是否已经处理
        /// </summary>
        public string IsHandle { get; set; }

        /// <summary>
        /// 创建人Id
        /// </summary>
        public string CreateUserId { get; set; }
    }
}
