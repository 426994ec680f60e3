/*
 * Scrapes a trend page into today's draws, with an address only for ChongQing, reading element
 * attributes instead of text. ToNumberList finds every element with a "data-period" attribute
 * under "cpdata" and prefixes that period with "20" to form the issue. It reads the number from
 * "data-award", keeps issues starting with CurrentDate, and returns them ordered by NumId.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using NSoup;
using NSoup.Nodes;
using NSoup.Select;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class ApiWangYiService : GrapServiceImp
    {
        private static ApiWangYiService instance;

        public static ApiWangYiService GetInstance()
        {
            if (instance == null)
                instance = new ApiWangYiService();
            return instance;
        }

        public override string GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            string urlPath = string.Empty;
            if (cpType == CpType.ChongQing)
                urlPath = "http://trend.caipiao.163.com/cqssc/?periodNumber=100";
            return urlPath;
        }

        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            Document doc = NSoupClient.Parse(htmlStr);
            Element root = doc.GetElementById("cpdata");
            Elements datas = root.GetElementsByAttribute("data-period");
            Element[] eles = datas.ToArray();
            if (eles == null || eles.Length == 0)
                return null;
            var typeIndex = ((int)cpType).ToString();
            string typeText = CpTypeService.GetInstance().GetNameForShort(cpType);
            var currentDateStr = CommonStatic.currentDate;
            int kEY = 0;
            string numStr = string.Empty;
            NumberInfo tempInfo = null;
            List<NumberInfo> numberList = new List<NumberInfo>();
            string cnText = string.Empty, peroidStr = string.Empty;
            for (int eleIndex = 0; eleIndex < eles.Length; eleIndex++)
            {
                // The "20" prefix is added before the StartsWith test and the 8-character cut, so
                // both work on the prefixed value.
                cnText = "20" + eles[eleIndex].Attr("data-period").ToString();
                peroidStr = eles[eleIndex].Attr("data-award").ToString();
                if (cnText.StartsWith(CurrentDate) == false)
                    continue;
                // An issue of 8 leading characters plus "015" gives RankIdStr "015" and rank 15.
                numStr = cnText.Remove(0, 8);
                kEY = int.Parse(numStr);
                if (startRank != null && kEY < startRank.Value)
                    continue;
                tempInfo = new NumberInfo();
                tempInfo.Date = currentDateStr;
                tempInfo.RankId = kEY;
                tempInfo.RankIdStr = numStr;
                tempInfo.NumId = NumIdService.GetInstance().GetNumId(cnText);
                tempInfo.Time = TimeService.GetInstance().GetOpenTimeBy(cpType, null, tempInfo.RankId);
                // Spaces inside the award value are removed, so "1 2 3 4 5" is stored as "12345".
                tempInfo.Number = peroidStr.Replace(" ", "");
                tempInfo.TypeIndex = typeIndex;
                tempInfo.TypeText = typeText;
                numberList.Add(tempInfo);
            }
            // A null startRank keeps every parsed draw.
            numberList = numberList.Where(c => startRank == null || c.RankId >= startRank).OrderBy(c => c.NumId).ToList();
            return numberList;
        }
    }
}
