/*
 * Converts between space-separated hex text and raw bytes, with uppercase two-digit pairs on
 * output, so "A3 00" and {0xA3, 0x00} convert into each other.
 */
using System;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.GalnoVia
{
    public class HexTransfer
    {

        public static byte[] StringToHexBytes(string str)
        {
            // Each token must be valid base-16 text for one byte, or Convert.ToByte throws, and
            // nothing here catches it.
            string[] strArray = str.Trim().Split(new char[] { ' ' });
            byte[] byteArray = new byte[strArray.Length];
            for (int index = 0; index < strArray.Length; ++index)
                byteArray[index] = Convert.ToByte(strArray[index], 16);
            return byteArray;
        }

        public static string HexBytesToString(byte[] array, int totalLength)
        {
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Only the first totalLength bytes are written; a length past the array end lands
                // in the catch and yields "".
                for (int index = 0; index < totalLength; ++index)
                {
                    stringBuilder.AppendFormat("{0:X2}", (object)array[index]);
                    if (index != totalLength - 1)
                        stringBuilder.Append(" ");
                }
                return stringBuilder.ToString();
            }
            catch (Exception ex)
            {
                return "";
            }
        }

    }
}
