/*
 * Reads a history table from one fixed address and turns each table row into a NumberInfo stamped
 * with today's date. ToNumberList takes the text of each row's children inside "content_items" and
 * splits it on spaces. Token 2 becomes the issue and rank, and token 3 becomes the drawn numbers,
 * formatted by NumberService20_5. Token 1 becomes the time after HandleTimeStr shifts its hour.
 * Results go into the instance field numberList, which each call replaces, and are sorted by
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
    public class ApiDongJingService : GrapServiceImp
    {
        /// <summary>
        /// Set once in the private constructor from CommonStatic.currentDate; ToNumberList reads
        /// CommonStatic.currentDate directly.
        /// </summary>
        private string _currentDate;
        private static ApiDongJingService instance;

        public static ApiDongJingService GetInstance()
        {
            if (instance == null)
                instance = new ApiDongJingService();
            return instance;
        }

        /// <summary>
        /// Held on the singleton between calls; each ToNumberList call assigns a fresh list before
        /// filling it.
        /// </summary>
        List<NumberInfo> numberList = null;
        NumberInfo number = null;

        private ApiDongJingService()
        {
            if (string.IsNullOrEmpty(_currentDate))
                _currentDate = CommonStatic.currentDate;
        }

        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            Document doc = NSoupClient.Parse(htmlStr); 
            Element root = doc.Body.GetElementById("content_items");
            // A missing container or an empty row set returns null, while rows that all fail the
            // checks below return an empty list.
            if (root == null)
                return null;
            Elements tbodys = root.GetElementsByTag("tr");
            if (tbodys == null || tbodys.Count == 0)
                return null;
            var typeIndex = ((int)cpType).ToString();
            var typeText = CpTypeService.GetInstance().GetNameForShort(cpType);
            numberList = new List<NumberInfo>();
            string numInfoStr = string.Empty, issue = string.Empty;
            List<string> numInfoList = new List<string>();
            var currentDateStr = CommonStatic.currentDate;
            for (int tbIndex = 0; tbIndex < tbodys.Count; tbIndex++)
            {
                // Row text is split on spaces; index 1 is the time, 2 the issue, 3 the numbers, so
                // rows with fewer than 4 tokens are skipped.
                numInfoStr = tbodys[tbIndex].Children.Text;
                numInfoList = UtilForList.ToList(numInfoStr, " ");
                if (numInfoList == null || numInfoList.Count < 4)
                    continue;
                issue = numInfoList[2];
                // The filter uses int.Parse, which throws on a non-numeric issue, while RankId
                // below uses ToInt with a fallback of 0.
                if (startRank != null && int.Parse(issue) < startRank.Value)
                    continue;
                number = new NumberInfo();
                number.TypeIndex = typeIndex;
                number.TypeText = typeText;
                number.RankId = UtilForParse.ToInt(numInfoList[2], 0);
                number.RankIdStr = NumberService.GetInstance().HandleRankType(number.RankId, false);
                number.Date = currentDateStr;
                number.NumId = NumIdService.GetInstance().GetNumId(currentDateStr + number.RankIdStr);
                // Index 3 is present because rows with fewer than 4 tokens were skipped above.
                number.Number = NumberService20_5.GetInstance().GetNumberForArray(numInfoList[3]," ");
                // The hour is shifted before formatting, and the raw time token is passed to
                // FormatTime as well.
                var t = HandleTimeStr(numInfoList[1]);
                number.Time = UtilForDateTime.FormatTime(t, DateType._Date_HourMinuteSecond, numInfoList[1]);
                numberList.Add(number);
            }
            if (numberList.Count > 0)
                numberList = numberList.OrderBy(c => c.NumId).ToList();
            return numberList;
        }

        /// <summary>
        /// Lowers the hour by one when it is above 7: "9:30:00" becomes "8:30:00", "09:30" becomes
        /// "8:30", and "7:15:00" stays as it is. The text before the first colon is read with
        /// ToInt, defaulting to 0, and null or empty input returns null.
        /// </summary>
        private string HandleTimeStr(string timeStr)
        {
            if (string.IsNullOrEmpty(timeStr))
                return null;
            int index = timeStr.IndexOf(":");
            string hh = timeStr.Substring(0, index);
            string res = timeStr.Remove(0, index + 1);
            int r1 = UtilForParse.ToInt(hh, 0);
            return (r1 <= 7 ? r1 : r1 - 1) + ":" + res;
        }

        public override string GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            return "http://www.tokyokeno.jp/game/history";
        }
    }
}
