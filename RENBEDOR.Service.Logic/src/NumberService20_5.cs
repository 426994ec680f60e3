/*
 * Derives a five-digit string from drawn numbers. The first 20 values are summed in groups of
 * four, and the last digit of each group's sum becomes one digit of the result. The string and
 * list overloads convert their input to integers first and then apply the same grouping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.Logic
{
    public class NumberService20_5
    {

        private static NumberService20_5 instance;

        public static NumberService20_5 GetInstance()
        {
            if (instance == null)
                instance = new NumberService20_5();
            return instance;
        }



        public string GetNumberForArray(List<string> strList)
        {
            List<int> intList = UtilForList.ToList<string, int>(strList,false);


            return GetNumberForArray(intList);
        }

        /// <summary>
        /// Needs at least 20 values, or indexing throws, and values past the 20th are ignored. For
        /// example, 1, 2, 3, 4 sum to 10 and give 0, and 5, 6, 7, 8 sum to 26 and give 6, so the
        /// result starts '06'.
        /// </summary>
        public string GetNumberForArray(List<int> intList)
        {
            //头部5位

            int signalNum = 0;
            int signalIndex = 0;
            string arrayStr = string.Empty;
            for (int index = 0; index < 5; index++)
            {
                signalNum = 0;
                signalIndex = (4 * index);

                signalNum += intList[signalIndex];
                signalNum += intList[signalIndex + 1];
                signalNum += intList[signalIndex + 2];
                signalNum += intList[signalIndex + 3];

                signalNum = signalNum % 10;

                arrayStr += signalNum.ToString();
            }



            return arrayStr;
        }

        /// <summary>
        /// 传入一个,以空格分开的,2位数字的列表,1-80数字列表
        /// </summary>
        public string GetNumberForArray(string arrayStr, string splitStr = " ")
        {
            // Null or empty input returns null rather than a string.
            if (string.IsNullOrEmpty(arrayStr))
                return null;

            //分割
            if (arrayStr.IndexOf(",") > 0)
                arrayStr = arrayStr.Replace(",", " ");
            // Commas and semicolons become spaces, which lines up only with the default splitStr.
            // A separator found only at position 0 is left in place because the check is > 0.
            if (arrayStr.IndexOf(";") > 0)
                arrayStr = arrayStr.Replace(";", " ");


            // Repeats the grouping of the list overload directly instead of calling it.
            List<int> intList = UtilForList.ToList<int>(arrayStr, splitStr, true);



            //头部5位

            int signalNum = 0;
            int signalIndex = 0;
            string numStr = string.Empty;
            for (int index = 0; index < 5; index++)
            {
                signalNum = 0;
                signalIndex = (4 * index);

                signalNum += intList[signalIndex];
                signalNum += intList[signalIndex + 1];
                signalNum += intList[signalIndex + 2];
                signalNum += intList[signalIndex + 3];

                signalNum = signalNum % 10;

                numStr += signalNum.ToString();
            }
            return numStr;
        }



    }
}
