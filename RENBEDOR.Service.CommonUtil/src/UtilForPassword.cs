/*
 * Encodes and decodes stored passwords and checks an entered password against a stored one.
 * Encrypt and Decrypt are mirror pipelines: spaces are removed, then the text goes through
 * UtilForString's append and strip pair and UtilForSZ's EncryptTo64 and DecryptTo64 pair, each
 * called with an empty second argument. That is what lets CheckPasswrod decode the stored value
 * and compare plain text.
 */
using System;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForPassword
    {
        /// <summary>
        /// 密码加密
        /// </summary>
        /// <param name="pwdStr"></param>
        /// <returns></returns>
        public static string Encrypt(string pwdStr)
        {
            if (string.IsNullOrEmpty(pwdStr)) { return ""; }
            pwdStr = pwdStr.Replace(" ", "");
            pwdStr = UtilForString.GetStrAppend(pwdStr, 1, 1);

            return UtilForSZ.EncryptTo64(pwdStr ?? "", "");
        }

        /// <summary>
        /// 密码解密
        /// </summary>
        /// <param name="pwdStrEncrypt"></param>
        /// <returns></returns>
        public static string Decrypt(string pwdStrEncrypt)
        {
            try
            {
                if (string.IsNullOrEmpty(pwdStrEncrypt)) { return ""; }

                pwdStrEncrypt = pwdStrEncrypt.Replace(" ", "");
                // Any exception from decoding or stripping is caught below, so a stored value that
                // cannot be decoded yields "" instead of throwing.
                string pwdStr = UtilForSZ.DecryptTo64(pwdStrEncrypt, "");
                return UtilForString.GetStrWithoutAppend(pwdStr, 1, 1);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 密码的校验
        /// </summary>
        /// <param name="pwdStr">正常输入的密码字符</param>
        /// <param name="pwdStrEncrypt">需要比较的密码字符(已加密)</param>
        /// <returns></returns>
        public static bool CheckPasswrod(string pwdStr, string pwdStrEncrypt)
        {
            string tempStr = Decrypt(pwdStrEncrypt);
            // pwdStr must not be null. Its spaces are removed before the comparison, matching the
            // space removal Encrypt does before encoding.
            return pwdStr.Replace(" ", "").Equals(tempStr);
        }
    }
}
