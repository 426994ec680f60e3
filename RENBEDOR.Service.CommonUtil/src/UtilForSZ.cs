/*
 * Shifts every character of a string by a fixed offset and back, optionally passing the shifted
 * text through UtilForBase64. Encrypt adds GetNum1 minus GetNum2, which is 1090, to each char
 * code, and Decrypt subtracts it, so the pair round-trips. The To64 variants chain the shift with
 * UtilForBase64.Encrypt and UtilForBase64.Decrypt in mirrored order. Null or empty input and any
 * exception return defaultStr.
 */
using System;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 一元算法
    /// </summary>
    public static class UtilForSZ
    {
        public static string Encrypt(string str, string defaultStr = "")
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                    return defaultStr;
                string s = "";
                var num1 = GetNum1();
                var num2 = GetNum2();
                for (int i = 0; i < str.Length; i++)
                {
                    // Example: 'A' is 65, and 65 + 1209 − 119 = 1155, stored as U+0483. Sums above
                    // 65535 wrap in the char cast under unchecked arithmetic, and Decrypt's
                    // subtraction wraps them back.
                    var num = str[i] + num1 - num2;
                    s += (char)num;
                }
                return s;
            }
            catch (Exception)
            {
                return defaultStr;
            }
        }


        public static string EncryptTo64(string str, string defaultStr = "")
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                    return defaultStr;
                var str1 = Encrypt(str);
                return UtilForBase64.Encrypt(str1);
            }
            catch (Exception)
            {
                return defaultStr;
            }
        }

        public static string Decrypt(string str, string defaultStr = "")
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                    return defaultStr;
                string s = "";
                var num1 = GetNum1();
                var num2 = GetNum2();
                for (int i = 0; i < str.Length; i++)
                {
                    var num = str[i] - num1 + num2;
                    s += (char)num;
                }
                return s;
            }
            catch (Exception)
            {
                return defaultStr;
            }
        }

        public static string DecryptTo64(string str, string defaultStr = "")
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                    return defaultStr;
                var str1 = UtilForBase64.Decrypt(str);
                // defaultStr is passed on, so an empty decoded result also yields it.
                return Decrypt(str1, defaultStr);
            }
            catch (Exception)
            {
                return defaultStr;
            }
        }

        private static int GetNum1()
        {
            return 1209;
        }

        private static int GetNum2()
        {
            return 119;
        }
    }
}
