/*
 * Counts how many draws in a row, from the start of the list, miss a given fixed-digit pick.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class CalcFixData
    {
        private static CalcFixData instance;

        public static CalcFixData GetInstance()
        {
            if (instance == null)
                instance = new CalcFixData();

            return instance;
        }


        /// <summary>
        /// Scans from index 0 and stops at the first draw that ContainFixData accepts (last
        /// argument true). The result is the number of draws before that one, or list.Count if none
        /// matches. Example: first hit at index 3 gives 3; an empty list gives 0.
        /// </summary>
        public int GetCurrLost(List<NumberInfo> list, string positionId, string numOne, string numTwo)
        {
            bool isWin = false;
            int result = 0;
            for (int i = 0; i < list.Count; i++)
            {
                isWin = ContainFixData.GetInstance().ContainData(list[i].Number, positionId, numOne, numTwo,true);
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
