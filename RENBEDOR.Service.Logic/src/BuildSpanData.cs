/*
 * Generates the two-digit numbers whose span, the absolute difference of the two digits, is in a
 * wanted set. The string overload parses either a single integer or a semicolon-separated list and
 * passes the values on to the list overload.
 */
using System.Collections.Generic;
using System.Text;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class BuildSpanData
    {
        private static BuildSpanData instance;

        public static BuildSpanData GetInstance()
        {
            if (instance == null)
                instance = new BuildSpanData();

            return instance;
        }

        /// <summary>
        /// Checks all 100 pairs in ascending order. Example: span {0} gives 00 11 … 99 (10
        /// numbers), and span {9} gives only 09 and 90.
        /// </summary>
        public string BuildNumber(List<int> array, out int numberCount)
        {
            int sum = 0;
            numberCount = 0;
            StringBuilder builder = new StringBuilder();
            for (int one = 0; one < 10; one++)
            {
                for (int two = 0; two < 10; two++)
                {
                    sum = (one > two ? (one - two) : (two - one));
                    if (array.Contains(sum))
                    {
                        builder.Append(one.ToString() + two.ToString() + " ");
                        numberCount++;
                    }
                }
            }

            return builder.ToString();
        }

        public string BuildNumber(string targetStr, out int numberCount)
        {
            numberCount = 0;
            // Null or empty text returns null, while text that does not parse yields an empty list
            // and so an empty string with count 0.
            if (string.IsNullOrEmpty(targetStr))
                return null;

            List<int> list = new List<int>();
            int i = 0;
            if (targetStr.IndexOf(";") < 0)
            {
                if (int.TryParse(targetStr, out i))
                    list.Add(int.Parse(targetStr));
            }
            else
            {
                string[] array = targetStr.Split(new string[] { ";" }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < array.Length; j++)
                {
                    // Entries that fail to parse are dropped, so "1;x;3" uses spans 1 and 3.
                    if (string.IsNullOrEmpty(array[j]))
                        continue;

                    if (int.TryParse(array[j], out i))
                        list.Add(int.Parse(array[j]));
                }
            }

            return BuildNumber(list, out numberCount);
        }
    }
}
