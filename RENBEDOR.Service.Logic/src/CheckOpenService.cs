/*
 * Decides whether a watched bet has won in the draws since its cutoff period, and how long it has
 * waited. CheckHasOpen reads the latest rank for the lottery type and loads every draw after
 * LostEndRank in NumId order. It then picks one checker class by BuyKind. Each checker scans the
 * draws from earliest to latest and reports the RankIdStr of the first draw whose selected
 * positions match the bet's Details. The result object carries the hit flag and a message, and
 * also a waited-period count and a running lost count.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class CheckOpenMainService
    {
        private static CheckOpenMainService instance = null;

        /// <summary>
        /// Creates the instance on the first call and returns the stored instance after that. The
        /// checker and Contain classes below follow the same pattern.
        /// </summary>
        public static CheckOpenMainService GetInstance()
        {
            if (instance == null)
                instance = new CheckOpenMainService();

            return instance;
        }

        /// <summary>
        /// HasOpen stays false on every early return, so callers must read Message to tell invalid
        /// input from "no hit yet".
        /// </summary>
        public CheckOpenParam CheckHasOpen(NoticeInfoExQueue info)
        {
            CheckOpenParam param = new CheckOpenParam();
            param.HasOpen = false;

            if (info == null)
            {
                param.Message = "参数无效";
                return param;
            }

            // LostEndRank is parsed with int.Parse, so it must be numeric; a non-numeric value
            // throws rather than producing a message.
            if (string.IsNullOrEmpty(info.LostEndRank))
            {
                param.Message = "截止期无效";
                return param;
            }

            int endRank = int.Parse(info.LostEndRank);
            // Without BuyBeginRank the waiting count starts from the period after the cutoff. For
            // example, a cutoff of 100 gives a beginRank of 101.
            int beginRank = string.IsNullOrEmpty(info.BuyBeginRank) ? endRank + 1 : int.Parse(info.BuyBeginRank);
            CpTypeObj cpObj = CpTypeService.GetInstance().GetObjByCpType(info.CpType);

            List<NumberInfo> list = null;
            // This is the newest rank stored for the type, and it bounds both the draw query and
            // the waiting counts below.
            int? lastRank = NumberBaseDAL.GetInstance().GetRank(cpObj, RankType.MaxRank);
            if (lastRank == null || lastRank == null)
            {
                param.Message = "无数据";
                return param;
            }

            // If no draw has happened since the cutoff, nothing is checked and only RunningRank
            // and Message are set.
            if (info.LostEndRank == lastRank.Value.ToString())
            {
                // A begin rank equal to the cutoff is reported as one period already followed;
                // otherwise the count is zero.
                if (!string.IsNullOrEmpty(info.BuyBeginRank) && info.BuyBeginRank == info.LostEndRank)
                {
                    param.RunningRank = "1";
                    param.Message = "已追号1期";
                }
                else
                {
                    param.RunningRank = "0";
                    param.Message = "耐心等待";
                }
            }
            else
            {
                bool hasOpen = false;
                string openRank = string.Empty;
                // Only draws after the cutoff up to the latest rank are fetched. Sorting ascending
                // by NumId makes the checkers report the earliest winning draw.
                list = NumberBaseDAL.GetInstance().GetNumberList(cpObj, (endRank + 1), lastRank.Value, SortType.Asc);
                if (list != null && list.Count > 0)
                    list = list.OrderBy(c => c.NumId).ToList<NumberInfo>();

                // Each BuyKind maps to exactly one checker, and several kinds share a checker. A
                // kind not listed leaves hasOpen false and falls into the waiting branch.
                if (info.BuyKindObj.Type == BuyKind.SameData)
                    hasOpen = CheckSameData.GetInstance().CheckIsOpen(list, info, out openRank);
                else if (info.BuyKindObj.Type == BuyKind.SingleData || info.BuyKindObj.Type == BuyKind.MixSingleData)
                    hasOpen = CheckSingleData.GetInstance().CheckIsOpen(list, info, out openRank);
                else if (info.BuyKindObj.Type == BuyKind.SumValue)
                    hasOpen = CheckSumValue.GetInstance().CheckIsOpen(list, info, out openRank);
                else if (info.BuyKindObj.Type == BuyKind.SumValueLast)
                    hasOpen = CheckSumValueLast.GetInstance().CheckIsOpen(list, info, out openRank);
                else if (info.BuyKindObj.Type == BuyKind.SpanData)
                    hasOpen = CheckSpanData.GetInstance().CheckIsOpen(list, info, out openRank);
                else if (info.BuyKindObj.Type == BuyKind.MixFixData || info.BuyKindObj.Type == BuyKind.FixData || info.BuyKindObj.Type == BuyKind.SpecialFixData)
                    hasOpen = CheckFixData.GetInstance().CheckIsOpen(list, info, out openRank);
                else if (info.BuyKindObj.Type == BuyKind.SpecialData)
                    hasOpen = CheckSpecialData.GetInstance().CheckIsOpen(list, info, out openRank);
                else if (info.BuyKindObj.Type == BuyKind.MixSpecialData)
                    hasOpen = CheckMixSpecialData.GetInstance().CheckIsOpen(list, info, out openRank);

                if (hasOpen)
                {
                    param.HasOpen = true;
                    param.OpenRank = openRank;
                    // The message is built from the winning rank as formatted by HandleRankSplit
                    // with 3, followed by "期中奖".
                    param.Message = NumberService.GetInstance().HandleRankSplit(openRank, 3) + "期中奖";
                }
                else
                {
                    // The wording depends on whether a begin rank was given: "已等待" without one,
                    // "已追号" with one.
                    string tipStr = string.IsNullOrEmpty(info.BuyBeginRank) ? "已等待" : "已追号";
                    // The count is inclusive of both ends. With beginRank 101 and lastRank 105 it
                    // is 5, giving "已追号5期" or "已等待5期".
                    int count = (lastRank.Value - beginRank + 1);
                    param.RunningRank = count.ToString();
                    param.Message = tipStr + count.ToString() + "期";
                }
            }

            // Both branches reach this line, so OpenRank carries the latest rank, including after
            // a hit; the winning rank then appears in Message.
            param.OpenRank = lastRank.Value.ToString();
            // The new periods are added to the count carried in. For example, cutoff 100, latest
            // 105 and CurrentLost 7 give 12; when no draw is new, the value carried in is returned
            // unchanged.
            param.CurrentLost = (lastRank.Value - endRank + info.CurrentLost).ToString();

            return param;
        }
    }

    /// <summary>
    /// 检查同号开奖
    /// </summary>
    public class CheckSameData
    {
        /// <summary>
        /// The checker classes below share one shape. Each returns false with an empty openRank
        /// when the list is empty or PositionId is missing. Otherwise it returns true on the first
        /// matching draw, in list order.
        /// </summary>
        private static CheckSameData instance = null;

        public static CheckSameData GetInstance()
        {
            if (instance == null)
                instance = new CheckSameData();

            return instance;
        }

        /// <summary>
        /// Details is not used here. A draw matches when any digit repeats among the positions
        /// named in PositionId.
        /// </summary>
        public bool CheckIsOpen(List<NumberInfo> numberList, NoticeInfoEx param, out string openRank)
        {
            openRank = string.Empty;

            if (numberList == null || numberList.Count == 0 || string.IsNullOrEmpty(param.PositionId))
                return false;

            int sameCount = 0;
            bool hasOpen = false;
            for (int i = 0; i < numberList.Count; i++)
            {
                hasOpen = ContainSameData.GetInstance().ContainData(numberList[i].Number, param.PositionId, out sameCount);
                if (hasOpen)
                {
                    openRank = numberList[i].RankIdStr;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 检查直选、组选开奖
    /// </summary>
    public class CheckSingleData
    {
        private static CheckSingleData instance = null;

        public static CheckSingleData GetInstance()
        {
            if (instance == null)
                instance = new CheckSingleData();

            return instance;
        }

        /// <summary>
        /// Details holds the chosen number, which is compared with the digits at PositionId through
        /// ContainSingleData.
        /// </summary>
        public bool CheckIsOpen(List<NumberInfo> numberList, NoticeInfoEx param, out string openRank)
        {
            openRank = string.Empty;

            if (numberList == null || numberList.Count == 0 || string.IsNullOrEmpty(param.PositionId))
                return false;

            bool hasOpen = false;
            for (int i = 0; i < numberList.Count; i++)
            {
                hasOpen = ContainSingleData.GetInstance().ContainData(numberList[i].Number, param.PositionId, param.Details);
                if (hasOpen)
                {
                    openRank = numberList[i].RankIdStr;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 检查和值开奖
    /// </summary>
    public class CheckSumValue
    {
        private static CheckSumValue instance = null;

        public static CheckSumValue GetInstance()
        {
            if (instance == null)
                instance = new CheckSumValue();

            return instance;
        }

        public bool CheckIsOpen(List<NumberInfo> numberList, NoticeInfoEx param, out string openRank)
        {
            openRank = string.Empty;

            if (numberList == null || numberList.Count == 0 || string.IsNullOrEmpty(param.PositionId))
                return false;

            ContainSumValue service = ContainSumValue.GetInstance();
            // The range is parsed from Details once, before the loop, and both ends are inclusive.
            // For example, "[10~15]" accepts sums from 10 through 15.
            int[] rangArray = service.GetSumValueRange(param.Details);
            int minValue = rangArray[0];
            int maxValue = rangArray[1];

            bool hasOpen = false;
            for (int i = 0; i < numberList.Count; i++)
            {
                hasOpen = service.IsBetweenRange(numberList[i].Number, param.PositionId, minValue, maxValue);
                if (hasOpen)
                {
                    openRank = numberList[i].RankIdStr;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 检查和尾开奖
    /// </summary>
    public class CheckSumValueLast
    {
        private static CheckSumValueLast instance = null;

        public static CheckSumValueLast GetInstance()
        {
            if (instance == null)
                instance = new CheckSumValueLast();

            return instance;
        }

        public bool CheckIsOpen(List<NumberInfo> numberList, NoticeInfoEx param, out string openRank)
        {
            openRank = string.Empty;

            if (numberList == null || numberList.Count == 0 || string.IsNullOrEmpty(param.PositionId))
                return false;

            ContainSumValueLast service = ContainSumValueLast.GetInstance();

            bool hasOpen = false;
            for (int i = 0; i < numberList.Count; i++)
            {
                // Details is the set of accepted last digits of the position sum, tested as a
                // substring.
                hasOpen = service.ContainData(numberList[i].Number, param.PositionId, param.Details);
                if (hasOpen)
                {
                    openRank = numberList[i].RankIdStr;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 检查跨度开奖
    /// </summary>
    public class CheckSpanData
    {
        private static CheckSpanData instance = null;

        public static CheckSpanData GetInstance()
        {
            if (instance == null)
                instance = new CheckSpanData();

            return instance;
        }

        public bool CheckIsOpen(List<NumberInfo> numberList, NoticeInfoEx param, out string openRank)
        {
            openRank = string.Empty;

            if (numberList == null || numberList.Count == 0 || string.IsNullOrEmpty(param.PositionId))
                return false;

            ContainSpanData service = ContainSpanData.GetInstance();

            bool hasOpen = false;
            for (int i = 0; i < numberList.Count; i++)
            {
                // Details lists the accepted spans between the first two selected digits, tested
                // as a substring.
                hasOpen = service.ContainData(numberList[i].Number, param.PositionId, param.Details);
                if (hasOpen)
                {
                    openRank = numberList[i].RankIdStr;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 检查组合投注开奖（古定包组, 定位胆, 龙虎和）
    /// </summary>
    public class CheckFixData
    {
        private static CheckFixData instance = null;

        public static CheckFixData GetInstance()
        {
            if (instance == null)
                instance = new CheckFixData();

            return instance;
        }

        public bool CheckIsOpen(List<NumberInfo> numberList, NoticeInfoEx param, out string openRank)
        {
            openRank = string.Empty;

            if (numberList == null || numberList.Count == 0 || string.IsNullOrEmpty(param.PositionId))
                return false;

            bool hasOpen = false;
            // Details is split once into two parts, which are passed for every draw along with
            // true.
            string[] array = ContainFixData.GetInstance().GetFixDataNumber(param.Details);
            for (int i = 0; i < numberList.Count; i++)
            {
                hasOpen = ContainFixData.GetInstance().ContainData(numberList[i].Number, param.PositionId, array[0], array[1], true);
                if (hasOpen)
                {
                    openRank = numberList[i].RankIdStr;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 检查特殊玩法开奖
    /// </summary>
    public class CheckSpecialData
    {
        private static CheckSpecialData instance = null;

        public static CheckSpecialData GetInstance()
        {
            if (instance == null)
                instance = new CheckSpecialData();

            return instance;
        }

        public bool CheckIsOpen(List<NumberInfo> numberList, NoticeInfoEx param, out string openRank)
        {
            openRank = string.Empty;

            if (numberList == null || numberList.Count == 0 || string.IsNullOrEmpty(param.PositionId))
                return false;

            bool hasOpen = false;
            for (int i = 0; i < numberList.Count; i++)
            {
                // A draw matches when its selected digits occur inside the Details string.
                hasOpen = ContainSpecialData.GetInstance().ContainData(numberList[i].Number, param.PositionId, param.Details);
                if (hasOpen)
                {
                    openRank = numberList[i].RankIdStr;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 检查综合玩法开奖
    /// </summary>
    public class CheckMixSpecialData
    {
        private static CheckMixSpecialData instance = null;

        public static CheckMixSpecialData GetInstance()
        {
            if (instance == null)
                instance = new CheckMixSpecialData();

            return instance;
        }

        public bool CheckIsOpen(List<NumberInfo> numberList, NoticeInfoEx param, out string openRank)
        {
            openRank = string.Empty;

            if (numberList == null || numberList.Count == 0 || string.IsNullOrEmpty(param.PositionId))
                return false;

            bool hasOpen = false;
            // Details is turned into one MixSpecialDataType once, and each draw's two selected
            // digits are then tested against that type.
            MixSpecialDataType type = TransferService.GetInstance().GetMixSpecialDataType(param.Details);
            for (int i = 0; i < numberList.Count; i++)
            {
                hasOpen = ContainMixSpecialData.GetInstance().ContainData(numberList[i].Number, param.PositionId, type);
                if (hasOpen)
                {
                    openRank = numberList[i].RankIdStr;
                    return true;
                }
            }

            return false;
        }
    }
}
