using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 判断收到的报文类型
    /// 心跳包：ASCII，如 A100002L（类型A1 + 5位设备号 + L有线/C无线）
    /// CSQ/IMEI/ICCID：文本回复
    /// 其余为16进制文本帧：97 96 / 97 79 开头，第2-3个为设备号，第6个为设备类型(A1/A2/A3)
    /// 状态帧的长度按设备类型(DeviceStatusService.ToDeviceStatusEntity_A1/A2/A3)：A1 20个，A2 15个，A3 13个，最后一个为状态字节
    /// </summary>
    public static class RecvCheckService
    {
        public static bool IsCSQ(string recvMessage)
        {
            return RecvContainService.ContainCSQ(recvMessage);
        }

        public static bool IsIMEI(string recvMessage)
        {
            return RecvContainService.ContainIMEI(recvMessage);
        }

        public static bool IsICCID(string recvMessage)
        {
            return RecvContainService.ContainICCID(recvMessage);
        }

        /// <summary>
        /// 无线心跳包，如 A100002C
        /// </summary>
        public static bool IsWifiHeartBreakData(string recvMessage)
        {
            return IsHeartBreakData(recvMessage, "C");
        }

        /// <summary>
        /// 有线心跳包，如 A100002L
        /// </summary>
        public static bool IsLanHeartBreakData(string recvMessage)
        {
            return IsHeartBreakData(recvMessage, "L");
        }

        /// <summary>
        /// 状态帧：16进制帧，设备类型A1/A2/A3，长度与该类型的状态格式一致
        /// </summary>
        public static bool IsStatusData(string recvMessage)
        {
            // items[6] exists because GetFrameItems returns null for fewer than 7 items.
            List<string> items = GetFrameItems(recvMessage);
            if (items == null)
            {
                return false;
            }
            int length = 0;
            // An unknown device type leaves length at 0, which a 7+ item frame can never equal, so
            // the result is false.
            if (items[6].Equals("A1"))
            {
                length = 20;
            }
            else if (items[6].Equals("A2"))
            {
                length = 15;
            }
            else if (items[6].Equals("A3"))
            {
                length = 13;
            }
            return items.Count == length;
        }

        /// <summary>
        /// 工作类型回复：9个帧头 + 1个工作类型，最后一个为 A1(自动上传) 或 A2(应答模式)（见 CommandTextService）
        /// sendMessage 不为空时，回复的设备号须与指令一致
        /// </summary>
        public static bool IsWorkTypeData(string recvMessage, string sendMessage)
        {
            List<string> items = GetFrameItems(recvMessage);
            // 10 items means 9 header items plus the work type.
            if (items == null || items.Count != 10 || !IsSameDevice(recvMessage, sendMessage))
            {
                return false;
            }
            string last = items[items.Count - 1];
            // This compares against the enum names, i.e. the text "A1" or "A2".
            return last.Equals(SendTypeEnum.A1.ToString()) || last.Equals(SendTypeEnum.A2.ToString());
        }

        /// <summary>
        /// 时间值回复（周期、时长、自动下发间隔）：9个帧头 + 2个数值（见 CommandTextService），最后两个为数值
        /// sendMessage 不为空时，回复的设备号须与指令一致
        /// </summary>
        public static bool IsTimeData(string recvMessage, string sendMessage)
        {
            List<string> items = GetFrameItems(recvMessage);
            // Only the count and device are checked here, not the two values.
            return items != null && items.Count == 11 && IsSameDevice(recvMessage, sendMessage);
        }

        private static bool IsHeartBreakData(string recvMessage, string netType)
        {
            if (string.IsNullOrEmpty(recvMessage))
            {
                return false;
            }
            // The text is trimmed so trailing line breaks still match. The match is
            // case-sensitive: A + 6 digits + net type, e.g. "A100002L".
            return Regex.IsMatch(recvMessage.Trim(), "^A[0-9]{6}" + netType + "$");
        }

        /// <summary>
        /// 16进制帧的各项（97 96 / 97 79 开头，至少7项，每项为一个16进制字节），不是则为null
        /// </summary>
        private static List<string> GetFrameItems(string recvMessage)
        {
            if (string.IsNullOrEmpty(recvMessage))
            {
                return null;
            }
            // Upper-casing accepts lowercase hex and makes later comparisons against "A1", "97
            // 96", etc. work.
            string message = recvMessage.Trim().ToUpper();
            if (!message.StartsWith("97 96") && !message.StartsWith("97 79"))
            {
                return null;
            }
            List<string> items = UtilForList.ToList(message, " ");
            if (items == null || items.Count < 7)
            {
                return null;
            }
            foreach (string item in items)
            {
                // Every item must be exactly two hex digits, or the whole message is rejected.
                if (!Regex.IsMatch(item, "^[0-9A-F]{2}$"))
                {
                    return null;
                }
            }
            return items;
        }

        private static bool IsSameDevice(string recvMessage, string sendMessage)
        {
            // With no command to compare against, a reply from any device counts.
            if (string.IsNullOrEmpty(sendMessage))
            {
                return true;
            }
            List<string> items = GetFrameItems(sendMessage);
            // The device number comes from items 2 and 3 of the sent command.
            return items != null && RecvContainService.ContainDeviceIdHex(recvMessage, items[2] + items[3]);
        }
    }
}
