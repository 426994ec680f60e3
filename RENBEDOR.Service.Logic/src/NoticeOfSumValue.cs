/*
 * Builds SumValue notices from configs whose TypeName contains the kind's text. Each config's
 * Details holds a range written as a minimum, an underscore, then a maximum. The outer GetNotice
 * splits that range, derives the position type from TypeName, and calls the single-position
 * GetNotice once per position. That method measures the current lost for the range at the position
 * and returns either a notice or null.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 和值提示逻辑
    /// </summary>
    public class NoticeOfSumValue  : NoticeOfBase
    {
        #region 单例
        private static NoticeOfSumValue instance = null;

        public static NoticeOfSumValue GetInstance()
        {
            if (instance == null)
            {
                instance = new NoticeOfSumValue();
            }
            return instance;
        }
        #endregion

        /// <summary>
        /// 杀买特殊和值
        /// </summary>
        public List<NoticeInfoDB> GetNotice(List<BuyTypeDB> buyTypeConfigList, List<NumberInfo> numberList)
        {
            noticeList = new List<NoticeInfoDB>();

            BuyKind buyKind = BuyKind.SumValue;
            string specialStrForKind = TransferService.GetInstance().GetStrForBuyKind(buyKind);
            List<BuyTypeDB> typeConfigList = buyTypeConfigList.Where(c => c.TypeName.Contains(specialStrForKind)).ToList();
            if (typeConfigList == null || typeConfigList.Count == 0)
            {
                return null;
            }

            string minValue = string.Empty;
            string maxValue = string.Empty;
            string details = string.Empty;

            for (int i = 0; i < typeConfigList.Count; i++)
            {
                details = typeConfigList[i].Details;
                // Configs without Details are skipped, because there is no range to split.
                if (string.IsNullOrEmpty(details))
                {
                    continue;
                }
            
                PositionType positionType = PositionObjService.GetInstance().GetType(typeConfigList[i].TypeName);
                // The split is at the first underscore: "10_15" gives min "10" and max "15", and
                // "3_5_7" gives "3" and "5_7". Details must contain an underscore, or IndexOf
                // returns -1 and Substring throws.
                minValue = details.Substring(0, details.IndexOf("_"));
                maxValue = details.Remove(0, details.IndexOf("_") + 1);
           
                // The number of positions scanned follows the position type: 5 for four stars, 1 for five stars,
                // otherwise 10.
                int count = 10;
                if (positionType == PositionType._4)
                {
                    count = 5;
                }
                else if (positionType == PositionType._5)
                {
                    count = 1;
                }

                for (int j = 0; j < count; j++)
                {
                    notice = GetNotice(numberList, positionType, j, minValue, maxValue, typeConfigList[i]);
                    if (notice != null)
                    {
                        noticeList.Add(notice);
                    }
                }
            }

            return noticeList;
        }

        /// <summary>
        /// 和值提示
        /// </summary>
        public NoticeInfoDB GetNotice(List<NumberInfo> numberList, PositionType positionType, int positionIndex, string minValue, string maxValue, BuyTypeDB config)
        {
            BuyKind buyKind = BuyKind.SumValue;
            // The buy type is derived from TypeName rather than fixed for the kind.
            BuyType buyType = TransferService.GetInstance().GetBuyType(config.TypeName);
            if (config == null)
            {
                return null;
            }

            PositionObj positionObj = PositionObjService.GetInstance().GetObjBy(positionType, positionIndex);

            int lost = 0;
            // Both bounds are passed to the lost calculation as the text taken from Details; they
            // are not parsed here.
            lost = CalcLostMainService.GetInstance().GetCurrentLost(buyKind, numberList, positionObj.PositionId, minValue, maxValue);
            int compareNoticeLost = GetCompareNoticeLost(config, 5);
            // Cleared first so that a result below the threshold returns null, not a notice left
            // over from an earlier call.
            notice = null;
            if (lost >= compareNoticeLost)
            {
                // Details is rebuilt from the two halves, so the notice shows the same "min_max"
                // form as the config.
                notice = GetBasic(buyKind, buyType, numberList, lost, minValue + "_" + maxValue);
                notice = GetAppend(notice, config, positionIndex);
            }

            return notice;
        }
    }
}
