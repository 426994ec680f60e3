using RENBEDOR.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class DetailsOfSumValueLast
    {
        private static DetailsOfSumValueLast instance = null;
        public static DetailsOfSumValueLast GetInstance()
        {
            if (instance == null) instance = new DetailsOfSumValueLast();
            return instance;
        }

        /// <summary>
        /// 获得定位计算细节
        /// </summary>
        /// <param name="numberList"></param>
        /// <param name="positionId"></param>
        /// <returns></returns>
        public string GetDetails(List<NumberInfo> numberList, string positionId, string sumValueLastStr)
        {
            // A hit is a draw the rule matches against sumValueLastStr. Each miss run is written
            // with a trailing ";".
            if (numberList == null || numberList.Count == 0) return null;
            int maxNum = 0;
            bool isOk = false;
            ContainSumValueLast rul = ContainSumValueLast.GetInstance();
            StringBuilder sb = new StringBuilder();

            for (int index = 0; index < numberList.Count; index++)
            {
                //传入的都是第index 位置 的数据
                isOk = rul.ContainData(numberList[index].Number, positionId, sumValueLastStr);
                if (isOk)
                {
                    // The miss count before this hit is recorded, and counting starts again from
                    // zero.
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
