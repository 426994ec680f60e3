/*
 * Turns hexadecimal text into an int.
 */
using System;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 16进制转换
    /// </summary>
    public static class UtilForParse16
    {
        /// <summary>
        /// 16进制字符串转为10进制整数（可带空格，如 "00 64"），无效时返回0
        /// </summary>
        public static int To_10(string str)
        {
            if (string.IsNullOrEmpty(str))
                return 0;
            try
            {
                // Spaces are removed first, so "00 64" becomes "0064", which is 100. Eight digits
                // with the top bit set come out negative, e.g. "FFFFFFFF" gives -1. Longer values
                // overflow and are caught.
                return Convert.ToInt32(str.Replace(" ", ""), 16);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
