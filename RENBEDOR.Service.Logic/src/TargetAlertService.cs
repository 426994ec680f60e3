/*
 * Builds targeted alert text from a set of configured targets. Each target is a row naming a star
 * position type, an optional position ID, an optional digit and a lost threshold. Missing fields
 * are filled by scanning: every position of the type when no ID is set, or the digits 0 to 9 when
 * no number is set. Each concrete check asks CalcLostMainService for the current single-code lost
 * count and, when it reaches the threshold, formats a NoticeInfoDB through MessageService.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class TargetAlertService
    {
        private static TargetAlertService instance;

        public static TargetAlertService GetInstance()
        {
            if (instance == null)
            {
                instance = new TargetAlertService();
            }

            return instance;
        }

        public string GetTargetAlertMsg(CpType cpType, List<NumberInfo> numList, DataRow[] rows)
        {
            // Sorting by NumId descending makes numList[0] the entry with the largest NumId. That
            // entry supplies the title here and the lottery text in GetStrBy. An empty list throws
            // ArgumentOutOfRangeException.
            numList = numList.OrderByDescending(c => c.NumId).ToList();
            string oneAlert = string.Empty;

            StringBuilder sbAlert = new StringBuilder();

            string title = MessageService.GetInstance().GetMessageTitle(numList[0]);

            // The heading is written before any check, so the alertCount test below is what stops
            // a run with no alerts from returning the heading alone.
            sbAlert.Append("定位预警" + "\r\n" + title + "\r\n" + "\r\n");

            int alertCount = 0;

            TargetAlertDB info = null;

            int targetLostInt = 0;

            for (int i = 0; i < rows.Length; i++)
            {
                info = GetInfo(rows[i]);
                if (info == null)
                {
                    continue;
                }
                // TargetLost is parsed with 10 passed to ToInt as the default.
                targetLostInt = UtilForParse.ToInt(info.TargetLost, 10);

                // A row with neither an ID nor a number takes only this position branch, so the
                // digit stays empty in every check it makes.
                if (string.IsNullOrEmpty(info.TargetPositionID))//无位置ID
                {
                    oneAlert = GetStr_NoPositionID(info, numList, targetLostInt);
                }
                else if (string.IsNullOrEmpty(info.TargetNumber))//无数字
                {
                    oneAlert = GetStr_NoNumber(info, numList, targetLostInt);
                }
                else
                {
                    oneAlert = GetStrBy(info, numList, targetLostInt);
                }

                if (!string.IsNullOrEmpty(oneAlert))
                {
                    sbAlert.Append(oneAlert + "\r\n");
                    alertCount++;
                }
            }

            return alertCount > 0 ? sbAlert.ToString() : "";
        }

        TargetAlertDB GetInfo(DataRow row)
        {
            if (row == null)
            {
                return null;
            }

            // Every field is read as a string by column name, so numeric columns such as
            // TargetLost are parsed later by the caller.
            TargetAlertDB info = new TargetAlertDB();
            info.CpTypeIndex = UtilForDataTable.GetColumnVal(row, "CpTypeIndex");
            info.CpTypeText = UtilForDataTable.GetColumnVal(row, "CpTypeText");

            info.EnumName = UtilForDataTable.GetColumnVal(row, "EnumName");
            info.KeyID = UtilForDataTable.GetColumnVal(row, "KeyID");
            info.OrderIndex = UtilForDataTable.GetColumnVal(row, "OrderIndex");
            info.TargetLost = UtilForDataTable.GetColumnVal(row, "TargetLost");
            info.TargetNumber = UtilForDataTable.GetColumnVal(row, "TargetNumber");
            info.TargetPositionID = UtilForDataTable.GetColumnVal(row, "TargetPositionID");
            info.TargetPositionName = UtilForDataTable.GetColumnVal(row, "TargetPositionName");
            info.TargetPositionType = UtilForDataTable.GetColumnVal(row, "TargetPositionType");
            return info;
        }

        string GetStrBy(TargetAlertDB info, List<NumberInfo> numList, int targetLostInt)
        {
            int currentLost = CalcLostMainService.GetInstance().GetCurrentLost(BuyKind.SingleData, numList, info.TargetPositionID, info.TargetNumber);
            string oneAlert = string.Empty;

            // Example: with TargetLost 12, a current lost count of 15 produces a message and 11
            // produces an empty string.
            if (currentLost >= targetLostInt)
            {
                NoticeInfoDB noticeInfo = new NoticeInfoDB();
                noticeInfo.CpTypeText = numList[0].TypeText;
                noticeInfo.PositionId = info.TargetPositionID;
                noticeInfo.PositionName = info.TargetPositionName;
                // The play text is built from the row's position type followed by 独胆, not from the
                // BuyType table.
                noticeInfo.BuyTypeText = info.TargetPositionType + "独胆";
                noticeInfo.Details = info.TargetNumber;
                noticeInfo.CurrentLost = currentLost;

                oneAlert = MessageService.GetInstance().GetMessage(noticeInfo);
            }

            return oneAlert;
        }

        string GetStr_NoPositionID(TargetAlertDB info, List<NumberInfo> numList, int targetLostInt)
        {
            string oneAlert = string.Empty;

            StringBuilder sb = new StringBuilder();

            PositionType positionType = TransferService.GetInstance().GetPositionType(info.TargetPositionType);

            string[] positionIdArray = PositionIdService.GetInstance().GetPositionIdArray(positionType);

            string[] positionNameArray = PositionNameService.GetInstance().GetPositionNameArray(positionType);

            for (int j = 0; j < positionIdArray.Length; j++)
            {
                // Writing into info affects only this row, because GetTargetAlertMsg builds a
                // fresh TargetAlertDB for each one. The name array is read with the ID array's
                // index, so both arrays must have the same length and order.
                info.TargetPositionID = positionIdArray[j];
                info.TargetPositionName = positionNameArray[j];

                oneAlert = GetStrBy(info, numList, targetLostInt);

                if (!string.IsNullOrEmpty(oneAlert))
                {
                    // Each hit ends with a line break here and the caller adds another, so a
                    // multi-hit result is followed by a blank line.
                    sb.AppendFormat("{0}\r\n", oneAlert);
                }
            }

            return sb.ToString();
        }

        string GetStr_NoNumber(TargetAlertDB info, List<NumberInfo> numList, int targetLostInt)
        {
            string oneAlert = string.Empty;

            StringBuilder sb = new StringBuilder();

            for (int j = 0; j < 10; j++)
            {
                // TargetNumber is overwritten on each pass, so after the loop the row object holds
                // 9.
                info.TargetNumber = j.ToString();
                oneAlert = GetStrBy(info, numList, targetLostInt);

                if (!string.IsNullOrEmpty(oneAlert))
                {
                    sb.AppendFormat("{0}\r\n", oneAlert);
                }
            }

            return sb.ToString();
        }
    }
}
