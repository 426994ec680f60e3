/*
 * Builds SpanData notices. Configs are selected by the kind's text in TypeName. Each config's
 * Details string is the value whose current lost is measured at positions taken from
 * ConstEntity.positionIdArray_2. Each config uses its own threshold, with 10 as the default.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 跨度数据
    /// </summary>
    public class NoticeOfSpanData : NoticeOfBase
    {
        #region 单例
        private static NoticeOfSpanData instance = null;

        public static NoticeOfSpanData GetInstance()
        {
            if (instance == null)
            {
                instance = new NoticeOfSpanData();
            }
            return instance;
        }
        #endregion

        /// <summary>
        /// 走势缺失
        /// </summary>
        public List<NoticeInfoDB> GetNotice(List<BuyTypeDB> buyTypeConfigList, List<NumberInfo> numberList)
        {
            // Replaced on each call. The method returns this list, or null when no config matches.
            noticeList = new List<NoticeInfoDB>();

            BuyKind buyKind = BuyKind.SpanData;
            BuyType buyType = BuyType.SpanData;
            string specialStrForKind = TransferService.GetInstance().GetStrForBuyKind(buyKind);
            List<BuyTypeDB> typeConfigList = buyTypeConfigList.Where(c => c.TypeName.Contains(specialStrForKind)).ToList();
            if (typeConfigList == null || typeConfigList.Count == 0)
            {
                return null;
            }

            string[] positionIdArray = ConstEntity.positionIdArray_2;
            int currentLost = 0;
            int compareNoticeLost = 10;

            for (int i = 0; i < typeConfigList.Count; i++)
            {
                // Recomputed for each config, so different configs may have different thresholds.
                compareNoticeLost = GetCompareNoticeLost(typeConfigList[i], 10);

                // j both picks the position id and is passed to GetAppend as the position index,
                // so the two stay aligned. The loop runs j from 0 to 9, so the array must hold at
                // least ten entries.
                for (int j = 0; j < 10; j++)
                {
                    currentLost = CalcLostMainService.GetInstance().GetCurrentLost(buyKind, numberList, positionIdArray[j], typeConfigList[i].Details);
                    if (currentLost < compareNoticeLost)
                    {
                        continue;
                    }
                    // Every notice uses the fixed SpanData type whatever the config row says.
                    notice = GetBasic(buyKind, buyType, numberList, currentLost, typeConfigList[i].Details);
                    notice = GetAppend(notice, typeConfigList[i], j);
                    if (notice != null)
                    {
                        noticeList.Add(notice);
                    }
                }
            }

            return noticeList;
        }
    }
}
