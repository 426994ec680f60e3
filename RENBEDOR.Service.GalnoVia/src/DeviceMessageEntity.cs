namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 设备消息(表 deviceMessage)
    /// </summary>
    public class DeviceMessageEntity
    {
        /// <summary>
        /// 申请人id
        /// </summary>
        public string ApplyUserId { get; set; }

        /// <summary>
        /// 创建人id
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 设备keyId
        /// </summary>
        public string DeviceKeyId { get; set; }

        /// <summary>
        /// 消息类型：apply、applyResult、lanConn、wifiConn、uiConn、uiUnConn…
        /// </summary>
        public string MessageType { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string MessageContent { get; set; }
    }
}
