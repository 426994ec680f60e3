/*
 * Builds draws for an extended lottery type from stored draws of a source type instead of scraping
 * a page. The type's enum name gives the source type, a span (a digit in the name) and a remainder
 * (a final letter A to J). Each source draw whose rank leaves that remainder is copied with its
 * rank divided by the span. Source draws are read through NumberBaseDAL in descending order, and
 * the result is filtered by startRank and sorted by NumId.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class ApiKuoZhanService
    {
        private static ApiKuoZhanService instance;

        public static ApiKuoZhanService GetInstance()
        {
            if (instance == null) instance = new ApiKuoZhanService();
            return instance;
        }


        public List<NumberInfo> GetNumberList(CpType cpType, int? startRank)
        {
            string type =  cpType.ToString();
            CpTypeObj tempObj = CpTypeObjService.GetInstance().GetObjByType(cpType);
            CpType sourceType = GetSourceCpType(tempObj.EnumName);


            CpTypeObj sourceObj = CpTypeObjService.GetInstance().GetObjByType(sourceType);
            List<NumberInfo> sourceList = NumberBaseDAL.GetInstance().GetNumberList(sourceObj, Core.Common.SortType.Desc);
            // Returns null when the source type has no stored draws.
            if (sourceList == null || sourceList.Count == 0) return null;

            int span = GetSpanTime( tempObj.EnumName );
            int leftNum = GetLeftNum( tempObj.EnumName);
            string typeIndex = tempObj.EnumIndexStr;
            string typeText = tempObj.ShortName;
            int rank = 0;
            int kuozhanRank = 0;
            NumberInfo kuozhanNum = null;
            string date = CommonStatic.currentDate;
            List<NumberInfo> kuozhanList = new List<NumberInfo>();
            bool isLiuHeCai = NumberService.GetInstance().HasFourRank( cpType);

            for (int i=0;i<sourceList.Count;i++)
            {
                rank = sourceList[i].RankId;
                // For example, a name containing "3" and ending in "B" gives span 3 and remainder
                // 1. Rank 7 is kept because 7 % 3 = 1 and becomes rank 2; rank 9 is skipped.
                if (rank % span != leftNum ) continue;

                kuozhanRank = rank / span;

                // A null startRank keeps every derived draw, as in the other grabbers.
                if(!startRank.HasValue || kuozhanRank >=startRank.Value)
                {
                    kuozhanNum = new NumberInfo();
                    kuozhanNum.Date=sourceList[i].Date;
                    kuozhanNum.Time = sourceList[i].Time;
                    kuozhanNum.Number = sourceList[i].Number;
                    kuozhanNum.RankId = kuozhanRank;
                    // How the rank is formatted depends on whether HasFourRank is true for the
                    // requested type.
                    kuozhanNum.RankIdStr = NumberService.GetInstance().HandleRankType(kuozhanNum.RankId, isLiuHeCai);
                    // The NumId uses today's date, not the source draw's Date, which is copied
                    // onto the record above.
                    kuozhanNum.NumId = NumIdService.GetInstance().GetNumId( date + kuozhanNum.RankIdStr);
                    kuozhanNum.TypeIndex = typeIndex;
                    kuozhanNum.TypeText = typeText;
                    kuozhanList.Add(kuozhanNum);
                }
            }

            // Repeats the startRank check and orders the result by ascending NumId.
            kuozhanList = kuozhanList.Where(c=>!startRank.HasValue || c.RankId>= startRank).OrderBy(c=>c.NumId).ToList();

            return kuozhanList;
        }



        private CpType GetSourceCpType( string cpTypeStr)
        {
            // The checks run in order and the first match wins. A name matching none of them falls
            // back to the same source as the "TengXun" case.
            if (cpTypeStr.Contains("HeNei")) return CpType.河内外网;
            if (cpTypeStr.Contains("TengXun")) return CpType.腾讯分分彩;
            if (cpTypeStr.Contains("QQ")) return CpType.南方幸运5;
            if (cpTypeStr.Contains("DongJing")) return CpType.东京1分彩;
            return CpType.腾讯分分彩;
        }

        private int GetLeftNum( string cpTypeStr)
        {
            // Final letters A through J map to remainders 0 through 9. Any other ending gives 0.
            if (cpTypeStr.EndsWith("A")) return 0;
            if (cpTypeStr.EndsWith("B")) return 1;
            if (cpTypeStr.EndsWith("C")) return 2;
            if (cpTypeStr.EndsWith("D")) return 3;
            if (cpTypeStr.EndsWith("E")) return 4;
            if (cpTypeStr.EndsWith("F")) return 5;
            if (cpTypeStr.EndsWith("G")) return 6;
            if (cpTypeStr.EndsWith("H")) return 7;
            if (cpTypeStr.EndsWith("I")) return 8;
            if (cpTypeStr.EndsWith("J")) return 9;
            return 0;
        }

        private int GetSpanTime( string cpTypeStr )
        {
            // The first digit found, checked from 2 to 9, wins. A name whose only digits are "10"
            // returns 10. A name with no matching digit returns 1, and every rank % 1 is 0, so
            // each source draw is kept only when the remainder is 0.
            if (cpTypeStr.Contains("2")) return 2;
            if (cpTypeStr.Contains("3")) return 3;
            if (cpTypeStr.Contains("4")) return 4;
            if (cpTypeStr.Contains("5")) return 5;
            if (cpTypeStr.Contains("6")) return 6;
            if (cpTypeStr.Contains("7")) return 7;
            if (cpTypeStr.Contains("8")) return 8;
            if (cpTypeStr.Contains("9")) return 9;
            if (cpTypeStr.Contains("10")) return 10;

            return 1;
        }

    }
}
