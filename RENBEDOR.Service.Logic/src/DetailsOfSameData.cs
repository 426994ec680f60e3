using RENBEDOR.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 相同：（获得）的时候直接出细节
    /// </summary>
    public class DetailsOfSameData
    {
        private static DetailsOfSameData instance = null;
        public static DetailsOfSameData GetInstance()
        {
            if (instance == null) instance = new DetailsOfSameData();
            return instance;
        }

        /// <summary>
        /// 相同（获得）的时候直接出细节
        /// </summary>
        /// <param name="numberList"></param>
        /// <param name="positionId"></param>
        /// <returns></returns>
        public string GetDetails(List<NumberInfo> numberList, string positionId)
        {
            // Details string: each hit appends the number of misses since the previous hit,
            // followed by ";". Order follows numberList as given.
            if (numberList == null || numberList.Count == 0) return null;
            int maxNum = 0;//未开时出现最大值
            bool isOk = false;
            int indexInList = 0;
           
            ContainSameData rul = ContainSameData.GetInstance();
            StringBuilder sb = new StringBuilder();

            for (int index = 0; index < numberList.Count; index++)
            {
                isOk = rul.ContainData(numberList[index].Number, positionId, out indexInList);
               
                if (isOk)
                {
                    // Consecutive hits produce 0. Example: hit, miss, miss, hit gives "0;2;0;".
                    sb.Append(maxNum.ToString() + ";");
                    maxNum = 0;
                }
                else maxNum++;
            }
            // The closing run of misses is always written, 0 when the last draw hit, so the last
            // entry is the current gap.
            sb.Append(maxNum.ToString() + ";");
            return sb.ToString();
        }
    }
}
