/*
 * Builds notices for the MixSingleData kind. The two-argument GetNotice keeps only the configs
 * whose TypeName contains the kind's text. For each one it fetches the data list and position type
 * and passes them to the four-argument GetNotice. That method checks every data value at every
 * position of the type against the config's threshold. The inner method replaces the shared
 * noticeList on each call, so the outer method collects results in its own listForAll.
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
    public class NoticeOfMixSingleData  : NoticeOfBase
    {
        #region 单例
        private static NoticeOfMixSingleData instance = null;

        public static NoticeOfMixSingleData GetInstance()
        {
            if (instance == null)
            {
                instance = new NoticeOfMixSingleData();
            }
            return instance;
        }
        #endregion

        /// <summary>
        /// 杀买特殊和值
        /// </summary>
        public List<NoticeInfoDB> GetNotice(List<BuyTypeDB> buyTypeConfigList, List<NumberInfo> numberList)
        {
            BuyKind buyKind = BuyKind.MixSingleData;
            //指定包含的数据
            string specialStrForKind = TransferService.GetInstance().GetStrForBuyKind(buyKind);
            // Only configs whose TypeName contains the MixSingleData text are scanned.
            List<BuyTypeDB> typeConfigList = buyTypeConfigList.Where(c => c.TypeName.Contains(specialStrForKind)).ToList();
            // Returns null when no config matches. When configs match but produce no notices, the
            // result is an empty list instead.
            if (typeConfigList == null || typeConfigList.Count == 0)
            {
                return null;
            }

            List<string> dataList = new List<string>();
            List<NoticeInfoDB> listForAll = new List<NoticeInfoDB>();
            List<NoticeInfoDB> tmpList = new List<NoticeInfoDB>();
          
            for (int j = 0; j < typeConfigList.Count; j++)
            {
                // The data list depends on the config's TypeName and Details; the position type
                // depends on TypeName alone.
                dataList = DataListService.GetInstance().GetDataList(buyKind, typeConfigList[j].TypeName, typeConfigList[j].Details);
                PositionType positionType = TransferService.GetInstance().GetPositionType(typeConfigList[j].TypeName);
                // Results are copied out at once, because the next call to the inner method
                // replaces noticeList.
                tmpList = GetNotice(numberList, positionType, dataList, typeConfigList[j]);
                if (tmpList != null && tmpList.Count > 0)
                {
                    listForAll.AddRange(tmpList);
                }
            }

            return listForAll;
        }

        /// <summary>
        /// 按数据列表逐个位置计算提示
        /// </summary>
        public List<NoticeInfoDB>  GetNotice(List<NumberInfo> numberList, PositionType positionType, List<string> dataList, BuyTypeDB config)
        {
            noticeList = new List<NoticeInfoDB>();
            BuyKind buyKind = BuyKind.MixSingleData;
            BuyType buyType = TransferService.GetInstance().GetBuyType(config.TypeName);
            int currentLost = 0;
            // The threshold falls back to 5 when the filter level, or the matching filter field,
            // gives no value.
            int compareNoticeLost = GetCompareNoticeLost(config, 5);

            string groupIdForNew = string.Empty;
            string groupIdForOld = string.Empty;
            string groupSplitStr = string.Empty;
            string dataTypeName = string.Empty;
            string[] positionIdArray = TransferService.GetInstance().GetPositionIdArray(positionType);
            // The count type is read from the first data value only. dataList must therefore be
            // non-empty, and every value in it is treated as having that one count type.
            NumberCountType? numberCountType = TransferService.GetInstance().GetNumberCountTypeBy(dataList[0]);

            for (int i = 0; i < dataList.Count; i++)
            {
                for (int j = 0; j < positionIdArray.Length; j++)
                {
                    // The work is data values × positions: for example, 4 values over 3 positions
                    // make 12 lost lookups. Any lookup below the threshold is skipped.
                    currentLost = CalcLostMainService.GetInstance().GetCurrentLost(buyKind, numberList, positionIdArray[j], dataList[i]);
                    if (currentLost < compareNoticeLost)
                    {
                        continue;
                    }
                    notice = GetBasic(buyKind, buyType, numberList, currentLost, dataList[i]);
                    // j is the position's place in positionIdArray. GetAppend resolves it as a
                    // position index against the config's PositionTypeIndex.
                    notice = GetAppend(notice, config, j, numberCountType);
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
