/*
 * Hashes a string's UTF-8 bytes with SHA1 and returns the digest as hex text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// SHA1 摘要（UTF-8）
    /// </summary>
    public static class UtilForSHA1
    {
        /// <summary>
        /// 字符串的 SHA1，40位大写十六进制
        /// </summary>
        public static string GetSHA1(string str)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                // Null is hashed as the empty string. Removing BitConverter's dashes turns the 20
                // bytes into 40 characters.
                byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }
    }
}
