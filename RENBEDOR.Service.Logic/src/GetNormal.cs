/*
 * Produces the details text for one notice by choosing a generator from info.BuyKindObj.Type. The
 * position comes from info.PositionId, and the generator parameters come from info.Details. Kinds
 * with a range, such as sum values or fixed data, first parse Details into two values. This is the
 * DetailsType.Normal path used by GetDetailsMainService and, through it, by
 * DetailsElseLogicService.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    public class GetNormal
    {
        private static GetNormal instance = null;
        public static GetNormal GetInstance()
        {
            if (instance == null)
            {
                instance = new GetNormal();
            }
            return instance;
        }

        public string GetDetails(NoticeInfoEx info, List<NumberInfo> numberList)
        {
            // Reloads the number list for the notice's lottery type when the caller passes none.
            if (numberList == null || numberList.Count == 0)
            {
                var cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(info.CpTypeObj.Type);
                numberList = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj);
            }

            if (numberList == null || numberList.Count == 0 || info == null)
            {
                // Gives null, not an empty string, when no numbers are available.
                return null;
            }

            var backStr = string.Empty;
            if (info.BuyKindObj.Type == BuyKind.SameData)
            {
                // SameData uses only the position; info.Details is not passed on.
                backStr = DetailsOfSameData.GetInstance().GetDetails(numberList, info.PositionId);
            }
            else if (info.BuyKindObj.Type == BuyKind.SingleData)
            {
                backStr = DetailsOfSingleData.GetInstance().GetDetails(numberList, info.PositionId, info.Details);
            }
            else if (info.BuyKindObj.Type == BuyKind.MixSingleData)
            {
                // MixSingleData is handled by the same generator and arguments as SingleData.
                backStr = DetailsOfSingleData.GetInstance().GetDetails(numberList, info.PositionId, info.Details);
            }
            else if (info.BuyKindObj.Type == BuyKind.SpecialData)
            {
                backStr = DetailsOfSpecialData.GetInstance().GetDetails(numberList, info.PositionId, info.Details);
            }
            else if (info.BuyKindObj.Type == BuyKind.MixSpecialData)
            {
                backStr = DetailsOfMixSpecialData.GetInstance().GetDetails(numberList, info.PositionId, info.Details);
            }
            else if (info.BuyKindObj.Type == BuyKind.SpanData)
            {
                backStr = DetailsOfSpanData.GetInstance().GetDetails(numberList, info.PositionId, info.Details);
            }
            else if (info.BuyKindObj.Type == BuyKind.SumValueLast)
            {
                backStr = DetailsOfSumValueLast.GetInstance().GetDetails(numberList, info.PositionId, info.Details);
            }
            else if (info.BuyKindObj.Type == BuyKind.SumValue)
            {
                var range = ContainSumValue.GetInstance().GetSumValueRange(info.Details);
                // Only the first two elements of the parsed range are passed on.
                backStr = DetailsOfSumValue.GetInstance().GetDetails(numberList, info.PositionId, range[0], range[1]);
            }
            else if (info.BuyKindObj.Type == BuyKind.FixData || info.BuyKindObj.Type == BuyKind.MixFixData
                || info.BuyKindObj.Type == BuyKind.SpecialFixData)
            {
                var range = ContainFixData.GetInstance().GetFixDataNumber(info.Details);
                backStr = DetailsOfFixData.GetInstance().GetDetails(numberList, info.PositionId, range[0], range[1]);
            }
            // A buy kind not listed above leaves backStr as an empty string.
            return backStr;
        }
    }
}
