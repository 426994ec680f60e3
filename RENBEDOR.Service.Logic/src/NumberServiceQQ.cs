/*
 * Builds a five-character result from a number string: one leading digit derived from
 * ContainSumValue, then the string's last four characters.
 */
using System;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    public class NumberServiceQQ
    {
        private static NumberServiceQQ instance;
        public static NumberServiceQQ GetInstance()
        {
            if (instance == null)
                instance = new NumberServiceQQ();
            return instance;
        }

        /// <summary>
        /// Commas are removed first. The head is the last digit of the value ContainSumValue
        /// returns. Input shorter than four characters throws in Remove.
        /// </summary>
        public string GetNumberForQQ(string numStr, string splitStr = ",")
        {
            if (string.IsNullOrEmpty(numStr))
                return null;

            //分割
            if (numStr.IndexOf(",") > 0)
                numStr = numStr.Replace(",", "");



            int sumValue = ContainSumValue.GetInstance().GetSumValueResult(numStr);

            string headStr = (sumValue % 10).ToString();
            string tailStr = numStr.Remove(0, numStr.Length - 4);



            return headStr + tailStr;
        }
    }
}
