/*
 * Interleaves each character of the text with a one-character entry from a fixed 16-entry list,
 * cycling through the list, and passes the result to UtilForBase64.Encrypt. Decrypt undoes
 * UtilForBase64 and keeps every even-index character. Null or empty input returns "".
 */
using System.Collections.Generic;
using System.Text;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForZM
    {
        public static string Encrypt(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            var keyList = GetKeyList();

            var chars = str.ToCharArray();
            int index = 0;
            var sb = new StringBuilder();
            for (int i = 0; i < chars.Length; i++)
            {
                // Example: "abc" becomes 'a', keyList[0], 'b', keyList[1], 'c', keyList[2]. After
                // the 16th character, index returns to 0.
                sb.AppendFormat("{0}{1}", chars[i], keyList[index]);
                if (index < keyList.Count - 1)
                    index++;
                else
                    index = 0;
            }

            return UtilForBase64.Encrypt(sb.ToString());
        }

        public static string Decrypt(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            var str2 = UtilForBase64.Decrypt(str);

            var chars = str2.ToCharArray();
            var sb = new StringBuilder();
            for (int i = 0; i < chars.Length; i++)
            {
                // Odd positions hold list entries, which works only because each entry is exactly
                // one character.
                if (i % 2 != 0)
                {
                    continue;
                }

                sb.Append(chars[i]);
            }

            return sb.ToString();
        }

        private static List<string> GetKeyList()
        {
            return new List<string> { "P", "L", "A", "C", "E", "H", "O", "L", "D", "E", "R", "0", "0", "0", "0", "0" };
        }
    }
}
