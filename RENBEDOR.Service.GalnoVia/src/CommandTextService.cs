/*
 * Builds the text of commands sent to a device: binary frames written as space-separated hex
 * bytes, plus three plain-text AT commands. Each public builder only picks a function code, the
 * power-type byte, the channel and the data, and passes them to GetFrame. GetFrame pads the device
 * id, counts the data bytes and joins the fields in a fixed order. GetPowerTypeHex, GetByteHex and
 * GetValueHex turn enums and integers into hex fields. Apart from its lazily created single
 * instance, the class holds no state.
 */
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 发给设备的指令文本（16进制帧，格式同收到的报文）：
    /// 97 96 | 设备号2个 | 功能码 | 数据长度 | 设备类型(A1/A2/A3) | 开启方式(01交流/02直流) | 通道号 | 数据
    /// 设置指令，设备原样回复(SendIsEqualRecv)；查询指令，设备回复同一帧头，数据为数值(2个)或工作类型(A1/A2)；
    /// 查看状态，设备回复状态帧(数据见 DeviceStatusService.ToDeviceStatusEntity)
    /// CSQ/IMEI/ICCID 为文本AT指令，设备回复文本，如 +CSQ: 24,99
    /// </summary>
    public class CommandTextService
    {
        /// <summary>
        /// Created on the first GetInstance call and reused afterwards. The class has no other
        /// fields, so every builder depends only on its arguments.
        /// </summary>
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
            // A status query has no channel: power type "00", channel 0 and empty data, so the
            // length field counts zero bytes.
            return GetFrame(deviceIdHex, "01", deviceType, "00", 0, "");
        }

        /// <summary>
        /// 设置单个通道的开关
        /// </summary>
        public string GetStr_SetSinglePowerStatus(string deviceIdHex, DeviceTypeEnum deviceType, PowerTypeEnum powerType, int powerCount, bool status)
        {
            // One data byte: "01" switches the channel on, "00" switches it off.
            return GetFrame(deviceIdHex, "02", deviceType, GetPowerTypeHex(powerType), powerCount, status ? "01" : "00");
        }

        /// <summary>
        /// 新增/修改启用周期
        /// </summary>
        public string GetStr_SetPowerInterval(string deviceIdHex, DeviceTypeEnum deviceType, PowerTypeEnum powerType, int powerCount, int value)
        {
            return GetFrame(deviceIdHex, "03", deviceType, GetPowerTypeHex(powerType), powerCount, GetValueHex(value));
        }

        /// <summary>
        /// 设置启动时长
        /// </summary>
        public string GetStr_SetPowerTime(string deviceIdHex, DeviceTypeEnum deviceType, PowerTypeEnum powerType, int powerCount, int value)
        {
            return GetFrame(deviceIdHex, "04", deviceType, GetPowerTypeHex(powerType), powerCount, GetValueHex(value));
        }

        /// <summary>
        /// 新增/修改自动下发间隔
        /// </summary>
        public string GetStr_SetAutoSendInterval(string deviceIdHex, DeviceTypeEnum deviceType, int value)
        {
            return GetFrame(deviceIdHex, "05", deviceType, "00", 0, GetValueHex(value));
        }

        /// <summary>
        /// 设置工作类型
        /// </summary>
        public string GetStr_SetWorkType(string deviceIdHex, DeviceTypeEnum deviceType, SendTypeEnum sendType)
        {
            // The enum member name itself is written as the data text, so the name becomes the
            // data bytes of the frame.
            return GetFrame(deviceIdHex, "06", deviceType, "00", 0, sendType.ToString());
        }

        /// <summary>
        /// 查看启用周期
        /// </summary>
        public string GetStr_SearchPowerInterval(string deviceIdHex, DeviceTypeEnum deviceType, PowerTypeEnum powerType, int powerCount)
        {
            return GetFrame(deviceIdHex, "13", deviceType, GetPowerTypeHex(powerType), powerCount, "");
        }

        /// <summary>
        /// 查看启用时长
        /// </summary>
        public string GetStr_SearchPowerTime(string deviceIdHex, DeviceTypeEnum deviceType, PowerTypeEnum powerType, int powerCount)
        {
            return GetFrame(deviceIdHex, "14", deviceType, GetPowerTypeHex(powerType), powerCount, "");
        }

        /// <summary>
        /// 查看自动下发间隔
        /// </summary>
        public string GetStr_SearchAutoSendInterval(string deviceIdHex, DeviceTypeEnum deviceType)
        {
            return GetFrame(deviceIdHex, "15", deviceType, "00", 0, "");
        }

        /// <summary>
        /// 查看工作类型
        /// </summary>
        public string GetStr_SearchWorkType(string deviceIdHex, DeviceTypeEnum deviceType)
        {
            return GetFrame(deviceIdHex, "16", deviceType, "00", 0, "");
        }

        /// <summary>
        /// 查看信号值
        /// </summary>
        public string GetStr_SearchCSQ()
        {
            // AT commands are plain text ending in CR LF and do not go through GetFrame.
            return "AT+CSQ\r\n";
        }

        /// <summary>
        /// 查看IMEI号
        /// </summary>
        public string GetStr_SearchIMEI()
        {
            return "AT+IMEI\r\n";
        }

        /// <summary>
        /// 查看ICCID号
        /// </summary>
        public string GetStr_SearchICCID()
        {
            return "AT+ICCID\r\n";
        }

        /// <summary>
        /// 组帧：97 96 设备号 功能码 数据长度 设备类型 开启方式 通道号 数据
        /// </summary>
        private string GetFrame(string deviceIdHex, string funcCode, DeviceTypeEnum deviceType, string powerTypeHex, int powerCount, string data)
        {
            // dataLength is the number of space-separated tokens in the formatted data, so a
            // four-character value from GetValueHex counts as 2 once FormatCmdStr splits it into
            // byte pairs. Empty data gives 0 and no trailing data field.
            string dataBlank = DeviceIdTransfer.FormatCmdStr(data, true);
            int dataLength = string.IsNullOrEmpty(dataBlank) ? 0 : dataBlank.Split(' ').Length;
            // The field order is fixed: header 97 96, device id left-padded with zeros to four hex
            // digits (e.g. "12" becomes "0012"), function code, data length, device type name,
            // power type, channel, then data.
            string frame = "97 96 " + DeviceIdTransfer.GetDeviceIdHexBlankBy(deviceIdHex.PadLeft(4, '0')) + " " + funcCode + " " + GetByteHex(dataLength)
                + " " + deviceType.ToString() + " " + powerTypeHex + " " + GetByteHex(powerCount);
            return string.IsNullOrEmpty(dataBlank) ? frame : frame + " " + dataBlank;
        }

        /// <summary>
        /// 开启方式：01交流，02直流
        /// </summary>
        private string GetPowerTypeHex(PowerTypeEnum powerType)
        {
            return powerType == PowerTypeEnum.AC ? "01" : "02";
        }

        /// <summary>
        /// PadLeft only widens and never cuts, so a channel number or length above one byte makes
        /// the field wider instead of wrapping it.
        /// </summary>
        private string GetByteHex(int value)
        {
            return UtilForParse10.To_16(value).PadLeft(2, '0');
        }

        /// <summary>
        /// 数值(周期、时长、间隔)：2个字节，高位在前
        /// </summary>
        private string GetValueHex(int value)
        {
            // Four hex characters make two bytes, high byte first. As with GetByteHex, larger
            // values are not truncated.
            return UtilForParse10.To_16(value).PadLeft(4, '0');
        }
    }
}
