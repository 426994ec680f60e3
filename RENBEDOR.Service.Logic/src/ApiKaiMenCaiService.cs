/*
 * Scrapes one chart page into today's draws, with an address only for YunNan; other types get an
 * empty string. ToNumberList walks every "t_tr2" row under "tablelist". It reads the issue from
 * the first child node of the row's second child node and the number from the first child node of
 * the third. Issues prefixed with CurrentDate are kept, and the result is returned ordered by
 * NumId.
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
    public class ApiKaiMenCaiService : GrapServiceImp
    {
        private static ApiKaiMenCaiService instance;

        public static ApiKaiMenCaiService GetInstance()
        {
            if (instance == null)
                instance = new ApiKaiMenCaiService();
            return instance;
        }

        public override string GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            string urlPath = string.Empty;
            if (cpType == CpType.YunNan)
                urlPath = "https://www.km28.com/gp_chart/ynssc/0/100.html";
            return urlPath;
        }

        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            Document doc = NSoupClient.Parse(htmlStr);
            Element root = doc.GetElementById("tablelist");
            Elements datas = root.GetElementsByClass("t_tr2");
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
                // cnText holds the issue and peroidStr the drawn number; both are read before the
                // date check, so every "t_tr2" row needs at least three child nodes, each with a
                // child.
                cnText = eles[eleIndex].ChildNodes[1].ChildNodes[0].ToString();
                peroidStr = eles[eleIndex].ChildNodes[2].ChildNodes[0].ToString();
                if (cnText.StartsWith(CurrentDate) == false)
                    continue;
                // The 8 leading characters are dropped, so an issue of 8 characters plus "042"
                // gives RankIdStr "042" and rank 42.
                numStr = cnText.Remove(0, 8);
                kEY = int.Parse(numStr);
                if (startRank != null && kEY < startRank.Value)
                    continue;
                tempInfo = new NumberInfo();
                tempInfo.Date = currentDateStr;
                tempInfo.RankId = kEY;
                tempInfo.RankIdStr = numStr;
                // NumId is computed from the full issue text.
                tempInfo.NumId = NumIdService.GetInstance().GetNumId(cnText);
                tempInfo.Time = TimeService.GetInstance().GetOpenTimeBy(cpType, null, tempInfo.RankId);
                // The number is stored as the node's ToString() result, unchanged.
                tempInfo.Number = peroidStr;
                tempInfo.TypeIndex = typeIndex;
                tempInfo.TypeText = typeText;
                numberList.Add(tempInfo);
            }
            // A null startRank keeps every row.
            numberList = numberList.Where(c => startRank == null || c.RankId >= startRank).OrderBy(c => c.NumId).ToList();
            return numberList;
        }
    }
}
