using RENBEDOR.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class DetailsOfSpecialData
    {
        private static DetailsOfSpecialData instance = null;
        public static DetailsOfSpecialData GetInstance()
        {
            if (instance == null) instance = new DetailsOfSpecialData();
            return instance;
        }

        /// <summary>
        /// 获得定位计算细节
        /// </summary>
        /// <param name="numberList"></param>
        /// <param name="positionId"></param>
        /// <returns></returns>
        public string GetDetails(List<NumberInfo> numberList, string positionId, string specialNumber)
        {
            // A hit is a draw the special rule matches against specialNumber. The output is miss
            // runs, each ending in ";".
            if (numberList == null || numberList.Count == 0) return null;
            int maxNum = 0;
            bool isOk = false;
            ContainSpecialData rul = ContainSpecialData.GetInstance();
            StringBuilder sb = new StringBuilder();

            for (int index = 0; index < numberList.Count; index++)
            {
                //传入的都是第index 位置 的数据
                isOk = rul.ContainData(numberList[index].Number, positionId, specialNumber);
                if (isOk)
                {
                    // Records the misses before this hit and restarts the count.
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
