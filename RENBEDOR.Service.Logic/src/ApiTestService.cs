/*
 * Produces a single random draw for testing without reading any page. GetHtmlString returns a
 * fixed text without using its arguments, and ToNumberList ignores htmlStr. ToNumberList builds
 * one NumberInfo whose rank is startRank and whose number is a random value passed through
 * HandleNumTrim.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class ApiTestService : GrapServiceImp
    {
        private static ApiTestService instance;

        public static ApiTestService GetInstance()
        {
            if (instance == null)
                instance = new ApiTestService();
            return instance;
        }

        public override string GetHtmlString(CpType cpType, GrapUrlType urlPathType, decimal? startNumId = null)
        {
            return "测试彩";
        }

        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            // A null startRank defaults to 1, so the single item always gets a concrete rank.
            if (startRank == null)
                startRank = 1;
            Random r = new Random();
            // The upper bound of Next is exclusive, so n falls between 1 and 99998.
            int n = r.Next(1, 99999);
            var numStatus =NumberService.GetInstance().HandleNumTrim(n.ToString(), TrimType.HeadTrim, "0");
            List<NumberInfo> numberList = new List<NumberInfo>();
            string typeIndex = ((int)cpType).ToString();
            string typeText = CpTypeService.GetInstance().GetNameForShort(cpType);
            NumberInfo numberInfo = new NumberInfo();
            numberInfo.Date = CommonStatic.currentDate;
            numberInfo.RankIdStr = NumberService.GetInstance().HandleRankType(startRank,false);
            numberInfo.RankId = (int)startRank;
            numberInfo.NumId = NumIdService.GetInstance().GetNumId(numberInfo.Date + numberInfo.RankIdStr);
            // The time is the current clock time formatted, not an open time from TimeService.
            numberInfo.Time = TimeBaseService.GetInstance().FormatTime(System.DateTime.Now,DateType._Date_HourMinuteSecond);
            numberInfo.Number = numStatus;
            numberInfo.TypeIndex = typeIndex;
            numberInfo.TypeText = typeText;
            numberList.Add(numberInfo);
            // The item's RankId equals startRank, so this filter always keeps it.
            numberList = numberList.Where(c => c.RankId >= startRank).OrderBy(c => c.NumId).ToList();
            return numberList;
        }
    }
}
