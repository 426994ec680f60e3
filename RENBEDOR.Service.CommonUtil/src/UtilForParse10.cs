using System;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 10进制转换
    /// </summary>
    public static class UtilForParse10
    {
        /// <summary>
        /// 10进制整数转为16进制字符串（大写，不补位），如 2 -> "2"，255 -> "FF"
        /// </summary>
        public static string To_16(int val)
        {
            return Convert.ToString(val, 16).ToUpper();
        }
    }
}
