/*
 * Normalises rank strings to three or four digits and extracts ranks from numeric ids. The width
 * comes from the CpType's RankLength in the shared StaticEntity.cpTypeList. All HandleRankType
 * overloads end in the string version: the int form converts to text first, and the CpType forms
 * first look up whether four digits apply.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    public class RankService
    {
        private static RankService instance;
        public static RankService GetInstance()
        {
            if (instance == null) instance = new RankService();
            return instance;
        }

        /// <summary>
        /// 是否是四个字符的排名标识
        /// </summary>
        /// <param name="cpType"></param>
        /// <returns></returns>
        public bool HasFourRank(CpType cpType)
        {
            string enumName = cpType.ToString();
            // Looks the type up by enum name in the cached list that CpTypeServiceDB refreshes; an
            // unknown type counts as three-digit.
            EnumAttrCpType attr = StaticEntity.cpTypeList.Find(c => c.EnumName.Equals(enumName));
            if (attr == null) return false;

            int rankLength = attr.CpTypeConfig.RankLength;
            return rankLength == 4;
        }

        /// <summary>
        /// 处理排名
        /// </summary>
        /// <param name="rank"></param>
        /// <param name="hasFourRank"></param>
        /// <returns></returns>
        public string HandleRankType(string rank, bool hasFourRank = false)
        {
            if (string.IsNullOrEmpty(rank)) return null;

            rank = rank.Replace(" ", "");

            string resultStr = string.Empty;

            // Any all-zero rank of one to four digits becomes the first rank, 001 or 0001.
            if (rank.Equals("0") || rank.Equals("00") || rank.Equals("000") || rank.Equals("0000")) // 结果是"0"或者"00"或者"000"或者"0000"
            {
                resultStr = hasFourRank ? "0001" : "001";
            }
            else  // 除此之外
            {
                // 长度
                int rankLength = rank.Length;

                // Short ranks are left-padded with zeros to three characters, so 7 becomes 007 and
                // 42 becomes 042.
                if (rankLength == 1)      // 结果是"0"
                {
                    resultStr = string.Format("00" + rank);
                }
                else if (rankLength == 2) // 结果是"00"
                {
                    resultStr = string.Format("0" + rank);
                }
                else if (rankLength == 3) // 结果是"000"
                {
                    resultStr = rank;
                }
                else if (rankLength == 4) // 结果是"0000"
                {
                    // A four-character rank stays whole only in four-digit mode; otherwise its
                    // first character is dropped, so 1234 becomes 234.
                    resultStr = hasFourRank ? rank : rank.Remove(0, 1);
                }
                else if (rankLength >= 5) // 其他  
                {
                    int accDt = hasFourRank ? 4 : 3;
                    // Longer values keep only their last 3 or 4 characters, so 123456 gives 456,
                    // or 3456 in four-digit mode.
                    resultStr = rank.Remove(0, rankLength - accDt);
                }

                // In four-digit mode a three-character result is padded once more, so 7 ends as
                // 0007.
                if (hasFourRank && resultStr.Length == 3)
                {
                    resultStr = "0" + resultStr;
                }
            }

            return resultStr;
        }

        /// <summary>
        /// 处理排名
        /// </summary>
        /// <param name="rank"></param>
        /// <param name="hasFourRank"></param>
        /// <returns></returns>
        public string HandleRankType(int? rank, bool hasFourRank = false)
        {
            if (rank == null) return null;
            string rankStr = rank.Value.ToString();
            return this.HandleRankType(rankStr, hasFourRank);
        }

        public string HandleRankType(int? rank, CpType cpType)
        {
            bool hasFourRank = this.HasFourRank(cpType);
            return this.HandleRankType(rank, hasFourRank);
        }

        public string HandleRankType(string rank, CpType cpType)
        {
            bool hasFourRank = this.HasFourRank(cpType);
            return this.HandleRankType(rank, hasFourRank);
        }

        public decimal GetRankByNumId(decimal numId)
        {
            // Ids up to 10000 are returned as ranks. Ids of 100000000000 or more keep their last
            // four digits, and the rest keep their last three. So 1234567 gives 567, and
            // 123456789012 gives 9012.
            if (numId <= 10000) return numId;
            else if (numId >= 100000000000) return numId % 10000;
            else return numId % 1000;
        }

        public decimal GetRankByNumId(string numId)
        {
            // The text is converted by UtilForParse.ToDecimal before the same rules apply.
            decimal numIdDec = UtilForParse.ToDecimal(numId);
            return this.GetRankByNumId(numIdDec);
        }


        public string HandleRankSplit(string rank, int keepLength = 3)
        {
            string resultStr = rank;
            if (!string.IsNullOrEmpty(rank))
            {
                // Keeps the last keepLength characters, so ABCDE with the default of 3 gives CDE.
                // Null, empty or shorter input comes back unchanged.
                if (rank.Length > keepLength) resultStr = rank.Remove(0, rank.Length - keepLength);
            }
            return resultStr;
        }

        public int GetMaxRank(CpTypeObj obj)
        {
            // Matches by enum name or by enum index, and returns 0 when the type is not in the
            // cached list.
            EnumAttrCpType attr = StaticEntity.cpTypeList.Find(c => c.EnumName.Equals(obj.EnumName) || c.EnumIndex == obj.EnumIndex);
            if (attr == null) return 0;

            return attr.CpTypeConfig.MaxRank;
        }
    }
}
