/*
 * Builds the regular alert text for a draw. GetFilterList picks the single-code plays for three,
 * four and five stars whose CurrentLost reaches a threshold read from a settings row. GetAlertMsg
 * hands the picked entries to MessageService to format them, and returns an empty string when
 * nothing qualifies.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class NormalAlertService
    {
        private static NormalAlertService instance;

        public static NormalAlertService GetInstance()
        {
            if (instance == null)
            {
                instance = new NormalAlertService();
            }

            return instance;
        }

        //列表，列表行数据
        public string GetAlertMsg(List<NoticeInfoDB> list, DataRow row, NumberInfo numberInfo)
        {
            // list2 is null when the input list is null or empty, and it is empty when no entry
            // reaches a threshold; both cases give no message.
            List<NoticeInfoDB> list2 = GetFilterList(list, row);

            if (list2 == null || list2.Count == 0)
            {
                return "";
            }
            string alertMsg = MessageService.GetInstance().GetMessage(list2, numberInfo);

            return alertMsg;
        }

        private List<NoticeInfoDB> GetFilterList(List<NoticeInfoDB> list,DataRow row)
        {
            if (list == null || list.Count == 0)
            {
                return null;
            }

            List<NoticeInfoDB> comprehensiveList = new List<NoticeInfoDB>();

            string single_3 = UtilForDataTable.GetColumnVal(row, "Single_3");
            // The threshold comes from the row's Single_3 column, with 20 passed to ToInt as the
            // default. An entry is kept when CurrentLost is at or above it, so 20 or 25 qualifies
            // but 19 does not.
            int single_3_alert = UtilForParse.ToInt(single_3, 20);
            int typeIndex = (int)BuyType.SingleData_3;
            // ToList runs the query at once. This matters because the lambda captures typeIndex,
            // and that variable is reassigned for the next group.
            List<NoticeInfoDB> list2 = list.Where(c => c.BuyTypeIndex == typeIndex && c.CurrentLost >= single_3_alert).ToList();

            if (list2 != null && list2.Count > 0)
            {
                comprehensiveList.AddRange(list2);
                // A null entry after each non-empty group marks where that group ends, so the list
                // passed on holds nulls between the star groups.
                comprehensiveList.Add(null);
            }

            string single_4 = UtilForDataTable.GetColumnVal(row, "Single_4");
            int single_4_alert = UtilForParse.ToInt(single_4, 10);
            typeIndex = (int)BuyType.SingleData_4;
            List<NoticeInfoDB> list4 = list.Where(c => c.BuyTypeIndex == typeIndex && c.CurrentLost >= single_4_alert).ToList();
            if (list4 != null && list4.Count > 0)
            {
                comprehensiveList.AddRange(list4);
                comprehensiveList.Add(null);
            }

            string single_5 = UtilForDataTable.GetColumnVal(row, "Single_5");
            int single_5_alert = UtilForParse.ToInt(single_5, 8);
            typeIndex = (int)BuyType.SingleData_5;
            List<NoticeInfoDB> list5 = list.Where(c => c.BuyTypeIndex == typeIndex && c.CurrentLost >= single_5_alert).ToList();
            if (list5 != null && list5.Count > 0)
            {
                comprehensiveList.AddRange(list5);
                comprehensiveList.Add(null);
            }

            return comprehensiveList;
        }
    }
}
