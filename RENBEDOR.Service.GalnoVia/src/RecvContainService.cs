/*
 * Answers yes/no questions about a received message: whether its third and fourth space-separated
 * tokens spell a given hex device id, and whether it contains CSQ, IMEI or ICCID in any letter
 * case. All methods are static and return false for null or empty input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.GalnoVia
{
    public class RecvContainService
    {
        public static bool ContainDeviceIdHex(string recvMessage, string deviceIdHex)
        {
            //情况一  A300 4D C1 W

            if (string.IsNullOrEmpty(recvMessage) || string.IsNullOrEmpty(deviceIdHex))
            {
                return false;
            }

            List<string> items = UtilForList.ToList(recvMessage, " ");
            if (items == null || items.Count < 4)
            {
                return false;
            }

            // Tokens 2 and 3 hold the id bytes, e.g. "97 96 A3 00 ..." gives "A300". Both sides
            // are upper-cased, so "a300" also matches; fewer than four tokens already returned
            // false.
            string deviceIdHex1 = items[2] + items[3];

            string deviceIdHex1_upper = deviceIdHex1.ToUpper();
            string deviceIdHex_upper = deviceIdHex.ToUpper();

            return deviceIdHex1_upper.Equals(deviceIdHex_upper);
        }

        public static bool ContainDeviceIdHexBlank(string recvMessage, string deviceIdHexBlank)
        {
            // The spaced id is compacted first, so "A3 00" is compared as "A300".
            string deviceIdHex = DeviceIdTransfer.GetDeviceIdHexBy(deviceIdHexBlank);
            return ContainDeviceIdHex(recvMessage, deviceIdHex);
        }

        /// <summary>
        /// 报文中是否包含CSQ
        /// </summary>
        public static bool ContainCSQ(string recvMessage)
        {
            if (string.IsNullOrEmpty(recvMessage)) { return false; }
            return recvMessage.ToUpper().Contains("CSQ");
        }
        /// <summary>
        /// 报文中是否包含IMEI
        /// </summary>
        public static bool ContainIMEI(string recvMessage)
        {
            if (string.IsNullOrEmpty(recvMessage)) { return false; }
            return recvMessage.ToUpper().Contains("IMEI");
        }
        /// <summary>
        /// 报文中是否包含ICCID
        /// </summary>
        public static bool ContainICCID(string recvMessage)
        {
            if (string.IsNullOrEmpty(recvMessage)) { return false; }
            return recvMessage.ToUpper().Contains("ICCID");
        }

    }
}
