using RENBEDOR.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class DetailsOfSpanData
    {
        private static DetailsOfSpanData instance = null;
        public static DetailsOfSpanData GetInstance()
        {
            if (instance == null) instance = new DetailsOfSpanData();
            return instance;
        }

        /// <summary>
        /// 获得定位计算细节
        /// </summary>
        /// <param name="numberList"></param>
        /// <param name="positionId"></param>
        /// <returns></returns>
        public string GetDetails(List<NumberInfo> numberList, string positionId, string spanDataStr)
        {
            // A hit is a draw the span rule matches against spanDataStr. Entries are misses before
            // each hit, each ending in ";".
            if (numberList == null || numberList.Count == 0) return null;
            int maxNum = 0;
            bool isOk = false;
            ContainSpanData rul = ContainSpanData.GetInstance();
            StringBuilder sb = new StringBuilder();

            for (int index = 0; index < numberList.Count; index++)
            {
                //传入的都是第index 位置 的数据
                isOk = rul.ContainData(numberList[index].Number, positionId, spanDataStr);
                if (isOk)
                {
                    // Each hit closes the current miss run, with 0 for back-to-back hits.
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
