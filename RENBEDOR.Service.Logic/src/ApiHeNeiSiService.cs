/*
 * Loads and parses a five-digit draw source itself instead of using the page it is given.
 * ToNumberList ignores htmlStr and builds a URL from today's date and an hour derived from
 * startRank. It downloads that page and reads each element with class "item" by fixed child-node
 * positions into a time, a rank and five digits. GetHtmlString returns a placeholder because the
 * download happens inside ToNumberList. A page with no items returns null; any exception returns
 * the records collected up to that point. Records are filtered by startRank and sorted by NumId.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using RENBEDOR.Service.CommonUtil;
using NSoup;
using NSoup.Nodes;
using NSoup.Select;

namespace RENBEDOR.Service.Logic
{
    public class ApiHeNeiSiService : GrapServiceImp
    {
        /// <summary>
        /// Set once by the constructor; ToNumberList stamps records with CommonStatic.currentDate
        /// directly instead.
        /// </summary>
        private string _currentDate;

        private static ApiHeNeiSiService instance;
        public static ApiHeNeiSiService GetInstance()
        {
            if (instance == null) instance = new ApiHeNeiSiService();
            return instance;
        }



        List<NumberInfo> numberList = null;
        NumberInfo number = null;

        private ApiHeNeiSiService()
        {
            if (string.IsNullOrEmpty(_currentDate)) _currentDate = CommonStatic.currentDate;
        }

        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            numberList = new List<NumberInfo>();
            try
            {
                // A null startRank fetches from rank 1, and the filter below keeps every row.
                int q = startRank.HasValue ? startRank.Value : 1;
                var obj = CpTypeService.GetInstance().GetObjByCpType(cpType);

                // The htmlStr argument is replaced here. GetHtmlStr returns "" if the download
                // fails, which gives no "item" elements and a null result.
                htmlStr = GetHtmlStr(q, obj);

                Document doc = NSoupClient.Parse(htmlStr);

                var result = doc.Body.GetElementsByClass("item");
                if (result == null || result.Count == 0) return null;

                string typeIndex = ((int)cpType).ToString();
                string typeText = CpTypeService.GetInstance().GetNameForShort(cpType);
                string timeStr = "";
                string rankStr = "";
                string date = CommonStatic.currentDate;
                string str1 = string.Empty;
                string str2 = string.Empty;
                string str3 = string.Empty;
                string str4 = string.Empty;
                string str5 = string.Empty;
                for (int k = 0; k < result.Count; k++)
                {
                    // The code reads fixed ChildNodes indexes. ChildNodes includes text nodes as
                    // well as elements, so these positions depend on the page's whitespace as well
                    // as its tags.
                    var resultList = result[k].ChildNodes;
                    if (resultList == null || resultList.Count == 0) continue;

                    timeStr = UtilForParse.ToString(resultList[1].ChildNodes[0], "");
                    timeStr = GetTimeStr(timeStr);

                    rankStr = UtilForParse.ToString(resultList[3].ChildNodes[1].ChildNodes[0], "");

                    // The five digits come from children 1, 3, 5, 7 and 9 of node 5 and are joined
                    // with no separators, e.g. "3","0","7","1","9" gives "30719".
                    str1 = UtilForParse.ToString(resultList[3].ChildNodes[5].ChildNodes[1].ChildNodes[0], "");
                    str2 = UtilForParse.ToString(resultList[3].ChildNodes[5].ChildNodes[3].ChildNodes[0], "");
                    str3 = UtilForParse.ToString(resultList[3].ChildNodes[5].ChildNodes[5].ChildNodes[0], "");
                    str4 = UtilForParse.ToString(resultList[3].ChildNodes[5].ChildNodes[7].ChildNodes[0], "");
                    str5 = UtilForParse.ToString(resultList[3].ChildNodes[5].ChildNodes[9].ChildNodes[0], "");

                    number = new NumberInfo();
                    number.Date = date;
                    number.Time = UtilForDateTime.FormatTime(timeStr, DateType._Date_HourMinuteSecond, timeStr);

                    number.RankIdStr = GetRankStr(rankStr);
                    number.RankId = UtilForParse.ToInt(number.RankIdStr);
                    number.Number = str1 + str2 + str3 + str4 + str5;
                    // The NumId key here is the date plus the rank text, not the rank text alone.
                    number.NumId = NumIdService.GetInstance().GetNumId(number.Date + number.RankIdStr);
                    number.TypeIndex = typeIndex;
                    number.TypeText = typeText;

                    // Records with rank 288 are dropped before the startRank check.
                    if (number.RankId == 288) continue;

                    if (!startRank.HasValue || number.RankId >= startRank.Value)
                    numberList.Add(number);
                }

                if (numberList.Count > 0)
                    numberList = numberList.OrderBy(c => c.NumId).ToList();

                return numberList;
            }
            catch (Exception ex)
            {
                return numberList;
            }
        }


        public override String GetHtmlString(CpType cpType, GrapUrlType urlPathType, decimal? startNumId = null)
        {
            return "无";
        }

        private string GetHtmlStr( int startRank, CpTypeObj obj  )
        {
            try
            {
                string url = GetUrlPath(startRank);
                return UtilForWebClient.GetHtmlString(url);
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        private string GetUrlPath( int startRank )
        {
            DateTime dt = DateTime.Now;
            // Integer division: startRank 30 gives hour 2, and startRank 11 gives hour 0. The day,
            // month and year come from the local clock at call time.
            int hour = startRank / 12;
            string url = string.Format( "http://viet-lotto.com/analy/5fc?day={0}&month={1}&year={2}&hour={3}" , dt.Day , dt.Month , dt.Year , hour );
            return url;
        }


        private string GetTimeStr(string str)
        {
            try
            {
                // Removes line breaks and keeps only the last space-separated token, e.g. "abc
                // 12:05:00" gives "12:05:00". Empty input or any failure returns "".
                if (string.IsNullOrEmpty(str)) return "";
                str = str.Replace("\r", "");
                str = str.Replace("\n", "");
                var strList = UtilForList.ToList(str, " ");
                return strList[strList.Count - 1];
            }
            catch (Exception ex)
            {
                return "";
            }
        }


        private string GetRankStr( string str)
        {
            try
            {
                if (string.IsNullOrEmpty(str)) return "";
                str = str.Replace("\r", "");
                str = str.Replace("\n", "");
                // Removes the first 8 characters when the text is longer than 8, so a 12-character
                // string keeps its last 4. Text of 8 characters or fewer is returned unchanged.
                return str.Length > 8 ? str.Remove(0, 8) : str;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

    }
}
