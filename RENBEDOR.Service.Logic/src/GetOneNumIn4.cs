/*
 * Formats the details text for position _4 of a notice and builds single-number notices for that
 * position. GetNoticeInfoEx creates a SingleData notice whose Details is the given number.
 * GetDetails accepts such a notice and fetches the number list for its type when the caller passes
 * none. It then optionally writes a title and adds the position _4 block from
 * DetailsElseLogicService. GetInstance creates one shared instance on its first call.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System.Collections.Generic;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class GetOneNumIn4
    {
        private static GetOneNumIn4 instance;
        public static GetOneNumIn4 GetInstance()
        {
            if (instance == null)
                instance = new GetOneNumIn4();
            return instance;
        }

        public string GetDetails(NoticeInfoEx info, System.Collections.Generic.List<NumberInfo> numberList,
            bool showMTNormal = false, bool showMTBetter = false, bool showMTBest = false,
            bool showDetailsTitle = false, bool showShortDetails = false)
        {
            // Past this check, CpTypeObj and PositionObj of the notice are read without null
            // checks, so both must be set.
            if (info == null)
                return string.Empty;

            // Passing null or an empty list is allowed: the list is loaded by the notice's type.
            // An empty string is returned only if that load also yields nothing.
            if (numberList == null || numberList.Count == 0)
            {
                var cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(info.CpTypeObj.Type);
                numberList = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj);
                if (numberList == null || numberList.Count == 0)
                    return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            if (showDetailsTitle)
            {
                // Indexing element 0 is valid because the empty cases returned above. The title is
                // built from the type, the first number's TypeText and the notice details.
                var title = DetailsElseLogicService.GetInstance().GetDetailsStr_Title(info.CpTypeObj.Type, numberList[0].TypeText, info.Details);
                sb.Append(title);
            }
            // Only positions All and _4 produce the four-star block; any other position yields just the
            // title or an empty string.
            if (info.PositionObj.Type == PositionType.All || info.PositionObj.Type == PositionType._4)
            {
                sb.Append(DetailsElseLogicService.GetInstance().GetDetailsStr(info, PositionType._4, numberList,
                    showMTNormal, showMTBetter, showMTBest, showShortDetails));
                sb.Append("\r\n");
            }

            return sb.ToString();
        }

        public NoticeInfoEx GetNoticeInfoEx(CpType cpType, string singleNumber)
        {
            var noticeInfoEx = new NoticeInfoEx();
            // The notice is always built as a SingleData purchase fixed to position _4, with the
            // single number as its details.
            noticeInfoEx.BuyKindObj = BuyKindObjService.GetInstance().GetObjByType(BuyKind.SingleData);
            noticeInfoEx.PositionObj = new PositionObj() { Type = PositionType._4 };
            noticeInfoEx.CpTypeObj = CpTypeObjService.GetInstance().GetObjByType(cpType);
            noticeInfoEx.Details = singleNumber;
            return noticeInfoEx;
        }
    }
}
