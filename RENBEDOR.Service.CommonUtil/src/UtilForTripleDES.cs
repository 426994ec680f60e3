/*
 * Encrypts text with Triple DES in ECB mode and returns Base64, and reverses it. The text is taken
 * as UTF-16 bytes (Encoding.Unicode) on both sides. The key string's ASCII bytes are used directly
 * as the key, so it must encode to 16 or 24 bytes or setting Key throws. The one-argument
 * overloads use the key from GetKey. Neither direction catches exceptions.
 */
using System;
using System.Security.Cryptography;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForTripleDES
    {
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Encrypt(string str)
        {
            return Encrypt(str, GetKey());
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Encrypt(string str, string key)
        {
            byte[] Input = System.Text.Encoding.Unicode.GetBytes(str);
            byte[] MD5Byte = System.Text.Encoding.ASCII.GetBytes(key);
            var DES = new TripleDESCryptoServiceProvider();
            // Padding stays at the provider default, PKCS7, which matches what Decrypt sets
            // explicitly. ECB mode uses no IV.
            DES.Key = MD5Byte;
            DES.Mode = CipherMode.ECB;
            ICryptoTransform DESEncrypt = DES.CreateEncryptor();
            return Convert.ToBase64String(DESEncrypt.TransformFinalBlock(Input, 0, Input.Length));
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Decrypt(string str)
        {
            return Decrypt(str, GetKey());
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Decrypt(string str, string key)
        {
            // Malformed Base64, a wrong key or bad padding throws to the caller. Null input throws
            // too.
            byte[] Input = Convert.FromBase64String(str);
            byte[] MD5Byte = System.Text.Encoding.ASCII.GetBytes(key);
            var DES = new TripleDESCryptoServiceProvider();
            DES.Key = MD5Byte;
            DES.Mode = CipherMode.ECB;
            DES.Padding = PaddingMode.PKCS7;
            ICryptoTransform DESDecrypt = DES.CreateDecryptor();
            return System.Text.Encoding.Unicode.GetString(DESDecrypt.TransformFinalBlock(Input, 0, Input.Length));
        }

        /// <summary>
        /// 获取密钥
        /// </summary>
        /// <returns></returns>
        private static string GetKey()
        {
            return "PLACEHOLDER_KEY!";
        }
    }
}
