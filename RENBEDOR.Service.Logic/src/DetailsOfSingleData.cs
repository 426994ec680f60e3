using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class DetailsOfSingleData
    {
        private static DetailsOfSingleData instance = null;
        public static DetailsOfSingleData GetInstance()
        {
            if (instance == null) instance = new DetailsOfSingleData();
            return instance;
        }

        /// <summary>
        /// 获得定位计算细节
        /// </summary>
        /// <param name="numberList"></param>
        /// <param name="positionId"></param>
        /// <returns></returns>
        public string GetDetails(List<NumberInfo> numberList, string positionId, string singleNumber)
        {
            // Returns null for no draws. Otherwise returns ";"-terminated miss counts before each
            // hit of singleNumber at the position.
            if (numberList == null || numberList.Count == 0) return null;
            int maxNum = 0;
            bool isOk = false;
            ContainSingleData rul = ContainSingleData.GetInstance();
            StringBuilder sb = new StringBuilder();

            for (int index = 0; index < numberList.Count; index++)
            {
                //传入的都是第index 位置 的数据
                isOk = rul.ContainData(numberList[index].Number, positionId, singleNumber);
                if (isOk)
                {
                    // Example: miss, hit, hit, miss, miss gives "1;0;2;". The last 2 is the closing
                    // run written after the loop.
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

        /// <summary>
        /// Builds a notice for a Single bet. Details carries the chosen digit, not a gap history.
        /// </summary>
        public NoticeInfoEx GetNoticeInfoEx(CpType cpType, string singleNumber, string positionId)
        {
            NoticeInfoEx entity = new NoticeInfoEx();
            entity.BuyKindObj = BuyKindObjService.GetInstance().GetObjByType(BuyKind.SingleData);
            entity.PositionObj = PositionObjService.GetInstance().GetObjById(positionId);
            entity.PositionId = positionId;
            entity.CpTypeObj = CpTypeObjService.GetInstance().GetObjByType(cpType);
            entity.Details = singleNumber;
            return entity;
        }
    
    }
}
