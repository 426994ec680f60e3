using RENBEDOR.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class DetailsOfSumValue
    {
        private static DetailsOfSumValue instance = null;
        public static DetailsOfSumValue GetInstance()
        {
            if (instance == null) instance = new DetailsOfSumValue();
            return instance;
        }

        /// <summary>
        /// 获得定位计算细节
        /// </summary>
        /// <param name="numberList"></param>
        /// <param name="positionId"></param>
        /// <returns></returns>
        public string GetDetails(List<NumberInfo> numberList, string positionId, int minValue, int maxValue)
        {
            // The gap history counts misses between draws whose sum, taken by the range rule,
            // falls between minValue and maxValue.
            if (numberList == null || numberList.Count == 0) return null;
            int maxNum = 0;
            bool isOk = false;
            ContainSumValue rul = ContainSumValue.GetInstance();
            StringBuilder sb = new StringBuilder();

            for (int index = 0; index < numberList.Count; index++)
            {
                //传入的都是第index 位置 的数据
                isOk = rul.IsBetweenRange(numberList[index].Number, positionId, minValue, maxValue);
                if (isOk)
                {
                    // The miss count is written and reset at every hit, so each entry is one run
                    // of misses.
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
