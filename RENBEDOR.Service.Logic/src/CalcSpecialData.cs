/*
 * Counts how many draws in a row, from the start of the list, miss a given special number.
 */
using RENBEDOR.Core.Entity;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    public class CalcSpecialData
    {
        private static CalcSpecialData instance;

        public static CalcSpecialData GetInstance()
        {
            if (instance == null)
                instance = new CalcSpecialData();

            return instance;
        }

 
        /// <summary>
        /// Stops at the first draw ContainSpecialData accepts and returns how many came before it,
        /// or list.Count if there is none. Example: a hit at index 1 gives 1.
        /// </summary>
        public int GetCurrLost(List<NumberInfo> list, string positionId,string specialNumber)
        {
            bool isWin = false;
            int result = 0;
            for (int i = 0; i < list.Count; i++)
            {
                isWin = ContainSpecialData.GetInstance().ContainData(list[i].Number, positionId, specialNumber);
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
