/*
 * Builds MixSpecialData notices. Configs are chosen by the kind's text in TypeName, and each
 * config's Details string is used directly as the value whose current lost is measured at every
 * position in ConstEntity.positionIdArray_2. Every notice carries the fixed MixData_Special type.
 * A notice is created only when the lost value is at or above the config's threshold.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 综合特殊数据
    /// </summary>
    public class NoticeOfMixSpecialData : NoticeOfBase
    {
        #region 单例
        private static NoticeOfMixSpecialData instance = null;

        public static NoticeOfMixSpecialData GetInstance()
        {
            if (instance == null)
            {
                instance = new NoticeOfMixSpecialData();
            }
            return instance;
        }
        #endregion

        /// <summary>
        /// 走势缺失
        /// ps: Details 存储的形式为位置名称和
        /// </summary>
        public List<NoticeInfoDB> GetNotice(List<BuyTypeDB> buyTypeConfigList, List<NumberInfo> numberList)
        {
            // Reset on each call, so the singleton's previous result list is replaced rather than
            // added to.
            noticeList = new List<NoticeInfoDB>();

            BuyKind buyKind = BuyKind.MixSpecialData;
            BuyType buyType = BuyType.MixData_Special;
            string specialStrForKind = TransferService.GetInstance().GetStrForBuyKind(buyKind);
            List<BuyTypeDB> typeConfigList = buyTypeConfigList.Where(c => c.TypeName.Contains(specialStrForKind)).ToList();
            if (typeConfigList == null || typeConfigList.Count == 0)
            {
                // Null means no config of this kind exists. An empty list means configs exist but
                // none reached the threshold.
                return null;
            }

            int currentLost = 0;
            int compareNoticeLost = 5;
            BuyTypeDB config = null;
            string[] positionIdArray = ConstEntity.positionIdArray_2;

            for (int i = 0; i < typeConfigList.Count; i++)
            {
                config = typeConfigList[i];
                // Without Details there is no value to measure, so the config is skipped.
                if (string.IsNullOrEmpty(config.Details))
                {
                    continue;
                }
                // The starting value of 5 is replaced here for each config, with 5 as the
                // fallback.
                compareNoticeLost = GetCompareNoticeLost(config, 5);

                for (int j = 0; j < positionIdArray.Length; j++)
                {
                    currentLost = CalcLostMainService.GetInstance().GetCurrentLost(buyKind, numberList, positionIdArray[j], config.Details);
                    if (currentLost < compareNoticeLost)
                    {
                        continue;
                    }
                    notice = GetBasic(buyKind, buyType, numberList, currentLost, config.Details);
                    notice = GetAppend(notice, config, j);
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
