/*
 * Scrapes one page per lottery type and builds today's draws from parallel columns; ChongQing,
 * TianJin, XinJiang and NeiMengGu have addresses, and any other type gets an empty string.
 * ToNumberList reads the issue column ("chart-bg-qh") and five ball columns ("ball-c1" to
 * "ball-c5") as separate space-split token lists. It then joins the five balls at the same index
 * into one number string per issue. Only issues prefixed with CurrentDate are kept, each item's
 * rank is the issue suffix, and the list is returned ordered by NumId.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using NSoup;
using NSoup.Nodes;
using NSoup.Select;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class ApiAcaileService : GrapServiceImp
    {
        private static ApiAcaileService instance;

        public static ApiAcaileService GetInstance()
        {
            if (instance == null)
                instance = new ApiAcaileService();
            return instance;
        }

        public override string GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            string urlPath = string.Empty;
            if (cpType == CpType.ChongQing)
                urlPath = "http://ssc.icaile.com/cqssc.php";
            else if (cpType == CpType.TianJin)
                urlPath = "http://ssc.icaile.com/tjssc.php";
            else if (cpType == CpType.XinJiang)
                urlPath = "http://ssc.icaile.com/xjssc.php";
            else if (cpType == CpType.NeiMengGu)
                urlPath = "http://ssc.icaile.com/nmgssc.php";
            return urlPath;
        }

        public override string GetEncodeStr()
        {
            return "UTF-8";
        }

        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            Document doc = NSoupClient.Parse(htmlStr);
            Elements timeListE = doc.GetElementsByClass("chart-bg-qh");
            Elements wanE = doc.GetElementsByClass("ball-c1");
            Elements qianE = doc.GetElementsByClass("ball-c2");
            Elements baiE = doc.GetElementsByClass("ball-c3");
            Elements shiE = doc.GetElementsByClass("ball-c4");
            Elements geE = doc.GetElementsByClass("ball-c5");
            // Every list is indexed with the same position in the loop below, so the six columns
            // must yield tokens in the same order; a ball list shorter than timeList throws when
            // indexed.
            var timeList = UtilToBaseService.GetInstance().ToStrList(timeListE.Text, " ", true);
            var wanList = UtilToBaseService.GetInstance().ToStrList(wanE.Text, " ", true);
            var qianList = UtilToBaseService.GetInstance().ToStrList(qianE.Text, " ", true);
            var baiList = UtilToBaseService.GetInstance().ToStrList(baiE.Text, " ", true);
            var shiList = UtilToBaseService.GetInstance().ToStrList(shiE.Text, " ", true);
            var geList = UtilToBaseService.GetInstance().ToStrList(geE.Text, " ", true);
            string typeIndex = ((int)cpType).ToString();
            string typeText = CpTypeService.GetInstance().GetNameForShort(cpType);
            string timeStr = string.Empty;
            int key = 0;
            string numbers = string.Empty;
            NumberInfo tmpInfo = null;
            List<NumberInfo> numberList = new List<NumberInfo>();
            for (int index = 0; index < timeList.Count; index++)
            {
                timeStr = timeList[index];
                // The issue must start with CurrentDate; for an issue made of 8 leading characters
                // plus "023", Remove(0, 8) leaves "023" and the rank becomes 23.
                if (string.IsNullOrEmpty(timeStr) || timeStr.StartsWith(CurrentDate) == false)
                    continue;
                numbers = timeStr.Remove(0, 8);
                key = int.Parse(numbers);
                if (startRank != null && key < startRank.Value)
                    continue;
                tmpInfo = new NumberInfo();
                tmpInfo.Date = CommonStatic.currentDate;
                tmpInfo.RankId = key;
                // RankIdStr keeps the suffix exactly as written, leading zeros included, instead
                // of going through HandleRankType.
                tmpInfo.RankIdStr = numbers;
                // NumId is computed from the whole issue token, not from date plus rank string.
                tmpInfo.NumId = NumIdService.GetInstance().GetNumId(timeStr);
                tmpInfo.Time = TimeService.GetInstance().GetOpenTimeBy(cpType, null, tmpInfo.RankId);
                // The ball at this index is taken from each column in order, first to fifth, and
                // concatenated into one string.
                tmpInfo.Number = wanList[index] + qianList[index] + baiList[index] + shiList[index] + geList[index];
                tmpInfo.TypeIndex = typeIndex;
                tmpInfo.TypeText = typeText;
                numberList.Add(tmpInfo);
            }
            // A null startRank keeps every item.
            numberList = numberList.Where(c => startRank == null || c.RankId >= startRank).OrderBy(c => c.NumId).ToList();
            return numberList;
        }
    }
}
