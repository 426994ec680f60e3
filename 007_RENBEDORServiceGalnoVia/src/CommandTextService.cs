namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 发给设备的指令文本（16进制帧，格式同收到的报文：97 96 开头，第2-3个为设备号，第6个为设备类型）
    /// 各 GetStr_* 的帧内容尚未写入（issue 8），此前返回空串（不发送）
    /// </summary>
    public class CommandTextService
    {
        private static CommandTextService instance;
        public static CommandTextService GetInstance()
        {
            if (instance == null)
            {
                instance = new CommandTextService();
            }
            return instance;
        }

        /// <summary>
        /// 查看工作状态
        /// </summary>
        public string GetStr_SearchStatus(string deviceIdHex, DeviceTypeEnum deviceType)
        {
            return "";
        }

        /// <summary>
        /// 设置单个通道的开关
        /// </summary>
        public string GetStr_SetSinglePowerStatus(string deviceIdHex, DeviceTypeEnum deviceType, PowerTypeEnum powerType, int powerCount, bool status)
        {
            return "";
        }

        /// <summary>
        /// 新增/修改启用周期
        /// </summary>
        public string GetStr_SetPowerInterval(string deviceIdHex, DeviceTypeEnum deviceType, PowerTypeEnum powerType, int powerCount, int value)
        {
            return "";
        }

        /// <summary>
        /// 设置启动时长
        /// </summary>
        public string GetStr_SetPowerTime(string deviceIdHex, DeviceTypeEnum deviceType, PowerTypeEnum powerType, int powerCount, int value)
        {
            return "";
        }

        /// <summary>
        /// 新增/修改自动下发间隔
        /// </summary>
        public string GetStr_SetAutoSendInterval(string deviceIdHex, DeviceTypeEnum deviceType, int value)
        {
            return "";
        }

        /// <summary>
        /// 设置工作类型
        /// </summary>
        public string GetStr_SetWorkType(string deviceIdHex, DeviceTypeEnum deviceType, SendTypeEnum sendType)
        {
            return "";
        }

        /// <summary>
        /// 查看启用周期
        /// </summary>
        public string GetStr_SearchPowerInterval(string deviceIdHex, DeviceTypeEnum deviceType, PowerTypeEnum powerType, int powerCount)
        {
            return "";
        }

        /// <summary>
        /// 查看启用时长
        /// </summary>
        public string GetStr_SearchPowerTime(string deviceIdHex, DeviceTypeEnum deviceType, PowerTypeEnum powerType, int powerCount)
        {
            return "";
        }

        /// <summary>
        /// 查看自动下发间隔
        /// </summary>
        public string GetStr_SearchAutoSendInterval(string deviceIdHex, DeviceTypeEnum deviceType)
        {
            return "";
        }

        /// <summary>
        /// 查看工作类型
        /// </summary>
        public string GetStr_SearchWorkType(string deviceIdHex, DeviceTypeEnum deviceType)
        {
            return "";
        }

        /// <summary>
        /// 查看信号值
        /// </summary>
        public string GetStr_SearchCSQ()
        {
            return "";
        }

        /// <summary>
        /// 查看IMEI号
        /// </summary>
        public string GetStr_SearchIMEI()
        {
            return "";
        }

        /// <summary>
        /// 查看ICCID号
        /// </summary>
        public string GetStr_SearchICCID()
        {
            return "";
        }
    }
}
