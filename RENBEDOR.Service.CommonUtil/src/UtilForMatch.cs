/*
 * Two quick string tests with no parsing: one for a long letter-and-digit run, one for
 * magnet-style text containing an equals sign.
 */
using System.Text.RegularExpressions;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForMatch
    {
        public static bool IsTorrent(string str)
        {
            if (string.IsNullOrEmpty(str))
                return false;

            // Unanchored, so any run of 35 or more ASCII letters or digits anywhere in the string
            // matches.
            string match = "[a-zA-Z0-9]{35,60}";
            return Regex.IsMatch(str, match);
        }

        public static bool IsThunderLink(string str)
        {
            if (string.IsNullOrEmpty(str))
                return false;

            string tempStr = str.ToLower();
            if (tempStr.StartsWith("magnet") && tempStr.Contains("="))
                return true;
            else
                return false;
        }
    }
}
