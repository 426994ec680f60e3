using RENBEDOR.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class DetailsOfMixSpecialData
    {
        private static DetailsOfMixSpecialData instance = null;
        public static DetailsOfMixSpecialData GetInstance()
        {
            if (instance == null) instance = new DetailsOfMixSpecialData();
            return instance;
        }

        /// <summary>
        /// 获得定位计算细节
        /// </summary>
        /// <param name="numberList"></param>
        /// <param name="positionId"></param>
        /// <returns></returns>
        public string GetDetails(List<NumberInfo> numberList, string positionId, string mixSpecialTypeName)
        {//大小单双
            // Empty or null input returns null. Otherwise returns ";"-ended miss runs before each
            // hit of the mixed rule, then the misses since the last hit.
            if (numberList == null || numberList.Count == 0) return null;
            int maxNum = 0;
            bool isOk = false;
            ContainMixSpecialData rul = ContainMixSpecialData.GetInstance();
            MixSpecialDataType type = TransferService.GetInstance().GetMixSpecialDataType(mixSpecialTypeName);
            StringBuilder sb = new StringBuilder();

            for (int index = 0; index < numberList.Count; index++)
            {
                //传入的都是第index 位置 的数据
                isOk = rul.ContainData(numberList[index].Number, positionId, type);
                if (isOk)
                {
                    // Each hit appends the misses counted since the previous hit, then resets the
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
