/*
 * Parses a results page into today's draw list for the ChongQing type, using one fixed GBK-encoded
 * address from GetUrlPath. ToNumberList joins the text of every "red"-class element inside the
 * "his-tab" element and splits it on spaces. It turns each 5-character token into a NumberInfo
 * whose rank is that token's position in the list. Ids, rank strings and open times come from the
 * NumberService, NumIdService and TimeService singletons, and the result is sorted by NumId.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using NSoup;
using NSoup.Nodes;
using NSoup.Select;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class Api360CaiService_ChongQing : GrapServiceImp
    {
        /// <summary>
        /// Created by GetInstance on first call and reused by every later call.
        /// </summary>
        private static Api360CaiService_ChongQing instance;

        public static Api360CaiService_ChongQing GetInstance()
        {
            if (instance == null)
                instance = new Api360CaiService_ChongQing();
            return instance;
        }

        public override string GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            return "http://chart.cp.360.cn/kaijiang/ssccq/?r_a=MVv67v";
        }

        public override string GetEncodeStr()
        {
            return "GBK";
        }

        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            Document doc = NSoupClient.Parse(htmlStr);
            Element listdom = doc.Body.GetElementById("his-tab");
            Elements trRoot = listdom.GetElementsByTag("tr");
            Elements grayEs = listdom.GetElementsByClass("gray");
            Elements essR = listdom.GetElementsByClass("red");
            List<NumberInfo> numberList = new List<NumberInfo>();
            List<string> numList = null;
            NumberInfo tmpInfo = null;
            string onceN = string.Empty;
            string typeIndex = ((int)cpType).ToString();
            string typeText = CpTypeService.GetInstance().GetNameForShort(cpType);
            string numStr = essR.Text;
            var numList0 = UtilToBaseService.GetInstance().ToStrList(numStr, " ", true);
            if (numList0 == null || numList0.Count == 0)
                return null;
            string timeStr = string.Empty;
            int key = 0;
            for (int index = 0; index < numList0.Count; index++)
            {
                timeStr = numList0[index];
                // Only 5-character tokens count as draws; other tokens are skipped but still use
                // up a position, so tokens "12345", "x", "67890" give ranks 1 and 3.
                if (string.IsNullOrEmpty(timeStr) || timeStr.Length != 5)
                    continue;
                key = index + 1;
                // Items below startRank are dropped here already, so the later Where only repeats
                // the same test.
                if (startRank != null && key < startRank.Value)
                    continue;
                tmpInfo = new NumberInfo();
                tmpInfo.Date = CommonStatic.currentDate;
                tmpInfo.RankId = key;
                tmpInfo.RankIdStr = NumberService.GetInstance().HandleRankType(tmpInfo.RankId, false);
                // NumId is derived from today's date followed by the formatted rank string.
                tmpInfo.NumId = NumIdService.GetInstance().GetNumId(tmpInfo.Date + tmpInfo.RankIdStr);
                tmpInfo.Time = TimeService.GetInstance().GetOpenTimeBy(cpType, null, tmpInfo.RankId);
                tmpInfo.Number = timeStr;
                tmpInfo.TypeIndex = typeIndex;
                tmpInfo.TypeText = typeText;
                numberList.Add(tmpInfo);
            }
            // With a null startRank every item is kept.
            numberList = numberList.Where(c => startRank == null || c.RankId >= startRank).OrderBy(c => c.NumId).ToList();
            return numberList;
        }
    }
}
