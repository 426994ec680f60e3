/*
 * Converts strings to and from Base64 over their UTF-8 bytes; null or empty input gives "" in both
 * directions.
 */
using System;
using System.Text;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// Base64 编码（UTF-8）
    /// </summary>
    public static class UtilForBase64
    {
        /// <summary>
        /// 字符串转为 Base64
        /// </summary>
        public static string Encrypt(string str)
        {
            if (string.IsNullOrEmpty(str))
                return "";
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }

        /// <summary>
        /// Base64 转回字符串
        /// </summary>
        public static string Decrypt(string str)
        {
            if (string.IsNullOrEmpty(str))
                return "";
            // Convert.FromBase64String throws FormatException on text that is not valid Base64.
            return Encoding.UTF8.GetString(Convert.FromBase64String(str));
        }
    }
}
