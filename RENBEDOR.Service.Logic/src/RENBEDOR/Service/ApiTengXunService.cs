/*
 * Fetches a results page for two CpType values and turns the text of all td cells into today's
 * NumberInfo rows, ranking each draw by its minute of the day. The cell text is split on spaces
 * and read in groups of four, where the second token is the time and the third the number.
 * GetNumberList_TengXun_5_10 builds the 5- and 10-interval series from the stored per-minute
 * series: it keeps only ranks divisible by the interval and divides them by it.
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
///ApiTengXunService
///Date:2019-01-02
///</summary>
namespace RENBEDOR.Service
{
    public class ApiTengXunService : GrapServiceImp
    {
        private static ApiTengXunService instance = null;
        public static ApiTengXunService GetInstance()
        {
            if (instance == null) instance = new ApiTengXunService();
            return instance;
        }

        public override string GetHtmlString(CpType cpType,GrapUrlType urlPathType,decimal? startNumId = null)
        {
            // Any other CpType leaves url null, and that null is what gets fetched.
            string url = null;
            if (cpType == CpType.TengXunXingYunBaoKanNian)
                url = "http://www.77tj.org/tencent";
            else if (cpType == CpType.TengXunDanShuangQuHaoMa)
                url = "http://www.77tj.org/#";

            CpTypeObj obj = CpTypeService.GetInstance().GetObjByCpType(cpType);
            return UtilForWebClient.GetHtmlString(url);
        }

        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            Document htmldoc = NSoupClient.Parse(htmlStr); //Document
            Elements eles = htmldoc.Body.GetElementsByTag("td");

            List<NumberInfo> ret = new List<NumberInfo>();
            NumberInfo item = null;
            string pid = string.Empty;
            string typeIndex = ((int)cpType).ToString();
            string typeText = CpTypeService.GetInstance().GetNameForShort(cpType);
            bool hasFourRank = NumberService.GetInstance().HasFourRank(cpType);

            // Text joins every td's text, so rows are recovered only by position; the loop assumes
            // the token count is a multiple of four.
            string[] arry = eles.Text.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arry.Length; i+=4)
            {
                item = new NumberInfo();
                // The date comes from the shared current date, not from the page.
                item.Date = RENBEDOR.Core.Common.CommonStatic.currentDate;
                item.Time = TimeBaseService.GetInstance().FormatTime(arry[i+1], DateType._Date_Standard);
                // A draw time still ahead of now is one of yesterday's late draws (e.g. 23:58 listed
                // at 00:05); only today's draws are kept.
                if (UtilForDateTime.ToDateTime(item.Time) > DateTime.Now)
                    continue;
                // The rank is the minute of the day: 13:05 gives 13 × 60 + 5 = 785.
                item.RankId = GetRank(item.Time);
                item.RankIdStr = NumberService.GetInstance().HandleRankType(item.RankId, hasFourRank);
                // NumId is built from the date plus the formatted rank text.
                item.NumId = NumIdService.GetInstance().GetNumId(item.Date + item.RankIdStr);
                item.Number = NumberServiceQQ.GetInstance().GetNumberForQQ(arry[i + 2],",");

                item.TypeIndex = typeIndex;
                item.TypeText = typeText;
                // When startRank is null every row is added.
                if (startRank == null || item.RankId >= startRank.Value)
                    ret.Add(item);
            }

            // Returns the kept rows sorted ascending by NumId.
            ret = ret.Where(c => startRank == null || c.RankId >= startRank).OrderBy(c => c.NumId).ToList();
            return ret;
        }

        private int GetRank(string time)
        {
            try
            {
                // An empty or unparsable time gives rank 1.
                if (string.IsNullOrEmpty(time))
                    return 1;

                DateTime dt = DateTime.Parse(time);
                int ret = 0;
                ret = dt.Hour * 60 + dt.Minute;
                return ret;
            }
            catch (Exception ex)
            {
                return 1;
            }

        }
        /// <summary>
        /// 根据1分数据，获取5分、10分数据
        /// </summary>
        /// <returns></returns>
        public List<NumberInfo> GetNumberList_TengXun_5_10(CpType cpType, int? startRank)
        {
            // Always reads the per-minute series, whatever cpType is passed.
            CpTypeObj cObj = CpTypeService.GetInstance().GetObjByCpType(CpType.TengXunXingYunBaoKanNian);

            List<NumberInfo> list = NumberBaseDAL.GetInstance().GetNumberList(cObj, SortType.Asc);
            // Returns null, not an empty list, when no per-minute data is stored.
            if (list == null || list.Count == 0)
                return null;

            // Any cpType other than the _5 type uses an interval of 10.
            int div = (cpType == CpType.TengXunXingYunBaoKanNian_5 ? 5 : 10);

            List<NumberInfo> ret = new List<NumberInfo>();

            string typeIndex = ((int)cpType).ToString();
            string typeText = CpTypeService.GetInstance().GetNameForShort(cpType);

            int rank = 0;
            NumberInfo item = null;
            bool hasFourRank = NumberService.GetInstance().HasFourRank(cpType);
            for (int i = 0; i < list.Count; i++)
            {
                rank = list[i].RankId;

                // Rank 785 is kept for interval 5 as rank 157 but skipped for 10; rank 780 becomes
                // 156 or 78.
                if (rank % div != 0)
                    continue;

                item = new NumberInfo();
                item.Date = list[i].Date;
                item.Time = list[i].Time;
                item.RankId = rank / div;
                item.RankIdStr = NumberService.GetInstance().HandleRankType(item.RankId, hasFourRank);
                item.NumId = NumIdService.GetInstance().GetNumId(item.Date + item.RankIdStr); ;
                // The derived period reuses the date, time and number of the minute draw that
                // closes it.
                item.Number = list[i].Number;

                item.TypeIndex = typeIndex;
                item.TypeText = typeText;

                // A null startRank adds every period, as in ToNumberList.
                if (startRank == null || item.RankId >=startRank.Value)
                    ret.Add(item);
            }

            ret = ret.Where(c => startRank == null || c.RankId >= startRank).OrderBy(c => c.NumId).ToList();

            return ret;
        }
    }
}
