/*
 * Scrapes a lottery results web page into NumberInfo records. GetUrlPath picks the page for a
 * lottery type. ToNumberList parses the HTML with NSoup and takes the text of each table row. It
 * reads the draw number with GetRank and the digits and time with ToNumber, then stamps type, rank
 * and NumId on each record and sorts by NumId. GetNumberCount decides how many digit tokens a row
 * carries, which also changes how ToNumber fills time and number. The singleton keeps its working
 * list and record in fields that each call overwrites.
 */
using System;
using System.Collections.Generic;
using System.Linq;



using System.Web.Script.Serialization;
using Newtonsoft.Json.Linq;
using NSoup;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using NSoup.Nodes;
using NSoup.Select;

namespace RENBEDOR.Service.Logic
{
    public class ApiCaiPiaoKongService_3_5 : GrapServiceImp
    {
        /// <summary>
        /// Date stamped on every parsed record; it is refreshed from CommonStatic.currentDate at
        /// the start of each ToNumberList, so ToNumber sees the day of the current call.
        /// </summary>
        private String _currentDate;

        #region 创建单例
        private static ApiCaiPiaoKongService_3_5 instance;

        public static ApiCaiPiaoKongService_3_5 GetInstance()
        {
            if (instance == null)
                instance = new ApiCaiPiaoKongService_3_5();
            return instance;
        }
        #endregion



        /// <summary>
        /// Scratch state for ToNumberList and ToNumber; both are replaced on each parse rather than
        /// accumulated.
        /// </summary>
        List<NumberInfo> numberList = null;
        NumberInfo number = null;

        /// <summary>
        /// _currentDate is read here and again at each ToNumberList, so a singleton created
        /// yesterday stamps today's date.
        /// </summary>
        private ApiCaiPiaoKongService_3_5()
        {
            if (String.IsNullOrEmpty(_currentDate))
                _currentDate = CommonStatic.currentDate;
        }

        public override List<NumberInfo> ToNumberList(CpType cpType, String htmlStr, int? startRank)
        {
            _currentDate = CommonStatic.currentDate;
            //获取主体body
            Document doc = NSoupClient.Parse(htmlStr);        
            // Only the first element with class "pg" is read, and its tr rows are treated as
            // draws.
            Elements body = doc.Body.GetElementsByClass("pg");
            if (body == null)
                return null;

            //获取数字
            Elements trList = body.First.GetElementsByTag("tr");

            if (trList == null || trList.Count == 0)
                return null;

            String typeIndex = ((int)cpType).ToString();
            String typeText = CpTypeService.GetInstance().GetNameForShort(cpType);

            numberList = new List<NumberInfo>();

            String trText = String.Empty;
            int allNumCount = GetNumberCount(cpType);
            String currentRankId = String.Empty;

            // Starts at 1 so the table's first row is not parsed as a draw. With startRank 10, a
            // row whose rank parses to 9 is skipped; rank text that is not numeric makes
            // Int32.Parse throw.
            for (int i = 1; i < trList.Count; i++)
            {
                trText = trList[i].Children.Text;
                currentRankId = GetRank(trText);
                if (startRank != null && Int32.Parse(currentRankId) < startRank)
                    continue;

                number = ToNumber(trText, allNumCount);

                if (number != null)
                {
                    number.TypeIndex = typeIndex;
                    number.TypeText = typeText;
                    number.RankIdStr = currentRankId;
                    number.RankId = Int32.Parse(currentRankId);
                    // NumId is requested for the date joined with the rank text, and the finished
                    // list is sorted by it.
                    number.NumId = NumIdService.GetInstance().GetNumId(number.Date + number.RankIdStr);
                    numberList.Add(number);
                }
            }

            if (numberList.Count > 0)
                numberList = numberList.OrderBy(c => c.NumId).ToList();

            return numberList;
        }

        NumberInfo ToNumber(String trText, int allNumCount)
        {
            if (String.IsNullOrEmpty(trText))
                return null;

            List<String> list = UtilToBaseService.GetInstance().ToStrList(trText, " ");
            // Tokens are split on spaces: token 0 is the draw label, tokens 1 to allNumCount are
            // digits, and for five-digit types the last token is the time. Three-digit rows carry
            // no time, so "00:00" is used.
            String time = allNumCount == 3 ? "00:00" : list[list.Count - 1];
            String numStr = String.Empty;
            for (int i = 1; i <= allNumCount; i++)
            {
                numStr += list[i];
            }

            number = new NumberInfo();
            number.Date = _currentDate;
            // A time with a colon gets seconds appended: "10:20" becomes "10:20:00", and the
            // three-digit default becomes "00:00:00".
            number.Time = time.Contains(":") ? time + ":00" : time;
            // Three digits are padded with a zero on each side to five characters: tokens 1, 2, 3
            // give "01230", the width OpenTimesBaseService reads per position.
            number.Number = allNumCount == 3 ? "0" + numStr + "0" : numStr;
            return number;
        }

        /// <summary>
        /// Returns 3 only for 排列三; every other type, listed or not, gets 5.
        /// </summary>
        int GetNumberCount(CpType cpType)
        {
            switch (cpType)
            {
                //需求3-排列3, 数字是从0开始的
                case CpType.排列三:
                    return 3;
                case CpType.ChongQing:
                case CpType.XinJiang:
                case CpType.TianJin:
                case CpType.JiangXi:
                case CpType.YunNan:
                case CpType.NeiMengGu:
                    return 5;
                default: return 5;
            }
        }

        String GetRank(String trText)
        {
            List<String> list = UtilToBaseService.GetInstance().ToStrList(trText, " ");
            // Strips the 第 and 期 markers from the first token and keeps at most its last three
            // characters: "第123456期" gives "456", while "第12期" gives "12".
            String result = list[0].Replace("第", "").Replace("期", "");
            return (result.Length > 3 ? result.Remove(0, result.Length - 3) : result);
        }

        /// <summary>
        /// Maps each supported lottery type to its results page; any other type gives null.
        /// </summary>
        public override String GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            switch (cpType)
            {
                case CpType.排列三: return "https://www.caipiaokong.com/lottery/3d.html";
                case CpType.ChongQing: return "https://www.caipiaokong.com/lottery/cqssc.html";
                case CpType.TianJin: return "https://www.caipiaokong.com/lottery/tjssc.html";
                case CpType.XinJiang: return "https://www.caipiaokong.com/lottery/xjssc.html";
                case CpType.JiangXi: return "https://www.caipiaokong.com/lottery/jxssc.html";
                case CpType.NeiMengGu: return "https://www.caipiaokong.com/lottery/nmbssc.html";
                case CpType.YunNan: return "https://www.caipiaokong.com/lottery/ynssc.html";
                default: return null;
            }
        }
    }
}
