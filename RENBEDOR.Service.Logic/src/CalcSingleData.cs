/*
 * Counts how many draws in a row, from the start of the list, miss a given single number.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class CalcSingleData
    {
        private static CalcSingleData instance;

        public static CalcSingleData GetInstance()
        {
            if (instance == null)
                instance = new CalcSingleData();

            return instance;
        }


        /// <summary>
        /// Stops at the first draw for which ContainSingleData is true and returns how many came
        /// before it; without any hit it returns list.Count. Example: a five-draw list with no hit
        /// gives 5.
        /// </summary>
        public int GetCurrLost(List<NumberInfo> list, string positionId, string singleNumber)
        {
            bool isWin = false;
            int result = 0;
            for (int i = 0; i < list.Count; i++)
            {
                isWin = ContainSingleData.GetInstance().ContainData(list[i].Number, positionId, singleNumber);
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
