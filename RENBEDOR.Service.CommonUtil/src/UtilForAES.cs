/*
 * Encrypts text with AES (Rijndael) under a 32-character key and returns Base64, and turns such
 * Base64 back into text. Both directions shape the key the same way: GetSubString truncates it, it
 * is padded with spaces to 32 characters, and its ASCII bytes are taken. Both also use the same
 * fixed 16-byte IV from GetByteKeys. The one-argument overloads supply the key from GetKey.
 * Decrypt maps any failure to an empty string, while Encrypt lets exceptions escape.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// Aes加密解密
    /// </summary>
    public static class UtilForAES
    {
        public static string Encrypt(string str)
        {
            var key = GetKey();
            return Encrypt(str, key);
        }

        public static string Encrypt(string str, string key)
        {
            // Example: "secret" is 6 bytes, so it comes back whole and PadRight makes it "secret"
            // plus 26 spaces. A 40-character ASCII key is cut to 32. A null key throws from
            // Regex.IsMatch.
            key = GetSubString(key, 32, "");
            key = key.PadRight(32, ' ');

            var rm = new RijndaelManaged();
            // Substring guards against GetSubString returning more than 32 characters. ASCII gives
            // one byte per char, with non-ASCII chars becoming '?', so the key is 32 bytes.
            rm.Key = Encoding.ASCII.GetBytes(key.Substring(0, 32));
            rm.IV = GetByteKeys();

            // The block size, CBC mode and PKCS7 padding stay at their defaults, so the output is
            // the UTF-8 length rounded up to a multiple of 16.
            var cTransform = rm.CreateEncryptor();
            var toEncryptArray = Encoding.UTF8.GetBytes(str);

            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Convert.ToBase64String(resultArray);
        }

        public static string Decrypt(string str)
        {
            var key = GetKey();
            return Decrypt(str, key);
        }

        public static string Decrypt(string str, string key)
        {
            // Null or malformed Base64, a null key, a padding error from a wrong key or any other
            // exception all return string.Empty, the same result an encrypted empty string gives.
            try
            {
                key = GetSubString(key, 32, "");
                key = key.PadRight(32, ' ');
                var rm = new RijndaelManaged();

                rm.Key = Encoding.ASCII.GetBytes(key.Substring(0, 32));
                rm.IV = GetByteKeys();

                var cTransform = rm.CreateDecryptor();
                var toEncryptArray = Convert.FromBase64String(str);

                var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                return Encoding.UTF8.GetString(resultArray);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取密钥
        /// </summary>
        /// <returns></returns>
        private static string GetKey()
        {
            return "PLACEHOLDER_AES_KEY";
        }

        /// <summary>
        /// 获取向量
        /// </summary>
        private static byte[] GetByteKeys()
        {
            var byteKeys = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F };
            return byteKeys;
        }

        /// <summary>
        /// 取传入的字符串指定长度的部分字符串（汉字按双字节计算）
        /// </summary>
        /// <param name="sourceString">源字符串。</param>
        /// <param name="length">指定的长度（必须大于0）。</param>
        /// <returns>返回的部分字符串。</returns>
        private static string GetSubString(string sourceString, int length, string tailString)
        {
            return GetSubString(sourceString, 0, length, tailString);
        }
        /// <summary>
        /// 取传入的字符串指定长度的部分字符串（汉字按双字节计算，但只要有一个汉字被截断，程序就会自动将整个汉字删除）
        /// </summary>
        /// <param name="sourceString">源字符串。</param>
        /// <param name="startIndex">起始位置。</param>
        /// <param name="length">指定的长度（必须大于0）。</param>
        /// <returns>返回的部分字符串。</returns>
        private static string GetSubString(string sourceString, int startIndex, int length, string tailString)
        {
            string myResult = sourceString;
            // If any character lies in U+0800–U+4E00 or U+AC00–U+D7A3, the string is cut by
            // character count and tailString is not appended.
            if (System.Text.RegularExpressions.Regex.IsMatch(sourceString, "[\u0800-\u4e00]+") || System.Text.RegularExpressions.Regex.IsMatch(sourceString, "[\uac00-\ud7a3]+"))
            {
                if (startIndex >= sourceString.Length)
                {
                    return string.Empty;
                }
                else
                {
                    return sourceString.Substring(startIndex, ((length + startIndex) > sourceString.Length) ? (sourceString.Length - startIndex) : length);
                }
            }
            if (length > 0)
            {
                System.Text.Encoding ec = System.Text.Encoding.Default;
                byte[] rByte = ec.GetBytes(sourceString);
                if (rByte.Length > startIndex)
                {
                    // realLength is where copying stops: startIndex + length if the bytes run past
                    // it, otherwise the whole array, in which case length shrinks to what remains
                    // and the tail is dropped.
                    int realLength = rByte.Length;
                    if (rByte.Length > startIndex + length)
                    {
                        realLength = length + startIndex;
                    }
                    else
                    {
                        length = rByte.Length - startIndex;
                        tailString = "";
                    }
                    int wordNums = length;//这个长度是双字节实际长度   
                    int[] dzNum = new int[wordNums];
                    int num = 0;
                    // Runs of bytes above 127 are numbered 1,2,1,2, so 1 marks the first byte of a
                    // pair, while lower bytes reset to 0. dzNum is indexed by absolute i, which
                    // fits its size only with startIndex 0, as the three-argument overload passes.
                    for (int i = startIndex; i < realLength; i++)
                    {
                        if (rByte[i] > 127)
                        {
                            num++;
                            if (num == 3) num = 1;
                        }
                        else
                        {
                            num = 0;
                        }
                        dzNum[i] = num;
                    }

                    // If the cut ends on a first byte of a pair, one more byte is copied: with
                    // length 32 and byte 31 marked 1, 33 bytes are taken.
                    if ((rByte[realLength - 1] > 127) && (dzNum[length - 1] == 1))
                    {
                        length = length + 1;
                    }
                    byte[] newBytes = new byte[length];
                    Array.Copy(rByte, startIndex, newBytes, 0, length);
                    myResult = ec.GetString(newBytes);

                    myResult += tailString;
                    return myResult;

                }
                return string.Empty;
            }
            return string.Empty;
        }
    }
}
