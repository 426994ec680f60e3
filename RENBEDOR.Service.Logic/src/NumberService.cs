/*
 * Gathers draw-number helpers behind one singleton. Rank formatting and splitting, position
 * extraction and number trimming are passed unchanged to RankService, NumberServicePosition and
 * NumberService3D. Counting distinct characters and building a numeric draw id are done here.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.Logic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class NumberService
    {
        #region 单例模式部分
        private static NumberService instance;
        public static NumberService GetInstance()
        {
            if (instance == null)
            {
                instance = new NumberService();
            }
            return instance;
        }
        #endregion
        #region 期号相关部分
        public bool HasFourRank(CpType cpType)
        {
            return RankService.GetInstance().HasFourRank(cpType);
        }
        public string HandleRankType(string rank, bool hasFourRank = false)
        {
            return RankService.GetInstance().HandleRankType(rank, hasFourRank);
        }
        public string HandleRankType(int? rank, bool hasFourRank = false)
        {
            return RankService.GetInstance().HandleRankType(rank, hasFourRank);
        }
        public decimal GetRankByNumId(decimal numId)
        {
            return RankService.GetInstance().GetRankByNumId(numId);
        }
        #endregion
        #region 号码中相关部分
        public string GetNumberForTargetPosition(string openNumber, string positionId)
        {
            return NumberServicePosition.GetInstance().GetNumberForTargetPosition(openNumber, positionId);
        }
        public string GetNumberForSingle(string openNumber, string positionId, int index)
        {
            return NumberServicePosition.GetInstance().GetNumberForSingle(openNumber, positionId, index);
        }
        #endregion

        #region 期号处理
        public string HandleRankSplit(string rank, int keepLength = 3)
        {
            return RankService.GetInstance().HandleRankSplit(rank, keepLength);
        }
        /// <summary>
        /// The int overload goes through the string overload and back. int.Parse throws if the
        /// split text is not numeric, and leading zeros are lost, so "007" becomes 7.
        /// </summary>
        public int HandleRankSplit(int rank, int keepLength = 3)
        {
            string rankStr = HandleRankSplit(rank.ToString(), keepLength);
            return int.Parse(rankStr);
        }
        #endregion
        #region 号码截位处理
        public string HandleNumTrim(string num, TrimType trimType, string trimNumStr)
        {
            return NumberService3D.GetInstance().HandleNumTrim(num, trimType, trimNumStr);
        }
        #endregion


        #region 其他
        /// <summary>
        /// Counts distinct characters, not digits by value: "12213" gives 3. Null or empty input
        /// gives 0.
        /// </summary>
        public int GetDiffNumberCount(string number)
        {
            if (string.IsNullOrEmpty(number))
            {
                return 0;
            }
            List<char> numberList = new List<char>();
            for (int i = 0; i < number.Length; i++)
            {
                if (!numberList.Contains(number[i]))
                {
                    numberList.Add(number[i]);
                }
            }
            return numberList.Count;
        }
        public decimal GetNumIdBy(DateTime date, string rank, bool hasFourRank = false)
        {
            // A rank of four or more characters is treated as a full id and parsed directly, with
            // 0 as the fallback. A shorter rank is normalised by HandleRankType, prefixed with the
            // date as year-month-day, and the joined text is converted by NumIdService. A null
            // rank throws here.
            if (rank.Length >= 4)
            {
                return UtilForParse.ToDecimal(rank, 0);
            }
            string currentDateStr = string.Empty;
            string formatDateStr = UtilForDateTime.FormatTime(date, DateType._Str_YearMonthDay, null);
            string rankStr = HandleRankType(rank, hasFourRank);
            return NumIdService.GetInstance().GetNumId(formatDateStr + rankStr);
        }
        #endregion
    }
}
