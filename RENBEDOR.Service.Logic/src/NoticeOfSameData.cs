/*
 * Checks one position for the SameData kind and returns at most one notice, which always carries
 * the fixed detail "对子". The config row is the one whose TypeIndex equals the BuyType that
 * TransferService derives from the kind and the position type.
 */
using RENBEDOR.Core.Entity;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 大小单双数据
    /// </summary>
    public class NoticeOfSameData : NoticeOfBase
    {
        #region 单例
        private static NoticeOfSameData instance = null;

        public static NoticeOfSameData GetInstance()
        {
            if (instance == null)
            {
                instance = new NoticeOfSameData();
            }
            return instance;
        }
        #endregion

        /// <summary>
        /// 大小单双 对子
        /// </summary>
        public List<NoticeInfoDB> GetNotice(List<BuyTypeDB> buyTypeConfigList, List<NumberInfo> numberList, PositionType positionType, int positionIndex)
        {
            noticeList = new List<NoticeInfoDB>();

            //特定
            BuyKind buyKindForSame = BuyKind.SameData;
            BuyType buyTypeForSame = TransferService.GetInstance().GetBuyType(buyKindForSame, positionType);

            int typeIndex = (int)buyTypeForSame;
            // Find returns only the first match, so any later row with the same TypeIndex is
            // ignored.
            BuyTypeDB config = buyTypeConfigList.Find(c => c.TypeIndex == typeIndex);
            if (config == null)
            {
                // Returns null, not an empty list, when the type has no config row.
                return null;
            }

            PositionObj positionObj = PositionObjService.GetInstance().GetObjBy(positionType, positionIndex);
            // SameData lost takes no data value; it depends only on the position.
            int lost = CalcLostMainService.GetInstance().GetCurrentLost(buyKindForSame, numberList, positionObj.PositionId);

            // The default threshold is 7. For example, a lost of 9 against 7 gives a notice, while
            // a lost of 6 returns null.
            int compareNoticeLost = GetCompareNoticeLost(config, 7);
            if (lost < compareNoticeLost)
            {
                return null;
            }
            notice = GetBasic(buyKindForSame, buyTypeForSame, numberList, lost, "对子");
            notice = GetAppend(notice, config, positionIndex);
            if (notice != null)
            {
                noticeList.Add(notice);
            }

            return noticeList;
        }
    }
}
