/*
 * Scrapes 20-number draws for several lottery types from one site. ToNumberList refreshes the
 * cached date and finds the first element with class "pg". It skips that element's first table
 * row, then for each later row reads the rank through GetRank and the numbers and time through
 * ToNumber, and fills in the type, rank and NumId. The numberList and number fields are instance
 * state that each call on the shared instance overwrites. GetUrlPath returns null for unsupported
 * types, and the base GetHtmlString then returns an empty string without downloading anything.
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
    public class ApiCaiPiaoKongService_20 : GrapServiceImp
    {
        /// <summary>
        /// The date stamped on every record. It is set by the constructor and set again at the
        /// start of each ToNumberList call.
        /// </summary>
        private string _currentDate;

        private static ApiCaiPiaoKongService_20 instance;
        public static ApiCaiPiaoKongService_20 GetInstance()
        {
            if (instance == null) instance = new ApiCaiPiaoKongService_20();
            return instance;
        }


        /// <summary>
        /// Replaced at each ToNumberList call; the list returned to the caller is this field.
        /// </summary>
        List<NumberInfo> numberList = null;
        NumberInfo number = null;

        private ApiCaiPiaoKongService_20()
        {
            if (string.IsNullOrEmpty(_currentDate)) _currentDate = CommonStatic.currentDate;
        }

        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
                //单例跨过零点后仍取当天日期
                _currentDate = CommonStatic.currentDate;
                Document doc = NSoupClient.Parse(htmlStr);

                Elements wrapper = doc.Body.GetElementsByClass("pg");

                if (wrapper == null) return null;

                // Only the first "pg" element's rows are read, and row 0 is skipped because k
                // starts at 1.
                Elements result = wrapper.First.GetElementsByTag("tr");
                if (result == null || result.Count == 0) return null;

                string typeIndex = ((int)cpType).ToString();
                string typeText = CpTypeService.GetInstance().GetNameForShort(cpType);
                numberList = new List<NumberInfo>();
                string str = string.Empty;
                int count = GetNumberCount(cpType);
                string intStr = string.Empty;
                for (int k = 1; k < result.Count; k++)
                {
                    str = result[k].Children.Text;
                    intStr = GetRank(result[k]);
                    // The rank is checked before ToNumber runs, so rows below startRank are never
                    // split into numbers.
                    if (startRank.HasValue && int.Parse(intStr) < startRank.Value) continue;
                    number = ToNumber(result[k]);
                    if (number != null)
                    {
                        number.TypeIndex = typeIndex;
                        number.TypeText = typeText;
                        number.RankIdStr = intStr;
                        number.RankId = int.Parse(intStr);
                        number.NumId = NumIdService.GetInstance().GetNumId(number.RankIdStr);
                        numberList.Add(number);
                    }
                }


            if (numberList.Count > 0)
                numberList = numberList.OrderBy(c => c.NumId).ToList();

            return numberList;
        }


        private NumberInfo ToNumber(Element trNode)
        {
            if (trNode == null) return null;
            // Child 1 holds the numbers as one run of digits with no separators, and the last
            // child holds the draw time.
            string numberStr = trNode.Children[1].Text();
            string timeStr = trNode.Children[trNode.Children.Count - 1].Text();


            List<int> list = new List<int>();
            string str = string.Empty;
            // Takes exactly 20 two-digit numbers off the front, e.g. "0105..." gives 1, then 5.
            // Text shorter than 40 characters makes Substring throw.
            for (int k = 0; k < 20; k++)
            {
                str = numberStr.Substring(0, 2);
                numberStr = numberStr.Remove(0, 2);
                list.Add(int.Parse(str));
            }

            string s = NumberService20_5.GetInstance().GetNumberForArray(list);

            number = new NumberInfo();
            number.Date = _currentDate;
            // A time containing a colon gets seconds appended, e.g. "09:05" becomes "09:05:00";
            // other text is kept as is.
            number.Time = timeStr.Contains(":") ? timeStr + ":00" : timeStr;
            number.Number = s;
            return number;
        }


        /// <summary>
        /// Returns 20 for every type.
        /// </summary>
        private int GetNumberCount(CpType cpType)
        {
            return 20;
        }



        private string GetRank(Element trNode)
        {
            // Removes the characters 第 and 期 from the first cell, e.g. "第123期" becomes "123",
            // which the caller parses with int.Parse.
            string str = trNode.Children[0].Text();
            str = str.Replace("第", "").Replace("期", "");
            return str;
        }



        public override string GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            switch (cpType)
            {
                case CpType.BJPK10: return "https://www.caipiaokong.com/lottery/bjklb.html";
                case CpType.PK10HG: return "https://www.caipiaokong.com/lottery/twbg.html";
                case CpType.JiaNaDa: return "https://www.caipiaokong.com/lottery/jndklb.html";
                case CpType.HG28: return "https://www.caipiaokong.com/lottery/hgklb.html";
                case CpType.XJPK10: return "https://www.caipiaokong.com/lottery/xjpklb.html";

            }
            // Any type not listed above gets null.
            return null;
        }

    }
}
