/*
 * Downloads a trend page for a lottery type, pulls the issue and draw tokens out of its pagedata
 * element, and turns them into NumberInfo records. Callers get the singleton from GetInstance,
 * call GetHtmlString to fetch the page, then pass the returned HTML to the public ToNumberList.
 * GetHtmlString picks the starting issue id and builds urlPath, GetStrList filters the tokens, and
 * the private ToNumberList pairs them into records. Working state lives in instance fields
 * (urlPath, doc, array, strList, numberList, number), and each call overwrites what the previous
 * one left there. GetNumberList_HeNei_10 works apart from the web path: it derives records from
 * stored Type20 numbers.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using NSoup;
using NSoup.Nodes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RENBEDOR.Service.Logic
{
    public class ApiCaiJingService : GrapServiceImp
    {
        #region Single

        private static ApiCaiJingService instance;
        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards; because the
        /// constructor is private, this is the only way to get an instance.
        /// </summary>
        public static ApiCaiJingService GetInstance() => instance != null ? instance : (instance = new ApiCaiJingService());

        private ApiCaiJingService()
        {
            timeService = TimeService.GetInstance();
            // Every list URL built in GetUrlPathBy starts with this prefix;
            // GetLatestRankForHeiLongJiang uses its own fixed address instead.
            urlPrefixStr = "https://zst.cjcp.com.cn/cjwssc/view/ssc_zst5-";
        }

        #endregion

        #region Override

        /// <summary>
        /// Works out the first issue id to request, builds urlPath from it and downloads that page
        /// decoded as gbk. Type19 counts back from the latest issue number, while the other types
        /// use a date-based id.
        /// </summary>
        public override string GetHtmlString(CpType cpType, GrapUrlType urlPathType, decimal? startNumId = null)
        {
            var curNumId = string.Empty;
            if (cpType == CpType.Type19)
            {
                // For Type19 the start is the latest issue minus a window of 3000, or 500 for
                // GrapUrlType.良久2. For example, a latest issue of 12345 with 良久2 gives 11845,
                // which is sent as "011845".
                var getCount = 3000;
                if (urlPathType == GrapUrlType.良久2)
                    getCount = 500;
                var latestRank = GetLatestRankForHeiLongJiang();
                var startRank = latestRank - getCount;
                curNumId = "0" + startRank.ToString();
            }
            else
            {
                // GrapUrlType.当天 starts at issue 001 of today's date in the _Str_YearMonthDay
                // format.
                if (urlPathType == GrapUrlType.当天)
                    curNumId = TimeBaseService.GetInstance().FormatTime(DateTime.Now, DateType._Str_YearMonthDay) + "001";
                else
                {
                    var appDays = "";
                    // appDays is empty here, so ddd2 becomes 8, and the cap below leaves it at 8.
                    var ddd2 = string.IsNullOrEmpty(appDays) ? 8 : int.Parse(appDays);
                    if (ddd2 > 8)
                        ddd2 = 8;
                    // An explicit startNumId wins; otherwise the start is issue 001 of the date
                    // eight days back.
                    if (startNumId != null && startNumId.HasValue)
                        curNumId = startNumId.Value.ToString();
                    else
                        curNumId = TimeBaseService.GetInstance().FormatTime(DateTime.Now.AddDays(-ddd2), DateType._Str_YearMonthDay) + "001";
                }
            }

            // A cpType with no mapped prefix gives an empty urlPath (see GetUrlPathBy), and that
            // empty string is still passed to the download.
            urlPath = GetUrlPathBy(cpType, curNumId);
            var cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(cpType);
            return UtilForWebClient.GetHtmlString(urlPath, null, "gbk");
        }

        /// <summary>
        /// Filters tokens out of the HTML, then pairs them into records, returning null when no
        /// tokens could be found. Both strList and numberList are also left in the fields.
        /// </summary>
        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            strList = GetStrList(cpType, htmlStr, startRank);
            if (strList == null) return null;
            // Open times are looked up only when a start rank is given.
            var isCalcTime = startRank != null;
            // ToArray hands the private overload a copy, so its in-place dash removal leaves
            // strList untouched.
            numberList = ToNumberList(strList.ToArray(), cpType, isCalcTime, startRank);
            return numberList;
        }

        #endregion

        private string htmlStr = null;
        /// <summary>
        /// Copied into each record's Date by the private ToNumberList, so callers must set it
        /// before parsing.
        /// </summary>
        public string fileName = null;
        /// <summary>The URL path. </summary>
        public string urlPath = null;

        private string urlPrefixStr = null;
        private string cpPrefix = null;

        private Document doc = null;
        private string[] array = null;
        private List<string> strList = null;

        /// <summary>
        /// Used only to compute open times in the private ToNumberList.
        /// </summary>
        public TimeService timeService = null;
        public List<NumberInfo> numberList = null;
        /// <summary>
        /// A reused holder for the record currently being built in the private ToNumberList.
        /// </summary>
        public NumberInfo number = null;

        #region 获取UrlPath

        /// <summary>
        /// Maps seven lottery types to their URL segment, and any other type yields an empty
        /// string, which GetUrlPathBy turns into an empty URL. The chosen segment is also stored in
        /// cpPrefix.
        /// </summary>
        private string GetPrefixBy(CpType cpType)
        {
            switch (cpType)
            {
                case CpType.Type3:
                    cpPrefix = "ssc";
                    break;
                case CpType.Type12:
                    cpPrefix = "jiangxissc";
                    break;
                case CpType.Type11:
                    cpPrefix = "xjssc";
                    break;
                case CpType.Type19:
                    cpPrefix = "hljssc";
                    break;
                case CpType.Type13:
                    cpPrefix = "ynssc";
                    break;
                case CpType.Type14:
                    cpPrefix = "tianjinssc";
                    break;
                case CpType.Type20:// 11选5
                    cpPrefix = "kuai5";
                    break;
                default:
                    cpPrefix = string.Empty;
                    break;
            }
            return cpPrefix;
        }

        /// <summary>获取UrlPath</summary>
        private string GetUrlPathBy(CpType cpType, string startRank)
        {
            cpPrefix = GetPrefixBy(cpType);
            // The URL is urlPrefixStr, the type segment, "-1-", the start issue id and a fixed
            // tail; for Type3 with start id "X" it becomes urlPrefixStr + "ssc-1-X-" + the tail.
            urlPath = string.IsNullOrEmpty(cpPrefix) ? "" : urlPrefixStr + cpPrefix + "-1-" + startRank + "-30140101001-9.html";
            return urlPath;
        }

        /// <summary>
        /// Fetches a fixed summary page and reads the value attribute of the element with id endqi
        /// as the latest issue number. It overwrites urlPath, htmlStr and doc, which is why
        /// GetHtmlString calls it before building its own urlPath.
        /// </summary>
        private int GetLatestRankForHeiLongJiang()
        {
            string strCode = string.Empty;
            urlPath = "http://zst.cjcp.com.cn/cjwssc/view/ssc_2numdx-dx_ds-hljssc-0-3-1.html";
            htmlStr = UtilForWebClient.GetHtmlString(urlPath);

            doc = NSoupClient.Parse(htmlStr);
            Element inputControl = doc.Body.GetElementById("endqi");
            if (inputControl != null)
                strCode = inputControl.Attributes["value"];
            // A missing element or an empty value gives 0, while a non-numeric value makes
            // int.Parse throw.
            if (string.IsNullOrEmpty(strCode)) return 0;
            return int.Parse(strCode);
        }

        #endregion

        /// <summary>
        /// Returns the tokens from the pagedata element's text, keeping only those that look like
        /// an issue id or directly follow one. Null means the HTML was empty or had no pagedata
        /// element.
        /// </summary>
        private List<string> GetStrList(CpType cpType, string htmlStr, int? startRank)
        {
            if (string.IsNullOrEmpty(htmlStr)) return null;
            doc = NSoupClient.Parse(htmlStr);
            Element lottery = doc.Body.GetElementById("pagedata");
            if (lottery == null) return null;
            // The text is split on single spaces, so runs of spaces produce empty tokens, which
            // the length test below drops.
            array = lottery.Text().Split(' ');
            if (array == null || array.Length == 0) return null;
            strList = new List<string>();
            var tt1 = 0;
            var reg = string.Empty;
            // reg is the prefix an issue id must start with: CurrentDate when startRank's digits
            // begin with it, otherwise the current year as text.
            if (startRank != null && startRank.Value.ToString().StartsWith(CurrentDate))
                reg = CurrentDate;
            else
                reg = DateTime.Now.Year.ToString();
            // The token after a matching token is kept as well, which keeps each issue next to its
            // draw number so the pairing in ToNumberList stays aligned. For example, with reg "R"
            // the tokens "R0011", "12345" and "999" keep the first two and drop "999" for being
            // under five characters.
            for (var i = 0; i < array.Length; i++)
            {
                tt1 = array[i].Length;
                if (tt1 < 5)// 如：10014 或 0253
                    continue;
                // A token at index 0 has no previous token, so only the token itself is tested.
                if (array[i].StartsWith(reg) || (i > 0 && array[i - 1].StartsWith(reg)))
                    strList.Add(array[i]);
                // Seven-character tokens are treated as issue numbers too; a token meeting both
                // tests is added once.
                else if (array[i].Length == 7 || (i > 0 && array[i - 1].Length == 7))
                    strList.Add(array[i]);
            }
            return strList;
        }

        /// <summary>任选10分割彩种要和后台的一致（我自愿玩的游戏）
        /// <para>Date: 2019-07-29 14:17</para>
        /// </summary>
        public List<NumberInfo> GetNumberList_HeNei_10(CpType cpType, int? startRank)
        {
            // Builds a derived series from the stored Type20 numbers. Only records with an even
            // RankId are kept and each rank is halved, so ranks 2, 3 and 4 become 1, skipped and
            // 2. The records are relabelled with cpType's id and short name and get a new NumId
            // from their date plus the formatted rank. The result is ordered by NumId, and the
            // method returns null when nothing is stored.
            var cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(CpType.Type20);
            var topList = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj);
            if (topList == null || topList.Count == 0) return null;
            var removeValue = 2;
            var subList = new List<NumberInfo>();
            var tempRankId = 0;
            var cpTypeId = ((int)cpType).ToString();
            var cpTypeName = CpTypeService.GetInstance().GetNameForShort(cpType);
            NumberInfo tempSingle = null;
            var hasFourRank = NumberService.GetInstance().HasFourRank(cpType);
            for (var i = 0; i < topList.Count; i++)
            {
                tempRankId = topList[i].RankId;
                if (tempRankId % removeValue != 0) continue;
                tempSingle = new NumberInfo();
                tempSingle.Date = topList[i].Date;
                tempSingle.Time = topList[i].Time;
                tempSingle.RankId = tempRankId / removeValue;
                tempSingle.RankIdStr = NumberService.GetInstance().HandleRankType(tempSingle.RankId, hasFourRank);
                // NumId has to be rebuilt because the halved rank changes the date-plus-rank text
                // it is derived from; for example, stored rank 120 becomes rank 60 here.
                tempSingle.NumId = NumIdService.GetInstance().GetNumId(tempSingle.Date + tempSingle.RankIdStr);
                tempSingle.Number = topList[i].Number;
                tempSingle.TypeIndex = cpTypeId;
                tempSingle.TypeText = cpTypeName;
                // A null start rank keeps every derived draw.
                if (startRank == null || tempSingle.RankId >= startRank.Value)
                    subList.Add(tempSingle);
            }
            subList = subList
                .Where(c => startRank == null || c.RankId >= startRank)
                .OrderBy(c => c.NumId)
                .ToList();
            return subList;
        }

        /// <summary>
        /// Reads the tokens in pairs (issue, draw number); a last issue without its draw number is
        /// left out.
        /// </summary>
        private List<NumberInfo> ToNumberList(string[] array, CpType cpType, bool isCalcOpenTime, int? startRank)
        {
            // Returns null for empty input; otherwise it returns a new list, which is empty when
            // every rank falls below startRank.
            if (array == null || array.Length == 0) return null;
            var cpTypeId = ((int)cpType).ToString();
            var cpTypeName = CpTypeService.GetInstance().GetNameForShort(cpType);

            numberList = new List<NumberInfo>();

            var hasFourRank = NumberService.GetInstance().HasFourRank(cpType);
            // Steps by two: array[i] is the issue id and array[i + 1] is its draw number.
            for (var i = 0; i + 1 < array.Length; i += 2)// 1,12345  3,67890
            {
                if (array[i].Equals(" ")) continue;
                // Dashes are stripped from the issue id before it becomes NumId and rank, so
                // "123-45" is read as "12345".
                if (array[i].IndexOf("-") >= 0)
                    array[i] = array[i].Replace("-", "");
                number = new NumberInfo();
                number.TypeIndex = cpTypeId;
                number.TypeText = cpTypeName;
                number.NumId = NumIdService.GetInstance().GetNumId(array[i]);
                number.Date = fileName;
                number.Number = array[i + 1];

                // Type19 issue ids are used as the rank directly, while other types go through
                // HandleRankType with the hasFourRank flag.
                if (cpType == CpType.Type19)
                    number.RankIdStr = array[i];
                else
                    number.RankIdStr = NumberService.GetInstance().HandleRankType(array[i], hasFourRank);
                // int.Parse throws if the rank string is not numeric, which stops the whole list
                // from being built.
                number.RankId = int.Parse(number.RankIdStr);
                // Records below startRank are dropped after parsing, so startRank filters the list
                // as well as turning on the open-time lookup.
                if (startRank != null && number.RankId < startRank.Value) continue;
                if (isCalcOpenTime)
                    number.Time = timeService.GetOpenTimeBy(cpType, null, number.RankId);
                numberList.Add(number);
            }
            return numberList;
        }
    }
}
