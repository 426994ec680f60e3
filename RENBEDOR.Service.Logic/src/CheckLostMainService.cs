/*
 * Finds the first missing period in a run of recent draws of one lottery type. The string overload
 * loads rows for the type and the DataTable overload converts rows; both hand off to the list
 * overload. The list overload walks the draws from newest to oldest and expects each RankId to be
 * one less than the one before, with rank 1 wrapping back to the type's MaxRank. Zero from the
 * list overload means no gap was found.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class CheckLostMainService
    {
        private static CheckLostMainService instance = null;

        public static CheckLostMainService GetInstance()
        {
            if (instance == null)
                instance = new CheckLostMainService();

            return instance;
        }

        /// <summary>
        /// 检查是否漏期,如果漏期,返回漏期期号
        /// </summary>
        public string CheckHasLostRank(CpType cpType, int checkLatestCount = 50, bool returnNumId = false)
        {
            CpTypeObj obj = CpTypeService.GetInstance().GetObjByCpType(cpType);
            List<NumberInfo> list = NumberBaseDAL.GetInstance().GetNumberList(obj, checkLatestCount, SortType.Asc);
            if (list == null || list.Count <= 1)
                return null;

            // The list overload returns zero for no gap, and that is turned into null here, as is
            // a result with fewer than two rows.
            decimal lostRank = CheckHasLostRank(list, checkLatestCount, returnNumId);
            if (lostRank == decimal.Zero)
                return null;

            return lostRank.ToString();
        }

        /// <summary>
        /// 检查是否漏期,如果漏期,返回漏期期号
        /// </summary>
        /// <param name="numberList">已按期号由大到小进行排序</param>
        public decimal CheckHasLostRank(List<NumberInfo> numberList, int checkLatestCount = 50, bool returnNumId = false)
        {
            if (numberList == null || numberList.Count <= 1)
                return decimal.Zero;

            // The list is re-sorted newest first by NumId whatever order it arrives in. The type
            // config is looked up from the first item of the caller's unsorted list, and MaxRank
            // stays 100 when no entry matches.
            List<NumberInfo> list = numberList.OrderByDescending(c => c.NumId).ToList<NumberInfo>();
            int maxRank = 100;
            EnumAttrCpType cpType = StaticEntity.cpTypeList.Find(c => c.EnumIndexStr.Equals(numberList[0].TypeIndex));
            if (cpType != null)
                maxRank = cpType.CpTypeConfig.MaxRank;

            // A newest rank of 1 makes MaxRank the expected predecessor, so with MaxRank 120 the
            // ranks 1, 120, 119 count as unbroken.
            int tempRank = list[0].RankId == 1 ? (maxRank + 1) : list[0].RankId;
            int currentRank = 0;
            int distinct = 0;
            int maxCount = list.Count <= checkLatestCount ? list.Count : checkLatestCount;
            for (int i = 0; i < maxCount; i++)
            {
                if (i == 0)
                    continue;

                currentRank = UtilForParse.ToInt(list[i].RankId);
                // Any step other than exactly one counts as a gap, including a repeated rank. For
                // example, ranks 5, 4, 2 reach i = 2 with tempRank 4, so the result is 3; with
                // returnNumId it is the NumId of the rank-2 row instead.
                distinct = tempRank - currentRank;
                if (distinct == 1)
                    tempRank = currentRank;
                else
                {
                    if (returnNumId)
                        return list[i].NumId;

                    return (tempRank - 1);
                }

                // After rank 1 the next older draw is expected to be MaxRank, from the wrap at the
                // end of a cycle.
                if (currentRank == 1)
                    tempRank = (maxRank + 1);
            }

            // This line is reached only when every step was one or the loop never ran, so distinct
            // is 1 or 0 and the result is zero.
            return distinct <= 1 ? 0 : distinct;
        }

        /// <summary>
        /// 检查是否漏期,如果漏期,返回漏期期号
        /// </summary>
        /// <param name="dt">已按期号由大到小进行排序</param>
        public decimal CheckHasLostRank(DataTable dt, int checkLatestCount = 50, bool returnNumId = false)
        {
            if (dt == null || dt.Rows.Count == 0)
                return decimal.Zero;

            List<NumberInfo> numberList = UtilForT.ToList<NumberInfo>(dt, true);
            return CheckHasLostRank(numberList, checkLatestCount, returnNumId);
        }
    }
}
