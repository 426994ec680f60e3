/*
 * Builds numeric row ids by joining a date string and a rank string and parsing the result as a
 * decimal; matching string forms are built too. Rank text comes from RankService. HasFourRank
 * decides whether the rank part has four digits instead of three, so ids for the two kinds of type
 * differ in length.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;

namespace RENBEDOR.Service.Logic
{
    public class NumIdService
    {
        private static NumIdService instance;
        public static NumIdService GetInstance()
        {
            if (instance == null)
                instance = new NumIdService();
            return instance;
        }

        public decimal GetNumId(string str)
        {
            return UtilForParse.ToDecimal(str);
        }

        public decimal GetNumId(CpTypeObj obj, string date, int rankId)
        {
            bool hasFourRank = RankService.GetInstance().HasFourRank(obj.Type);
            var rankStr = RankService.GetInstance().HandleRankType(rankId, hasFourRank);
            // Decimal holds long digit strings: an 11-digit id like the one in GetFirstNumId's
            // note exceeds int.MaxValue, 2147483647.
            string numIdStr = date + rankStr;
            return UtilForParse.ToDecimal(numIdStr);
        }

        /// <summary>
        /// The caller supplies the rank already formatted. No padding is added, so rank must carry
        /// its own leading zeros.
        /// </summary>
        public decimal GetNumId(string date, string rank)
        {
            string numIdStr = date + rank;
            return UtilForParse.ToDecimal(numIdStr);
        }

        public string GetNumIdStr(string date, string rank)
        {
            return date + rank;
        }

        public string GetNumIdStr(string date, int rankId, bool hasFourRank = false)
        {
            string rank = RankService.GetInstance().HandleRankType(rankId, hasFourRank);
            return GetNumIdStr(date, rank);
        }


        /// <summary>
        /// 比如：时时彩第一行的编号，当天第一排：20200202001
        /// </summary>
        /// <param name="cpType"></param>
        /// <returns></returns>
        public decimal GetFirstNumId(CpType cpType)
        {
            bool hasFourRank = RankService.GetInstance().HasFourRank(cpType);
            var strRank = hasFourRank ? "0001" : "001";
            // With four ranks the suffix is 0001, so the id is one digit longer than the 001 form.
            // For the same date it is also the larger number.
            string strNumId = CommonStatic.currentDate + strRank;
            return UtilForParse.ToDecimal(strNumId);
        }
    }
}
