/*
 * Builds SumValueLast notices by testing every group id from BuildFixData's Group set at every
 * position of each matching config. Configs are picked by the kind's text in TypeName. The
 * position type comes from the row's PositionTypeIndex and, together with the kind, fixes the buy
 * type. Each config uses its own threshold, with 10 as the default.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 和值尾数提示逻辑
    /// </summary>
    public class NoticeOfSumValueLast : NoticeOfBase
    {
        #region 单例
        private static NoticeOfSumValueLast instance = null;

        public static NoticeOfSumValueLast GetInstance()
        {
            if (instance == null)
            {
                instance = new NoticeOfSumValueLast();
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

            BuyKind buyKind = BuyKind.SumValueLast;
            
          
            string specialStrForKind = TransferService.GetInstance().GetStrForBuyKind(buyKind);
            List<BuyTypeDB> typeConfigList = buyTypeConfigList.Where(c => c.TypeName.Contains(specialStrForKind)).ToList();
            if (typeConfigList == null || typeConfigList.Count == 0)
            {
                return null;
            }

            string[] positionIdArray = null;
            int currentLost = 0;
            int compareNoticeLost = 10;
            // The group id list is loaded once and reused for every config and position.
            List<string> groupIdList = BuildFixData.GetInstance().GetFixNumberBy(NumberCountType.Group);
            PositionType positionType;
            BuyType buyType;

            for (int i = 0; i < typeConfigList.Count; i++)
            {
                positionType = (PositionType)typeConfigList[i].PositionTypeIndex;
                positionIdArray = TransferService.GetInstance().GetPositionIdArray(positionType);
                //下限放到循环外面了
                compareNoticeLost = GetCompareNoticeLost(typeConfigList[i], 10);

                //根据买法种类，确定买法类型
                buyType = TransferService.GetInstance().GetBuyType(buyKind, positionType);

                // The work per config is positions × group ids: for example, 3 positions and 10
                // ids make 30 lost lookups. Any lookup below the threshold is skipped.
                for (int j = 0; j < positionIdArray.Length; j++)
                {
                    for (int k = 0; k < groupIdList.Count; k++)
                    {
                        currentLost = CalcLostMainService.GetInstance().GetCurrentLost(buyKind, numberList, positionIdArray[j], groupIdList[k]);
                        if (currentLost < compareNoticeLost)
                        {
                            continue;
                        }
                        // The group id becomes the notice's Details, and j is the position index
                        // that GetAppend resolves.
                        notice = GetBasic(buyKind, buyType, numberList, currentLost, groupIdList[k]);
                        notice = GetAppend(notice, typeConfigList[i], j);
                        if (notice != null)
                        {
                            noticeList.Add(notice);
                        }
                    }
                }
            }

            // Returns null only when no config matches; otherwise it returns a list, which may be
            // empty.
            return noticeList;
        }
    }
}
