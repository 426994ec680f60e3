/*
 * Base for the device-side services. It sends the inherited SQL helpers to the device database
 * connection and adds parameterized query and count variants. It also offers shared helpers to
 * read device parameters from a request, split status bytes into bits, compare sent and received
 * frames, and convert receive times. The parameterized query opens its own connection and returns
 * null on any error, and the count builds on it, so callers see null or 0 rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Web;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 设备服务基类：SQL走设备库(DeviceStatic.connName)，取设备参数，状态位与时间转换
    /// </summary>
    public class DeviceBaseService : BaseServiceEx
    {
        /// <summary>
        /// 接收时间(特殊)格式，同 CommandRecvEntity.RecvTimeSpecial
        /// </summary>
        private const string timeSpecialFormat = "yyyy-MM-dd-HH-mm-ss.ffffff";

        #region 设备库
        /// <summary>
        /// These overrides send every unparameterized call through DbEntry with
        /// DeviceStatic.connName, so subclasses reach the device database without naming it.
        /// </summary>
        public override DataTable SearchBySql(string sql)
        {
            return DbEntry.GetDataTable(sql, DeviceStatic.connName);
        }

        public override int ExecuteBySql(string sql)
        {
            return DbEntry.ExecuteNonQuery(sql, DeviceStatic.connName);
        }

        public override int ExecuteScalarIntBySql(string sql)
        {
            return DbEntry.ExecuteScalarInt(sql, DeviceStatic.connName);
        }

        /// <summary>
        /// 带参数的查询：SQL中写 @p0、@p1…，values 依次作为命令参数传入，不拼进SQL；出错返回null
        /// </summary>
        public DataTable SearchBySql(string sql, params object[] values)
        {
            try
            {
                using (DbConnection conn = DbFactory.GetDBHelper(DeviceStatic.connName).GetConnetion(DeviceStatic.connName))
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // Parameter i is named "@p" + i, so the SQL must refer to the values by those
                    // names, in the order they are given.
                    for (int i = 0; i < values.Length; i++)
                    {
                        DbParameter param = cmd.CreateParameter();
                        param.ParameterName = "@p" + i;
                        param.Value = values[i];
                        cmd.Parameters.Add(param);
                    }
                    // The adapter comes from the connection's own provider factory, so it matches
                    // whatever database DeviceStatic.connName points to. Fill opens the closed
                    // connection itself and closes it again afterwards.
                    DbDataAdapter ada = DbProviderFactories.GetFactory(conn).CreateDataAdapter();
                    ada.SelectCommand = cmd;
                    DataTable table = new DataTable();
                    ada.Fill(table);
                    return table;
                }
            }
            catch (Exception)
            {
                // Any failure, from opening the connection to filling the table, returns null.
                // ExecuteScalarIntBySql turns that null into 0.
                return null;
            }
        }

        /// <summary>
        /// 带参数的计数：同 SearchBySql(sql, values)，取第一行第一列，没有或无法转换时为0
        /// </summary>
        public int ExecuteScalarIntBySql(string sql, params object[] values)
        {
            DataTable table = SearchBySql(sql, values);
            // Example: a count query that returns one row holding 5 gives 5. A null table or an
            // empty result gives 0.
            return table == null || table.Rows.Count == 0 ? 0 : UtilForParse.ToInt(table.Rows[0][0], 0);
        }
        #endregion

        #region 设备参数
        /// <summary>
        /// 取设备参数：先取小驼峰名(deviceKeyId)，没有再取大驼峰名(DeviceKeyId，扫码时小程序传的格式)
        /// </summary>
        private string GetDeviceParam(HttpContext context, JObject jsonObj, string paramName)
        {
            string val = GetParamVal(context, jsonObj, paramName);
            if (string.IsNullOrEmpty(val))
            {
                // The fallback upper-cases only the first letter, e.g. "deviceKeyId" becomes
                // "DeviceKeyId". It runs only when the first lookup gives null or empty.
                val = GetParamVal(context, jsonObj, char.ToUpper(paramName[0]) + paramName.Substring(1));
            }
            return val;
        }

        public string GetDeviceBarCode(HttpContext context, JObject jsonObj)
        {
            return GetDeviceParam(context, jsonObj, "barCode");
        }

        public string GetDeviceId(HttpContext context, JObject jsonObj)
        {
            return GetDeviceParam(context, jsonObj, "deviceId");
        }

        public string GetDeviceIdHex(HttpContext context, JObject jsonObj)
        {
            return GetDeviceParam(context, jsonObj, "deviceIdHex");
        }

        public string GetDeviceKeyId(HttpContext context, JObject jsonObj)
        {
            return GetDeviceParam(context, jsonObj, "deviceKeyId");
        }

        public string GetDeviceType(HttpContext context, JObject jsonObj)
        {
            return GetDeviceParam(context, jsonObj, "deviceType");
        }

        /// <summary>
        /// A1/A2/A3 转为枚举，其他按A1
        /// </summary>
        public DeviceTypeEnum GetDeviceTypeEnum(string deviceType)
        {
            DeviceTypeEnum typeEnum;
            // The input is trimmed and upper-cased before parsing, so " a2 " maps to A2. Null,
            // empty or unparsable text falls back to A1.
            if (!string.IsNullOrEmpty(deviceType) && Enum.TryParse(deviceType.Trim().ToUpper(), out typeEnum))
            {
                return typeEnum;
            }
            return DeviceTypeEnum.A1;
        }
        #endregion

        #region 状态位
        /// <summary>
        /// 16进制字节转为各位的值，高位在前：如 "0B",8 -> 0,0,0,0,1,0,1,1
        /// </summary>
        public List<int> GetAc(string hexByte, int bitCount)
        {
            // Example "0B", 8: the value 11 is "1011" in binary, padded to "00001011", which gives
            // 0,0,0,0,1,0,1,1. When the value needs more than bitCount bits, Substring keeps only
            // the lowest ones, e.g. "FF", 4 gives 1,1,1,1.
            string bits = Convert.ToString(UtilForParse16.To_10(hexByte), 2).PadLeft(bitCount, '0');
            List<int> list = new List<int>();
            foreach (char c in bits.Substring(bits.Length - bitCount))
            {
                list.Add(c == '1' ? 1 : 0);
            }
            return list;
        }

        /// <summary>
        /// 发送的指令与收到的回复是否一致（去掉空格、不分大小写）
        /// </summary>
        public bool SendIsEqualRecv(string sendMessage, string recvMessage)
        {
            if (string.IsNullOrEmpty(sendMessage) || string.IsNullOrEmpty(recvMessage))
            {
                return false;
            }
            // Only the received text is trimmed before both sides are formatted without spaces.
            // Null or empty on either side is never a match.
            return DeviceIdTransfer.FormatCmdStr(sendMessage, false).Equals(DeviceIdTransfer.FormatCmdStr(recvMessage.Trim(), false), StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region 时间
        /// <summary>
        /// 当前时间(特殊格式)：yyyy-MM-dd-HH-mm-ss.ffffff，状态表与心跳表的receive_time
        /// </summary>
        public string GetCurrTime()
        {
            // Uses local time with microsecond digits, the same pattern that ToDateTime parses
            // back.
            return DateTime.Now.ToString(timeSpecialFormat);
        }

        /// <summary>
        /// 特殊格式的时间转为 yyyy-MM-dd HH:mm:ss，无法转换时原样返回
        /// </summary>
        public string ToDateTime(string timeStr)
        {
            if (string.IsNullOrEmpty(timeStr))
            {
                return "";
            }
            DateTime time;
            // Both the microsecond form and the plain-seconds form are accepted. Anything else is
            // returned unchanged, and null or empty becomes an empty string.
            string[] formats = { timeSpecialFormat, "yyyy-MM-dd-HH-mm-ss" };
            if (DateTime.TryParseExact(timeStr, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                return time.ToString("yyyy-MM-dd HH:mm:ss");
            }
            return timeStr;
        }
        #endregion
    }
}
