/*
 * Scrapes a lottery drawing page with NSoup into NumberInfo records. ToNumberList reads the rows
 * of the second element with class tableFull, skips short rows, and splits each row's text on
 * spaces. ToList reduces those tokens to the draw number and up to twenty short digit tokens. The
 * draw number becomes RankIdStr through NumberService.HandleRankType and NumId through
 * NumIdService, while NumberServiceTaiWan20_5 formats the digit string. Records get the current
 * date and a fixed time, then are filtered by startRank and sorted by NumId.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using NSoup;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using NSoup.Nodes;
using NSoup.Select;

using RENBEDOR.Service.CommonUtil;



namespace RENBEDOR.Service.Logic
{
    public class ApiTaiWanService : GrapServiceImp
    {
        #region 创建单例
        private static ApiTaiWanService instance;

        public static ApiTaiWanService GetInstance()
        {
            if (instance == null)
                instance = new ApiTaiWanService();
            return instance;
        }
        #endregion


        public override string GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            string result = "http://www.taiwanlottery.com.tw/lotto/BINGOBINGO/drawing.aspx";
            return result;
        }



        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {

            Document doc = NSoupClient.Parse(htmlStr);
            Elements body = doc.Body.GetElementsByClass("tableFull");


            // The second tableFull element is the one whose rows are read; fewer than two such
            // elements makes body[1] throw.
            Elements table = body[1].GetElementsByTag("tr");
            List<NumberInfo> numberList = new List<NumberInfo>();
            List<String> strList = null;
            NumberInfo numberInfo = null;
            string tempText = String.Empty;
            String typeIndex = ((int)cpType).ToString();
            String typeText = CpTypeService.GetInstance().GetNameForShort(cpType);

            bool hasFourRank = NumberService.GetInstance().HasFourRank(cpType);
            for (int i = 0; i < table.Count; i++)
            {
                tempText = table[i].Text();
                // Rows with under 50 characters of text are skipped.
                if (tempText.Length < 50 || String.IsNullOrEmpty(tempText))
                    continue;

                strList = UtilToBaseService.GetInstance().ToStrList(tempText, " ");
                // Token 0 is the draw number; rows below startRank are skipped before any
                // conversion.
                if (startRank != null && Int32.Parse(strList[0]) < startRank)
                    continue;

               List<String> instList= ToList(strList);


                numberInfo = new NumberInfo();
                numberInfo.Date = CommonStatic.currentDate;
                numberInfo.RankIdStr = NumberService.GetInstance().HandleRankType(instList[0], hasFourRank);
                numberInfo.RankId = Int32.Parse(numberInfo.RankIdStr);
                numberInfo.NumId = NumIdService.GetInstance().GetNumId(instList[0]);
                numberInfo.Time = "00:00";
                numberInfo.Number = NumberServiceTaiWan20_5.GetInstance().GetNumberForArray(instList[1], " ");
                numberInfo.TypeIndex = typeIndex;
                numberInfo.TypeText = typeText;
                numberList.Add(numberInfo);
            }

            // The startRank filter is applied again to the converted RankId, which HandleRankType
            // may reshape, before ordering by NumId.
            numberList = numberList.Where(c =>startRank == null ? true : c.RankId >= startRank).OrderBy(c => (c.NumId)).ToList();
            return numberList;
        }

        /// <summary>
        /// Returns two entries: the draw number unchanged, then the first twenty tokens of one or
        /// two characters, each followed by a space. For "101", "05", "12", "Total" it gives "101"
        /// and "05 12 "; longer tokens are ignored and short tokens past the twentieth are dropped.
        /// </summary>
        public List<String> ToList(List<String> strList)
        {
            List<String> resultList = new List<string>();
            resultList.Add(strList[0]);

            String temp = String.Empty;
            String result = String.Empty;
            List<String> tempList = new List<string>();

            for (int i = 0; i < strList.Count; i++)
            {
                if (i == 0)
                    continue;

                temp = strList[i];
                if (temp.Length <= 2 && tempList.Count < 20)
                {
                    result += temp + " ";
                    tempList.Add(temp);
                }
            }
            resultList.Add(result);

            return resultList;
        }
    }
}
