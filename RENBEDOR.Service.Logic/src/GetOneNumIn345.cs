/*
 * Builds a combined report for one single number across positions three, four and five.
 * GetNoticeInfoEx creates a SingleData notice whose Details hold the number. GetDetails takes such
 * a notice, can prepend a title, and adds one section per position type chosen by
 * info.PositionObj, with All covering every one. Each section comes from
 * DetailsElseLogicService.GetDetailsStr, which changes info.PositionId while it runs.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class GetOneNumIn345
    {
        private static GetOneNumIn345 instance = null;
        public static GetOneNumIn345 GetInstance()
        {
            if (instance == null)
            {
                instance = new GetOneNumIn345();
            }
            return instance;
        }

        public string GetDetails(NoticeInfoEx info, List<NumberInfo> numberList,
            bool showMTNormal = false, bool showMTBetter = false, bool showMTBest = false, bool showDetailsTitle = false, bool showShortDetails = false)
        {
            // A null notice gives an empty report.
            if (info is null)
                return string.Empty;
            //参数验证
            if (numberList == null || numberList.Count == 0)
            {
                //如果名单信息不存在则返回
                var cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(info.CpTypeObj.Type);
                // The loaded list is reused for all three position sections.
                numberList = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj);
                if (numberList == null || numberList.Count == 0)
                {
                    return string.Empty;
                }
            }

            StringBuilder builder_Main = new StringBuilder();

            if (showDetailsTitle)
            {
                // The title uses the first number's TypeText and the single number held in
                // info.Details.
                String title = DetailsElseLogicService.GetInstance().GetDetailsStr_Title(info.CpTypeObj.Type, numberList[0].TypeText, info.Details);
                builder_Main.Append(title);
            }

            var detailsStr = "";
            // With All, the sections appear in the fixed order 3, 4 and 5. CRLF follows the first
            // two sections, but not the third.
            if (info.PositionObj.Type == PositionType.All || info.PositionObj.Type == PositionType._3)
            {
                // GetDetailsStr returns null for buy kinds other than SameData and SingleData, and
                // appending null to a StringBuilder adds nothing.
                detailsStr = DetailsElseLogicService.GetInstance().GetDetailsStr(info, PositionType._3, numberList, showMTNormal, showMTBetter, showMTBest, showShortDetails);
                builder_Main.Append(detailsStr);
                builder_Main.Append("\r\n");
            }

            if (info.PositionObj.Type == PositionType.All || info.PositionObj.Type == PositionType._4)
            {
                detailsStr = DetailsElseLogicService.GetInstance().GetDetailsStr(info, PositionType._4, numberList, showMTNormal, showMTBetter, showMTBest, showShortDetails);
                builder_Main.Append(detailsStr);
                builder_Main.Append("\r\n");
            }


            if (info.PositionObj.Type == PositionType.All || info.PositionObj.Type == PositionType._5)
            {
                detailsStr = DetailsElseLogicService.GetInstance().GetDetailsStr(info, PositionType._5, numberList, showMTNormal, showMTBetter, showMTBest, showShortDetails);
                builder_Main.Append(detailsStr);
            }

            return builder_Main.ToString();
        }

        /// <summary>
        /// Builds a SingleData notice over all positions for a single number; PositionId stays
        /// unset so every position is reported.
        /// </summary>
        public NoticeInfoEx GetNoticeInfoEx(CpType cpType, String singleNumber)
        {
            var noticeInfoEx = new NoticeInfoEx();
            noticeInfoEx.BuyKindObj = BuyKindObjService.GetInstance().GetObjByType(BuyKind.SingleData);
            noticeInfoEx.PositionObj = new PositionObj() { Type = PositionType.All };
            noticeInfoEx.CpTypeObj = CpTypeObjService.GetInstance().GetObjByType(cpType);
            // Details holds the single number, which GetNormal later passes to the SingleData
            // generator.
            noticeInfoEx.Details = singleNumber;
            return noticeInfoEx;
        }
    }
}
