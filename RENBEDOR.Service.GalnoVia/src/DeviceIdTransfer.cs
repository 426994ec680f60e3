/*
 * Normalises device numbers between three forms: a decimal string left-padded to five digits, a
 * compact uppercase hex string, and the same hex split into two-character groups. The hex helpers
 * all go through FormatCmdStr, which strips spaces first and, when asked, puts one back after
 * every second character. The decimal helpers strip spaces, convert through the shared
 * UtilForParse classes and pad the result. Every method is static and keeps no state, and a null
 * or empty input gives "" rather than an exception.
 */
using System;
using System.Linq;
using System.Text;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.GalnoVia
{
    public class DeviceIdTransfer
    {
        /// <summary>
        /// 6位->5位
        /// </summary>
        public static string GetDeviceId_10_Standard(string deviceId)
        {
            //如果为空
            if (string.IsNullOrEmpty(deviceId))
            {
                return "";
            }

            //去掉空格
            deviceId = deviceId.Replace(" ", "");

            //如果恰好5位,则正常返回
            if (deviceId.Length == 5)
            {
                // Only shorter ids get padded below, e.g. "123" becomes "00123"; an id longer than
                // five characters also reaches PadLeft, which leaves it unchanged.
                return deviceId;
            }

            //前补零
            return deviceId.PadLeft(5, '0');
        }

        /// <summary>
        /// 通过16进制的deviceId获取10进制的deviceId
        /// </summary>
        public static string GetDeviceId_10(string deviceIdHex)
        {
            //如果为空
            if (string.IsNullOrEmpty(deviceIdHex))
            {
                return "";
            }

            //去掉空格
            deviceIdHex = deviceIdHex.Replace(" ", "");

            // The conversion through UtilForParse16.To_10 has no try/catch around it here, so text
            // it cannot handle raises to the caller.
            int deviceId10 = UtilForParse16.To_10(deviceIdHex);
            string deviceId10_bak = deviceId10.ToString();

            // Results of five or more digits are returned as produced; shorter ones are padded,
            // e.g. 300 becomes "00300".
            if (deviceId10_bak.Length >= 5)
            {
                return deviceId10_bak;
            }

            //前补零
            return deviceId10_bak.PadLeft(5, '0');
        }

        /// <summary>
        /// 通过16进制的deviceId获取10进制的deviceId
        /// </summary>
        public static string GetDeviceId_10_ByBlank(string deviceIdHexBlank)
        {
            // Spaces are removed first, e.g. "A3 00" becomes "A300", before the decimal
            // conversion.
            string deviceIdHex = FormatCmdStr(deviceIdHexBlank,false);
            return GetDeviceId_10(deviceIdHex);
        }

        /// <summary>
        /// 通过10进制的deviceId获取16进制的deviceId
        /// </summary>
        public static string GetDeviceIdHex(string deviceId_10)
        {
            //如果为空
            if (string.IsNullOrEmpty(deviceId_10))
            {
                return "";
            }

            //去掉空格
            deviceId_10 = deviceId_10.Replace(" ", "");

            //转int
            int device_id_10_int = -1;
            // Non-numeric text, or a value outside the int range, gives "" instead of a partial
            // conversion.
            if (!int.TryParse(deviceId_10, out device_id_10_int))
            {
                return "";
            }

            //转为16进制
            string deviceId_16 = UtilForParse10.To_16(device_id_10_int);

            //转为大写
            deviceId_16 = deviceId_16.ToUpper();

            //4位补全,暂不补后4位
            return deviceId_16.PadLeft(4, '0');
        }

        /// <summary>
        /// 通过10进制的deviceId获取16进制的带空格的deviceId
        /// </summary>
        public static string GetDeviceIdHexBlank(string deviceId_10)
        {
            // Chains the hex conversion with grouping; an unparsable decimal id gives "" at both
            // steps.
            string deviceIdHex = GetDeviceIdHex(deviceId_10);
            return DeviceIdTransfer.FormatCmdStr(deviceIdHex, true);
        }

        /// <summary>
        /// 通过带空格的16进制的deviceId获取16进制的deviceId
        /// </summary>
        public static string GetDeviceIdHexBy(string deviceIdHexBlank)
        {
            return DeviceIdTransfer.FormatCmdStr(deviceIdHexBlank, false);
        }

        /// <summary>
        /// 通过16进制的deviceId（无空格）获取16进制的带空格的deviceId
        /// </summary>
        public static string GetDeviceIdHexBlankBy(string deviceIdHex)
        {
            return DeviceIdTransfer.FormatCmdStr(deviceIdHex, true);
        }

        #region FormatCmdStr
        /// <summary>
        /// 给字符串添加或去掉空格
        /// ABCDEF12 -> AB CD EF 12
        /// AB CD EF 12 -> ABCDEF12
        /// 大写化
        /// </summary>
        public static string FormatCmdStr(string str, bool containBlankStr = true)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }

            //之前去掉空格
            str = str.Replace(" ", "");
            //如果不需要带空格
            if (!containBlankStr)
            {
                // The compact form is returned without upper-casing, so its case follows the
                // input.
                return str;
            }

            // Appends a space after every odd index, e.g. "a300" yields "a3 00 " and "a300b"
            // yields "a3 00 b" before trimming and upper-casing.
            StringBuilder strTemp = new StringBuilder();
            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                strTemp.Append(chars[i].ToString());
                if ((i % 2) != 0)
                {
                    strTemp.Append(" ");
                }
            }
            string result = strTemp.ToString();

            //如果最终字符串以空格结尾,则去掉空格
            if (result.EndsWith(" "))
            {
                // Even-length input always leaves one trailing space from the loop, which this
                // removes, so "a300" ends as "A3 00".
                result = result.Substring(0, result.Length-1) ;
            }
            
            //如果最终字符串不为空则返回，如果为空则返回空字符串
            if(!string.IsNullOrEmpty(result))
            {
                return result.ToUpper();
            }
            else
            {
                return "";
            }

        }
        #endregion
    }
}
