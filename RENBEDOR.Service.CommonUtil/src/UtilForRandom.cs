/*
 * Builds an ID by joining a prefix, the current time via FormatTime, a random number from
 * UtilForString and an index, e.g. "ID" + yyyyMMddHHmmss + number + "1".
 */
using System;
using System.Security.Cryptography;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForRandom
    {
        /// <summary>
        /// 得到随机唯一ID
        /// </summary>
        public static string GetRandomID(string prefixStr = "ID", DateType dateType = DateType._Str_All, int? index = null)
        {
            prefixStr = string.IsNullOrEmpty(prefixStr) ? "ID" : prefixStr;
            // A dateType that FormatTime doesn't handle yields null, which string.Format writes as
            // nothing.
            string nowStr = UtilForDateTime.FormatTime(DateTime.Now, dateType, null);
            int rNum = UtilForString.GetRandomInt(10001, 99999);
            int rIndex = index.HasValue ? index.Value : 1;
            return string.Format("{0}{1}{2}{3}", prefixStr, nowStr, rNum, rIndex);
        }
    }
}
