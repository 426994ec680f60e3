/*
 * Central entry point that turns a notice and a number list into a details report, chosen by
 * DetailsType. The first GetDetails overload loads the number list for the notice's lottery type
 * when none is supplied, sorts it by NumId, and passes it to the matching generator singleton. The
 * second overload starts from a lottery type and a single number, builds the NoticeInfoEx for the
 * chosen type, and then calls the first overload. Missing input or missing numbers give an empty
 * string, while an unhandled DetailsType gives null.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class GetDetailsMainService
    {
        /// <summary>
        /// Created on the first GetInstance call and shared from then on.
        /// </summary>
        private static GetDetailsMainService instance = null;
        public static GetDetailsMainService GetInstance()
        {
            if (instance == null)
            {
                instance = new GetDetailsMainService();
            }
            return instance;
        }

        public string GetDetails(NoticeInfoEx info, List<NumberInfo> numberList, DetailsType detailsType,
            bool showMTNormal = false, bool showMTBetter = false, bool showMTBest = false, bool showDetailsTitle = false, bool showShortDetails = false)
        {
            if (info == null)
            {
                return string.Empty;
            }

            // When no list is supplied, the list for info.CpTypeObj is loaded. If that is empty
            // too, an empty string is returned.
            if (numberList == null || numberList.Count == 0)
            {
                //如果名单信息不存在则返回
                var cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(info.CpTypeObj.Type);
                numberList = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj);
                if (numberList == null || numberList.Count == 0)
                {
                    return string.Empty;
                }
            }

            //号码排序 从小到大
            var numberListOrder = numberList.OrderBy(c => c.NumId).ToList();

            //不同彩票玩法调用不同的生成组合方法
            if (detailsType == DetailsType.Normal)
            {
                // The Normal generator receives only the notice and the sorted list; every display
                // flag is ignored on this path.
                return GetNormal.GetInstance().GetDetails(info, numberListOrder);
            }
            else if (detailsType == DetailsType.OneNumIn3)
            {
                return GetOneNumIn3.GetInstance().GetDetails(info, numberListOrder, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }
            else if (detailsType == DetailsType.OneNumIn4)
            {
                return GetOneNumIn4.GetInstance().GetDetails(info, numberListOrder, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }
            else if (detailsType == DetailsType.OneNumIn5)
            {
                return GetOneNumIn5.GetInstance().GetDetails(info, numberListOrder, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }
            else if (detailsType == DetailsType.OneNumIn345)
            {
                return GetOneNumIn345.GetInstance().GetDetails(info, numberListOrder, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }
            else if (detailsType == DetailsType.TenNumIn345)
            {
                // Only the lottery type is forwarded, because this generator builds its own
                // notices for digits 0 through 9.
                return GetTenNumIn345.GetInstance().GetDetails(info.CpTypeObj.Type, numberListOrder, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }
            else if (detailsType == DetailsType.TenNumIn5)
            {
                // Only the list and the title flag are used here; the notice is not passed on.
                return GetTenNumIn5.GetInstance().GetDetails(numberListOrder, showDetailsTitle);
            }

            // Any DetailsType not handled above gives null rather than an empty string.
            return null;
        }


        /// <summary>
        /// Builds a notice from cpType and singleNumber, then calls the first overload. positionId
        /// is used only for DetailsType.Normal.
        /// </summary>
        public string GetDetails(List<NumberInfo> numberList, DetailsType detailsType,
            CpType cpType, String singleNumber, string positionId = null,
            bool showMTNormal = false, bool showMTBetter = false, bool showMTBest = false, bool showDetailsTitle = false, bool showShortDetails = false)
        {
            //参数验证
            if (string.IsNullOrEmpty(singleNumber))
            {
                // The check on singleNumber comes first, so even the TenNum types, which do not
                // use the number, return empty when it is missing.
                return string.Empty;
            }

            if (numberList == null || numberList.Count == 0)
            {
                //如果名单信息不存在则返回
                var cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(cpType);
                // The list loaded here is passed on, so the first overload does not load it a
                // second time.
                numberList = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj);
                if (numberList == null || numberList.Count == 0)
                {
                    return string.Empty;
                }
            }

            //根据不同类型，调用不同服务，来获取noticeInfoEx
            if (detailsType == DetailsType.Normal)
            {
                NoticeInfoEx noticeInfoEx = DetailsOfSingleData.GetInstance().GetNoticeInfoEx(cpType, singleNumber, positionId);
                return GetDetails(noticeInfoEx, numberList, detailsType, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }
            else if (detailsType == DetailsType.OneNumIn3)
            {
                NoticeInfoEx noticeInfoEx = GetOneNumIn3.GetInstance().GetNoticeInfoEx(cpType, singleNumber);
                return GetDetails(noticeInfoEx, numberList, detailsType, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }
            else if (detailsType == DetailsType.OneNumIn4)
            {
                NoticeInfoEx noticeInfoEx = GetOneNumIn4.GetInstance().GetNoticeInfoEx(cpType, singleNumber);
                return GetDetails(noticeInfoEx, numberList, detailsType, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }
            else if (detailsType == DetailsType.OneNumIn5)
            {
                NoticeInfoEx noticeInfoEx = GetOneNumIn5.GetInstance().GetNoticeInfoEx(cpType, singleNumber);
                return GetDetails(noticeInfoEx, numberList, detailsType, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }
            else if (detailsType == DetailsType.OneNumIn345)
            {
                NoticeInfoEx noticeInfoEx = GetOneNumIn345.GetInstance().GetNoticeInfoEx(cpType, singleNumber);
                return GetDetails(noticeInfoEx, numberList, detailsType, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }
            else if (detailsType == DetailsType.TenNumIn345)
            {
                // This notice carries only the buy kind and the lottery type, and singleNumber is
                // not used.
                NoticeInfoEx noticeInfoEx = GetTenNumIn345.GetInstance().GetNoticeInfoEx(cpType);
                return GetDetails(noticeInfoEx, numberList, detailsType, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }
            else if (detailsType == DetailsType.TenNumIn5)
            {
                // A blank notice is enough here, because the first overload reads info.CpTypeObj
                // only when the list is empty, and the list has been filled by this point.
                var noticeInfoEx = new NoticeInfoEx();
                return GetDetails(noticeInfoEx, numberList, detailsType, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);
            }

            // Unhandled types give null, the same as in the first overload.
            return null;
        }
    }
}
