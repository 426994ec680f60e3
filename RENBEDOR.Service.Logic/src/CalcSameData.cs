/*
 * Counts how many draws in a row, from the start of the list, contain no same-digit match.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class CalcSameData
    {
        private static CalcSameData instance;

        public static CalcSameData GetInstance()
        {
            if (instance == null)
                instance = new CalcSameData();

            return instance;
        }


        /// <summary>
        /// The out value from ContainSameData is not used. The result is the index of the first
        /// accepted draw, or list.Count if none is accepted. Example: misses at indexes 0 and 1 and
        /// a hit at 2 give 2.
        /// </summary>
        public int GetCurrLost(List<NumberInfo> list, string positionId)
        {
            bool isWin = false;
            int result = 0;
            int num = 0;
            for (int i = 0; i < list.Count; i++)
            {
                isWin = ContainSameData.GetInstance().ContainData(list[i].Number, positionId,out num);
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
