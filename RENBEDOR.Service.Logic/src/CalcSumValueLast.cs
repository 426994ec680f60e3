/*
 * Counts how many draws in a row, from the start of the list, miss a given sum-value last digit.
 */
using RENBEDOR.Core.Entity;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    public class CalcSumValueLast
    {
        private static CalcSumValueLast instance;

        public static CalcSumValueLast GetInstance()
        {
            if (instance == null)
                instance = new CalcSumValueLast();

            return instance;
        }


        /// <summary>
        /// Stops at the first draw ContainSumValueLast accepts and returns how many came before it,
        /// or list.Count if none is accepted. Example: a hit at index 0 gives 0, and an empty list
        /// also gives 0.
        /// </summary>
        public int GetCurrLost(List<NumberInfo> list, string positionId, string sumValueLast)
        {
            bool isWin = false;
            int result = 0;
            for (int i = 0; i < list.Count; i++)
            {
                isWin = ContainSumValueLast.GetInstance().ContainData(list[i].Number, positionId, sumValueLast);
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
