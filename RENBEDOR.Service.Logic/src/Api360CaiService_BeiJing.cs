/*
 * Turns the draw table of one results chart page into NumberInfo records. ToNumberList reads each
 * row of the element with id "data-tab" and splits the row text on spaces. ToList reshapes those
 * tokens into a rank, two time parts and a space-joined string of up to 20 numbers, and each
 * record gets the shared current date. The base class downloads the page with the GBK encoding
 * returned here. Rows ranked below startRank are dropped, and the rest are ordered by NumId.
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
    public class Api360CaiService_BeiJing : GrapServiceImp
    {
        /// <summary>
        /// Created lazily by GetInstance with no locking, so every caller shares one instance.
        /// </summary>
        private static Api360CaiService_BeiJing instance;
        public static Api360CaiService_BeiJing GetInstance()
        {
            if (instance == null) instance = new Api360CaiService_BeiJing();
            return instance;
        }
        public override string GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            return "http://chart.cp.360.cn/kaijiang/kl8?sb_spm=8c1b327499292579b39cd9d3423f5156";
        }

        public override string GetEncodeStr()
        {
            return "GBK";
        }

        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            Document doc = NSoupClient.Parse(htmlStr);
            Element element = doc.Body.GetElementById("data-tab");

            var result = element.GetElementsByTag("tr");
            List<NumberInfo> list = new List<NumberInfo>();

            List<string> strList = null;
            NumberInfo number = null;
            string str = string.Empty;
            string typeIndex = ((int)cpType).ToString();
            string typeText = CpTypeService.GetInstance().GetNameForShort(cpType);
            for (int k = 0; k < result.Count; k++)
            {
                str = result[k].Text();
                // Rows whose text is empty are skipped before any token is read.
                if (string.IsNullOrEmpty(str)) continue;

                strList = UtilToBaseService.GetInstance().ToStrList(str, " ", false);
                // The second token (index 1) is read as the rank so that rows below startRank are
                // skipped before ToList and the number parsing run.
                if (startRank.HasValue && int.Parse(strList[1]) < startRank.Value) continue;

                List<string> list2 = ToList(strList);


                number = new NumberInfo();
                number.Date = CommonStatic.currentDate;
                number.RankIdStr = list2[0];
                number.RankId = int.Parse(number.RankIdStr);
                number.NumId = NumIdService.GetInstance().GetNumId(number.RankIdStr);
                // The time is rebuilt from the two tokens ToList took from the end of the row,
                // joined by a single space.
                number.Time = list2[1] + " " + list2[2];
                number.Number = NumberService20_5.GetInstance().GetNumberForArray(list2[3] , " " );
                number.TypeIndex = typeIndex;
                number.TypeText = typeText;
                list.Add(number);
            }

            // The rank check is repeated on the parsed RankId, and the result is sorted by
            // ascending NumId.
            list = list.Where(c=>!startRank.HasValue || c.RankId>= startRank.Value).OrderBy(c=>c.NumId).ToList();


            return list;

        }


        /// <summary>
        /// 时间 | 第 1 个 | 第 20 个 | 
        /// 时间 |排名 |第 20 个 | 其余
        /// 重新排序
        /// </summary>
        /// <param name="strList"></param>
        /// <returns></returns>
        public List<string> ToList( List<string> strList )
        {
            // The output always has four entries: index 0 is token 1 (the rank), indexes 1 and 2
            // are the last two tokens, and index 3 is the collected numbers.
            List<string> list = new List<string>();
            list.Add(strList[1]);
            list.Add(strList[strList.Count - 2]);
            list.Add(strList[strList.Count - 1]);

            string str = string.Empty;
            string strb = string.Empty;
            List<string> list2 = new List<string>();
            // From token 2 on, any token of at most two characters is taken, up to 20 of them. A
            // five-character token such as "12:30" is passed over, but a trailing token of two
            // characters or fewer would also be collected.
            for (int k = 2; k < strList.Count; k++)
            {
                str = strList[k];
                if (str.Length<=2 && list2.Count<20)
                {
                    // Each kept token is followed by a space, so the joined string ends with a
                    // trailing space, e.g. "03 17 ".
                    strb = strb + str + " ";
                    list2.Add(str);
                }
            }

            list.Add(strb);

            return list;
        }



    }
}
