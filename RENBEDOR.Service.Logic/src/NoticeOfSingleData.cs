/*
 * Checks each digit from 0 to 9 at one position for the SingleData kind. It returns a notice for
 * every digit whose current lost reaches the threshold. The config row is the one whose TypeIndex
 * equals the BuyType derived from the kind and the position type; if there is no such row, the
 * method returns null.
 */
using RENBEDOR.Core.Entity;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 单个特殊数据
    /// </summary>
    public class NoticeOfSingleData  : NoticeOfBase
    {
        #region 单例
        private static NoticeOfSingleData instance = null;

        public static NoticeOfSingleData GetInstance()
        {
            if (instance == null)
            {
                instance = new NoticeOfSingleData();
            }
            return instance;
        }
        #endregion

        /// <summary>
        /// 定位上的单数
        /// </summary>
        public List<NoticeInfoDB> GetNotice(List<BuyTypeDB> buyTypeConfigList, List<NumberInfo> numberList, PositionType positionType, int positionIndex)
        {
            noticeList = new List<NoticeInfoDB>();

            //特定
            BuyKind buyKindForSpecialCurrent = BuyKind.SingleData;
            BuyType buyTypeForSpecialCurrent = TransferService.GetInstance().GetBuyType(buyKindForSpecialCurrent, positionType);

            int typeIndex = (int)buyTypeForSpecialCurrent;
            BuyTypeDB config = buyTypeConfigList.Find(c => c.TypeIndex == typeIndex);
            if (config == null)
            {
                return null;
            }

            int lost = 0;
            // Falls back to 10 when no filter-level value applies.
            int compareNoticeLost = GetCompareNoticeLost(config, 10);

            PositionObj positionObj = PositionObjService.GetInstance().GetObjBy(positionType, positionIndex);
            // The digit, as text, is both the value measured and the notice's Details. For
            // example, digit 3 with a lost of 12 against a threshold of 10 gives a notice with
            // Details "3", while a lost of 9 is skipped.
            for (int i = 0; i < 10; i++)
            {
                lost = CalcLostMainService.GetInstance().GetCurrentLost(buyKindForSpecialCurrent, numberList, positionObj.PositionId, i.ToString());
                if (lost < compareNoticeLost)
                {
                    continue;
                }
                notice = GetBasic(buyKindForSpecialCurrent, buyTypeForSpecialCurrent, numberList, lost, i.ToString());
                // All notices from one call share the same positionIndex, so they differ only in
                // digit and lost value.
                notice = GetAppend(notice, config, positionIndex);
                if (notice != null)
                {
                    noticeList.Add(notice);
                }
            }

            return noticeList;
        }
    }
}
