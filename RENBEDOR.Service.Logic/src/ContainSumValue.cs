/*
 * Computes digit sums of a draw at chosen positions and tests them against a bet. ContainSumValue
 * parses an inclusive range from a bet label and checks the sum against it. ContainSumValueLast
 * reuses that sum and checks only its last digit against accepted values.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class ContainSumValue
    {
        private static ContainSumValue instance = null;

        public static ContainSumValue GetInstance()
        {
            if (instance == null)
                instance = new ContainSumValue();

            return instance;
        }

        /// <summary>
        /// Brackets in either ASCII or full-width form are removed and "~" becomes "_". For
        /// example, "[10~15]" becomes "10_15", which gives {10, 15}.
        /// </summary>
        public int[] GetSumValueRange(string itemNameStr)
        {
            int[] rangeArray = new int[2];
            if (itemNameStr.Contains("["))
                itemNameStr = itemNameStr.Replace("[", "");
            if (itemNameStr.Contains("]"))
                itemNameStr = itemNameStr.Replace("]", "");
            if (itemNameStr.Contains("【"))
                itemNameStr = itemNameStr.Replace("【", "");
            if (itemNameStr.Contains("】"))
                itemNameStr = itemNameStr.Replace("】", "");
            if (itemNameStr.Contains("~"))
                itemNameStr = itemNameStr.Replace("~", "_");
            // With three parts the first part is skipped, so "a_10_15" also gives {10, 15}. Any
            // other part count leaves {0, 0}.
            string[] array = itemNameStr.Split('_');
            if (array.Length == 2)
            {
                rangeArray[0] = int.Parse(array[0]);
                rangeArray[1] = int.Parse(array[1]);
            }
            else if (array.Length == 3)
            {
                rangeArray[0] = int.Parse(array[1]);
                rangeArray[1] = int.Parse(array[2]);
            }

            return rangeArray;
        }

        public int GetSumValueResult(string openNumber, string positionId)
        {
            int num = 0;
            // The whole openNumber must parse as an int; if it does not, or either argument is
            // empty, the sum is 0.
            if (!string.IsNullOrEmpty(openNumber) && !string.IsNullOrEmpty(positionId) && int.TryParse(openNumber, out num))
            {
                int sum = 0;
                int currentPos = 0;
                char[] array = positionId.ToCharArray();
                foreach (char c in array)
                {
                    currentPos = int.Parse(c.ToString());
                    // Each character of positionId is a zero-based index into openNumber. For
                    // example, "12345" with "024" gives 1 + 3 + 5 = 9.
                    sum += int.Parse(openNumber[currentPos].ToString());
                }
                return sum;
            }

            return 0;
        }

        /// <summary>
        /// This overload sums every character of openNumber, with no position filter and no parse
        /// check.
        /// </summary>
        public int GetSumValueResult(string openNumber)
        {
            int sum = 0;
            List<char> list = openNumber.ToList<char>();
            for (int i = 0; i < list.Count; i++)
            {
                sum += int.Parse(list[i].ToString());
            }
            return sum;
        }

        public bool IsBetweenRange(string openNumber, string positionId, int minValue, int maxValue)
        {
            if (string.IsNullOrEmpty(openNumber))
                return false;

            int sumVal = GetSumValueResult(openNumber, positionId);
            // Both bounds are inclusive. A sum of 0 from a failed parse counts as in range only
            // when minValue is 0.
            if (sumVal >= minValue && sumVal <= maxValue)
                return true;

            return false;
        }
    }

    public class ContainSumValueLast
    {
        private static ContainSumValueLast instance = null;

        public static ContainSumValueLast GetInstance()
        {
            if (instance == null)
                instance = new ContainSumValueLast();

            return instance;
        }

        /// <summary>
        /// Only the last digit of the sum is kept. For example, 17 gives 7 and 20 gives 0.
        /// </summary>
        private int GetSumValueLast(string openNumber, string positionId)
        {
            int sumVal = ContainSumValue.GetInstance().GetSumValueResult(openNumber, positionId);
            if (sumVal == 0)
                return 0;

            return sumVal % 10;
        }

        public bool ContainData(string openNumber, string positionId, string sumValueLastStr)
        {
            if (string.IsNullOrEmpty(sumValueLastStr))
                return false;

            int sumVal = GetSumValueLast(openNumber, positionId);
            // This is a substring test, so "379" accepts last digits 3, 7 and 9; the list overload
            // below needs an exact match.
            return sumValueLastStr.Contains(sumVal.ToString());
        }

        public bool ContainData(string openNumber, string positionId, List<int> sumValueLastList)
        {
            if (sumValueLastList == null || sumValueLastList.Count == 0)
                return false;

            int sumVal = GetSumValueLast(openNumber, positionId);
            return sumValueLastList.Contains(sumVal);
        }
    }
}
