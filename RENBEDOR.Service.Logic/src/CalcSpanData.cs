/*
 * Counts how many draws in a row, from the start of the list, miss the given spans.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class CalcSpanData
    {
        private static CalcSpanData instance;

        public static CalcSpanData GetInstance()
        {
            if (instance == null)
                instance = new CalcSpanData();

            return instance;
        }


        /// <summary>
        /// spanDataStr is passed on unparsed for each draw. The result is the index of the first
        /// accepted draw, or list.Count when none is accepted. Example: first hit at index 4 gives
        /// 4; an empty list gives 0.
        /// </summary>
        public int GetCurrLost(List<NumberInfo> list, string positionId, string spanDataStr)
        {
            bool isWin = false;
            int result = 0;
            for (int i = 0; i < list.Count; i++)
            {
                isWin = ContainSpanData.GetInstance().ContainData(list[i].Number, positionId, spanDataStr);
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
