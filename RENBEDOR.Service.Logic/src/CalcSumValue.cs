/*
 * Counts how many draws in a row, from the start of the list, have a digit sum outside a range.
 */
using System.Collections.Generic;

using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class CalcSumValue
    {
        private static CalcSumValue instance;

        public static CalcSumValue GetInstance()
        {
            if (instance == null)
                instance = new CalcSumValue();

            return instance;
        }


        /// <summary>
        /// The range test is left to ContainSumValue.IsBetweenRange. The scan stops at the first
        /// draw it accepts and returns that draw's index, or list.Count without a hit. Example:
        /// first accepted draw at index 2 gives 2.
        /// </summary>
        public int GetCurrLost(List<NumberInfo> list, string positionId, int minValue, int maxValue)
        {
            bool isWin = false;
            int result = 0;
            for (int i = 0; i < list.Count; i++)
            {
                isWin = ContainSumValue.GetInstance().IsBetweenRange(list[i].Number, positionId, minValue, maxValue);
                if (isWin)
                {
                    break;
                }
                else
                {
                    result++;
                }
            }

            return result;
        }
    }
}
