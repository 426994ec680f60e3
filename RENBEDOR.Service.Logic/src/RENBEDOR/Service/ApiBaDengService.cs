/*
 * Parses a results HTML page with NSoup into NumberInfo records. ToNumberList picks every element
 * with class "ylfx_content" and hands each to ToNumber, which reads the period ID from the second
 * child and five number parts from the next five. When startRank is given, rows with a lower rank
 * or a date other than CurrentDate are dropped. The list is returned sorted by NumId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NSoup;
using NSoup.Nodes;
using NSoup.Helper;
using NSoup.Select;
using RENBEDOR.Service.Logic;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;
using System.Windows.Forms;
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;

///<summary>
///ApiBaDengService
///Date:2018-12-06
///</summary>
namespace RENBEDOR.Service
{
    public class ApiBaDengService : GrapServiceImp
    {
        private static ApiBaDengService instance = null;
        public static ApiBaDengService GetInstance()
        {
            if (instance == null)
                instance = new ApiBaDengService();
            return instance;
        }
        public string GetHtmlString(CpType cpType, GrapUrlType urlPathType)
        {
            // Returns null for every input.
            return null;
        }

        #region 获取彩票

        /// <summary>
        /// 解析一期数据
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public NumberInfo ToNumber(CpType cpType, Element element, int? startRank)
        {
            if (element == null)
                return null;

            Elements list = element.Children;

            // After removing "-", the first eight characters are the date and the rest the rank
            // text; a rank text of "042" gives RankIdStr "042" and RankId 42.
            string numIdStr = list[1].Text().Replace("-", "");
            string numIdDate = numIdStr.Substring(0, 8);
            string numIdRankStr = numIdStr.Remove(0, 8);

            if (startRank != null)
            {
                // int.Parse throws on non-digit rank text and is not caught here; the date
                // comparison is an exact string match.
                if (int.Parse(numIdRankStr) < startRank ||
                    !numIdDate.Equals(CurrentDate))
                {
                    return null;
                }
            }

            // Children at indexes 2 to 6 are concatenated without separators.
            string num = list[2].Text() + list[3].Text() + list[4].Text()
                       + list[5].Text() + list[6].Text();

            NumberInfo info = new NumberInfo();
            info.TypeIndex = ((int)cpType).ToString();
            info.TypeText = CpTypeService.GetInstance().GetNameForShort(cpType);
            // NumId is derived from the full dash-free ID, date and rank together.
            info.NumId = NumIdService.GetInstance().GetNumId(numIdStr);
            info.RankIdStr = numIdRankStr;
            info.Date = numIdDate;
            info.RankId = int.Parse(numIdRankStr);
            info.Number = num;
            info.Time = TimeService.GetInstance().GetOpenTimeBy(cpType, null, info.RankId);
            return info;
        }

        /// <summary>
        /// 解析大厅列表数据
        /// </summary>
        /// <returns></returns>
        public List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            Document htmldoc = NSoupClient.Parse(htmlStr);
            Elements list = htmldoc.GetElementsByClass("ylfx_content");

            string pid = string.Empty;

            List<NumberInfo> ret = new List<NumberInfo>();
            NumberInfo item = null;

            if (list != null && list.Count > 0)
            {
                string typeInde = ((int)cpType).ToString();
                string typeText = CpTypeService.GetInstance().GetNameForShort(cpType);
                for (int i = 0; i < list.Count; i++)
                {
                    item = ToNumber(cpType, list[i], startRank);

                    if (item != null)
                    {
                        // ToNumber already set these two fields with the same values.
                        item.TypeIndex = typeInde;
                        item.TypeText = typeText;
                        ret.Add(item);
                    }
                }
            }

            if (ret.Count > 0)
                ret = ret.OrderBy(c => c.NumId).ToList();

            return ret;
        }
        #endregion
       
      
    }
}
