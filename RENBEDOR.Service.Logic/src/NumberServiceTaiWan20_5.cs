/*
 * Same scheme as NumberService20_5 but with groups of three. Group k, for k from 1 to 5, sums the
 * values at indexes 3k to 3k+2, and the last digit of each sum forms one digit of the five-digit
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.Logic
{
    public class NumberServiceTaiWan20_5
    {

        private static NumberServiceTaiWan20_5 instance;

        public static NumberServiceTaiWan20_5 GetInstance()
        {
            if (instance == null)
                instance = new NumberServiceTaiWan20_5();
            return instance;
        }



        public string GetNumberForArray(List<string> strList)
        {

            List<int> intList = UtilForList.ToList<string, int>(strList,false);

            return  GetNumberForArray(intList);
        }

        /// <summary>
        /// Indexes 0 to 2 are never used, so the list needs at least 18 values. For example, if
        /// indexes 3, 4 and 5 hold 10, 20 and 5, they sum to 35 and give a first digit of 5.
        /// </summary>
        public string GetNumberForArray(List<int> intList)
        {
            //头部5位

            int signalNum = 0;
            int signalIndex = 0;
            string arrayStr = string.Empty;
            for (int index = 1; index <= 5; index++)
            {
                signalNum = 0;
                signalIndex = (index * 3);

                signalNum += intList[signalIndex];
                signalNum += intList[signalIndex + 1];
                signalNum += intList[signalIndex + 2];

                signalNum = signalNum % 10;

                arrayStr+=signalNum.ToString();


            }



            return arrayStr;
        }


        /// <summary>
        /// 传入一个,以空格分开的,2位数字的列表,1-80数字列表
        /// </summary>
        public string GetNumberForArray(string arrayStr, string splitStr = " ")
        {
            // Null or empty input returns null.
            if (string.IsNullOrEmpty(arrayStr))
                return null;

            //分割
            if (arrayStr.IndexOf(",") > 0)
                arrayStr = arrayStr.Replace(",", " ");
            // Commas and semicolons become spaces, which lines up only with the default splitStr,
            // and the > 0 check leaves a separator at position 0 in place.
            if (arrayStr.IndexOf(";") > 0)
                arrayStr = arrayStr.Replace(";", " ");


            // From here the grouping repeats the list overload rather than calling it.
            List<int> intList = UtilForList.ToList<int>(arrayStr, splitStr, true);



            //头部5位

            int signalNum = 0;
            int signalIndex = 0;
            string numStr = string.Empty;
            for (int index = 1; index <= 5; index++)
            {
                signalNum = 0;
                signalIndex = (index * 3);

                signalNum += intList[signalIndex];
                signalNum += intList[signalIndex + 1];
                signalNum += intList[signalIndex + 2];

                signalNum = signalNum % 10;

                numStr += signalNum.ToString();
            }
            return numStr;
        }



    }
}
