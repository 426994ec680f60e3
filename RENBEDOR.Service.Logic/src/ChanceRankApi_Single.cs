/*
 * Builds the single-digit ranking list for one lottery type. For each digit 0 to 9 it asks
 * DetailsElseLogicService for detail rows at the three-, four- and five-position levels and pools
 * all of them. SetRank_Single then stamps every pooled row with a Remark3 marker, the latest rank
 * and a fixed Remark1. The type text and type index come from the first input element and the
 * latest rank from the last, so the input must be non-empty and ordered with the newest draw last.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 单式排序
    /// </summary>
    public class ChanceRankApi_Single
    {
        /// <summary>
        /// Values for Remark3: currLostPre marks rows whose current miss streak is still running
        /// and is at least 9, and strPreHistory marks every other row.
        /// </summary>
        private string strPreHistory = "--", currLostPre = "当前";
        #region 单例模式
        private static ChanceRankApi_Single instance;
        /// <summary>
        /// Created on the first call and reused by every later call.
        /// </summary>
        public static ChanceRankApi_Single GetInstance()
        {
            if (instance == null)
            {
                instance = new ChanceRankApi_Single();
            }
            return instance;
        }
        #endregion
        public List<NoticeInfoExMany> StartRanking_Single(List<NumberInfo> tempNumberList)
        {
            List<NoticeInfoExMany> tempListAll = new List<NoticeInfoExMany>();
            List<NoticeInfoExMany> tempList = new List<NoticeInfoExMany>();
            // The type data is read from element 0, so an empty list throws here before anything
            // is built.
            string typeStr = tempNumberList[0].TypeText;
            string typeIndexStr = tempNumberList[0].TypeIndex;
            CpType cpType = CpTypeService.GetInstance().GetCpTypeByText(typeStr);
            NoticeInfoExMany tempDetails = null;
            //开始筛选项目
            for (int j = 0; j < 10; j++)
            {
                // A fresh template for each digit, with Details holding the digit (for example "7"
                // when j is 7). The same template is passed to all three position queries.
                tempDetails = new NoticeInfoExMany();
                tempDetails.BuyKindObj = BuyKindObjService.GetInstance().GetObjByType(BuyKind.SingleData);
                tempDetails.Details = j.ToString();
                tempDetails.CpTypeText = typeStr;
                // int.Parse throws if TypeIndex is not an integer string.
                tempDetails.CpTypeIndex = int.Parse(typeIndexStr);
                tempDetails.CpTypeObj = CpTypeObjService.GetInstance().GetObjByType(cpType);
                tempList = DetailsElseLogicService.GetInstance().GetDetailsList(tempDetails, PositionType._3, tempNumberList);
                if (tempList != null && tempList.Count > 0)
                {
                    tempListAll.AddRange(tempList);
                }
                tempList = DetailsElseLogicService.GetInstance().GetDetailsList(tempDetails, PositionType._4, tempNumberList);
                if (tempList != null && tempList.Count > 0)
                {
                    tempListAll.AddRange(tempList);
                }
                tempList = DetailsElseLogicService.GetInstance().GetDetailsList(tempDetails, PositionType._5, tempNumberList);
                if (tempList != null && tempList.Count > 0)
                {
                    tempListAll.AddRange(tempList);
                }
            }
            // The last element supplies the latest rank, so the order of the input list matters.
            string latestRank = tempNumberList[tempNumberList.Count - 1].RankIdStr;
            var datasSingle = SetRank_Single(tempListAll, latestRank);
            return datasSingle;
        }
        #region 单式方法
        private List<NoticeInfoExMany> SetRank_Single(List<NoticeInfoExMany> detailsList, string latestRank)
        {
            // Returns null rather than an empty list when nothing was collected, so
            // StartRanking_Single can also return null.
            if (detailsList == null || detailsList.Count == 0)
            {
                return null;
            }
            List<NoticeInfoExMany> tempList = new List<NoticeInfoExMany>();
            NoticeInfoExMany currSorter = null;
            int currLost = 0;
            for (int i = 0; i < detailsList.Count; i++)
            {
                currSorter = detailsList[i];
                currLost = DetailsBaseService.GetInstance().GetResultForCurrLost(currSorter.DetailsStr);
                // A row counts as current only when NormalDetailsStr ends with the streak followed
                // by ";" and the streak is 9 or more. For example, streak 12 with text ending
                // "12;" gets currLostPre, while streak 12 ending "8;" or streak 5 gets
                // strPreHistory.
                if (currSorter.NormalDetailsStr.EndsWith(currLost.ToString() + ";") && currLost >= 9)
                {
                    currSorter.Remark3 = currLostPre;
                }
                else
                {
                    currSorter.Remark3 = strPreHistory;
                }
                // The rows are changed in place and the same objects are returned, each carrying
                // the shared latest rank and Remark1 "00".
                currSorter.LostEndRank = latestRank;
                currSorter.Remark1 = "00";
                if (currSorter != null)
                {
                    tempList.Add(currSorter);
                }
            }
            return tempList;
        }
        #endregion
    }
}
