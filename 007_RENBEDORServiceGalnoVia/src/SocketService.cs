namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 与设备的通讯：向设备(按16进制设备号)发送指令并取回复
    /// 设备经 DeviceStatic.serverIp:serverPort 连入；监听、连接的登记与收发尚未写入（issue 8），
    /// 此前没有设备连接，SendMessageByIdHex 一律返回空串（无回复），调用方按“无回复”处理
    /// </summary>
    public class SocketService
    {
        private static SocketService instance;
        public static SocketService GetInstance()
        {
            if (instance == null)
            {
                instance = new SocketService();
            }
            return instance;
        }

        /// <summary>
        /// 向设备发送指令，返回设备的回复；设备未连接时返回空串
        /// </summary>
        public string SendMessageByIdHex(string deviceIdHex, string command, DeviceMessageType messageType, string deviceType)
        {
            return "";
        }
    }
}
