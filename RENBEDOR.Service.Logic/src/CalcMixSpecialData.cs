/*
 * Counts how many draws in a row, from the start of the list, miss a special pick.
 */
using RENBEDOR.Core.Entity;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    public class CalcMixSpecialData
    {
        private static CalcMixSpecialData instance;

        public static CalcMixSpecialData GetInstance()
        {
            if (instance == null)
                instance = new CalcMixSpecialData();

            return instance;
        }


        /// <summary>
        /// The name is turned into a type once before the loop, not once per draw. The scan stops
        /// at the first draw ContainMixSpecialData accepts and returns how many came before it, or
        /// list.Count when none does. Example: a hit at index 0 gives 0.
        /// </summary>
        public int GetCurrLost(List<NumberInfo> list, string positionId, string mixSpecialName)
        {
            bool isWin = false;
            int result = 0;
            MixSpecialDataType mixSpecialDataType = TransferService.GetInstance().GetMixSpecialDataType(mixSpecialName);
            for (int i = 0; i < list.Count; i++)
            {
                isWin = ContainMixSpecialData.GetInstance().ContainData(list[i].Number, positionId, mixSpecialDataType);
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
