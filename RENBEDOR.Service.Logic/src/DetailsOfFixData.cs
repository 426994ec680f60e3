using RENBEDOR.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class DetailsOfFixData
    {
        private static DetailsOfFixData instance = null;
        public static DetailsOfFixData GetInstance()
        {
            if (instance == null) instance = new DetailsOfFixData();
            return instance;
        }

        /// <summary>
        /// 获得定位计算细节
        /// </summary>
        /// <param name="numberList"></param>
        /// <param name="positionId"></param>
        /// <returns></returns>
        public string GetDetails(List<NumberInfo> numberList, string positionId,string fixData_1, string fixData_2)
        {
            // Same gap-history format as the other details: misses before each hit, then the
            // misses since the last hit, each followed by ";".
            if (numberList == null || numberList.Count == 0) return null;
            int maxNum = 0;
            bool isOk = false;
            ContainFixData rul = ContainFixData.GetInstance();
            StringBuilder sb = new StringBuilder();

            for (int index = 0; index < numberList.Count; index++)
            {
                //传入的都是第index 位置 的数据
                isOk = rul.ContainData(numberList[index].Number, positionId, fixData_1, fixData_2, true);
                if (isOk)
                {
                    // A hit records the misses counted since the previous hit and restarts the
                    // count.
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
