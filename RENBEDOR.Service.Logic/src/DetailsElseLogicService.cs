/*
 * Turns generated detail strings into display text and per-position records, using thresholds read
 * from StaticEntity.config. GetDetailsStr and GetDetailsList walk the parallel id and name arrays
 * for a PositionType. For each position they write the id into info.PositionId, ask
 * GetDetailsMainService for DetailsType.Normal details, and then filter those details through
 * GetBigDetails at one or more thresholds. GetCompareNum maps each position and tier pair to a
 * configuration key. Callers share the NoticeInfoEx passed in, and it is changed during the loops:
 * GetDetailsStr leaves PositionId null afterwards, while GetDetailsList puts the caller's value
 * back.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    public class DetailsElseLogicService
    {
        /// <summary>
        /// Created on the first GetInstance call and then returned to every later caller.
        /// </summary>
        private static DetailsElseLogicService instance = null;
        public static DetailsElseLogicService GetInstance()
        {
            if (instance == null)
            {
                instance = new DetailsElseLogicService();
            }
            return instance;
        }

        //获取详情字符串标题
        public string GetDetailsStr_Title(CpType? cpType, String cpTypeText, String singleNumber)
        {
            //参数验证
            var checkCpTypeText = cpTypeText;
            // An explicit cpTypeText wins. Only when it is null or empty is the short name of
            // cpType looked up, and a null cpType gives an empty name.
            if (string.IsNullOrEmpty(cpTypeText))
            {
                checkCpTypeText = cpType != null ? CpTypeService.GetInstance().GetNameForShort(cpType.Value) : "";
            }
            if (string.IsNullOrEmpty(checkCpTypeText))
            {
                // With neither a text nor a type there is no title, so the caller appends an empty
                // string.
                return string.Empty;
            }

            // The type text and the number each sit in square brackets between two runs of dashes,
            // followed by two CRLF pairs so the details start after a blank line.
            return "-----------以下为：[" + checkCpTypeText + "][" + singleNumber + "]-----------\r\n\r\n";
        }
        /// <summary>
        /// Chooses the normal, better and best thresholds from the buy kind and buy type, then
        /// hands them to the private overload that builds the text.
        /// </summary>
        public string GetBigDetailShowStr(BuyKind buyKind, BuyType buyType, string detailsStr, bool showMTNormal = false, bool showMTBetter = false, bool showMTBest = false, bool showShortDetails = false)
        {
            // These values apply only when buyKind is not MixSingleData and buyType is not one of
            // the three single types.
            var normalCount = 9;
            var betterCount = 18;
            var bestCount = 20;

            // MixSingleData uses fixed thresholds 5, 7 and 9 and ignores configuration, even for
            // the single buy types below.
            if (buyKind == BuyKind.MixSingleData)
            {
                normalCount = 5;
                betterCount = 7;
                bestCount = 9;
            }
            else if (buyType == BuyType.SingleData_3)
            {
                // The second argument of each ToInt call is its default. For SingleData_3 those
                // defaults are 10, 15 and 18, while the private GetCompareNum passes 8 for the
                // same keys, so the two paths can disagree when the configured text does not
                // parse.
                normalCount = UtilForParse.ToInt(StaticEntity.config.SingleEntity.Single_3_Normal, 10);
                betterCount = UtilForParse.ToInt(StaticEntity.config.SingleEntity.Single_3_Better, 15);
                bestCount = UtilForParse.ToInt(StaticEntity.config.SingleEntity.Single_3_Best, 18);
            }
            else if (buyType == BuyType.SingleData_4)
            {
                normalCount = UtilForParse.ToInt(StaticEntity.config.SingleEntity.Single_4_Normal, 9);
                betterCount = UtilForParse.ToInt(StaticEntity.config.SingleEntity.Single_4_Better, 11);
                bestCount = UtilForParse.ToInt(StaticEntity.config.SingleEntity.Single_4_Best, 14);
            }
            else if (buyType == BuyType.SingleData_5)
            {
                normalCount = UtilForParse.ToInt(StaticEntity.config.SingleEntity.Single_5_Normal, 5);
                betterCount = UtilForParse.ToInt(StaticEntity.config.SingleEntity.Single_5_Better, 9);
                bestCount = UtilForParse.ToInt(StaticEntity.config.SingleEntity.Single_5_Best, 12);
            }

            return GetBigDetailShowStr(detailsStr, showMTNormal, showMTBetter, showMTBest, normalCount, betterCount, bestCount, showShortDetails);
        }

        /// <summary>
        /// Lets callers pass the position type as its numeric text. Unparsable text becomes 0,
        /// which is cast straight to PositionType. Any value other than _3, _4 or _5 makes the
        /// lookup return defaultVal.
        /// </summary>
        public int GetCompareNum(String positionTypeIndexStr, ChanceType chanceType, int defaultVal = 8)
        {
            var positionTypeIndex = UtilForParse.ToInt(positionTypeIndexStr, 0);
            var positionType = (PositionType)positionTypeIndex;

            return GetCompareNum(positionType, chanceType, defaultVal);
        }

        //获取详情字符串
        public String GetDetailsStr(NoticeInfoEx info, PositionType positionType, List<NumberInfo> numberList, bool showMTNormal = false, bool showMTBetter = false, bool showMTBest = false, bool showShortDetails = false)
        {
            // ids and names are read with the same index i, so names is expected to be at least as
            // long as ids.
            var ids = TransferService.GetInstance().GetPositionIdArray(positionType);
            var names = TransferService.GetInstance().GetPositionNameArray(positionType);
            var detailsStr_Main = String.Empty;
            // Only SameData and SingleData produce a report; every other kind returns null, not
            // an empty string.
            if (info.BuyKindObj.Type != BuyKind.SameData && info.BuyKindObj.Type != BuyKind.SingleData)
            {
                return null;
            }
            //一个期号对应多个位置的情况，每个位置都需要生成一组组数
            var buyType = TransferService.GetInstance().GetBuyType(info.BuyKindObj.Type, positionType);
            string detailsStr = string.Empty;
            string detailsStr_4 = string.Empty;

            // A PositionId already set by the caller acts as a filter. For example, with ids of
            // three entries and PositionId equal to the second entry, only that one section is
            // produced.
            var onePositionIds = info.PositionId;
            //多个期号对应多个位置的情况，每个位置都需要生成一组组数
            for (int i = 0; i < ids.Length; i++)
            {
                //如果当前期号指定了某个位置且当前并非该位置则跳过该循环
                if (string.IsNullOrEmpty(onePositionIds) == false && ids[i].Equals(onePositionIds) == false)
                {
                    continue;
                }

                // GetNormal reads info.PositionId to pick the position, so it must be set before
                // GetDetails is called on the next lines.
                info.PositionId = ids[i];

                // Each section is the position name in brackets, followed straight away by that
                // position's details.
                detailsStr_Main += "[" + names[i] + "]";
                detailsStr = GetDetailsMainService.GetInstance().GetDetails(info, numberList, DetailsType.Normal);

                // info.BuyKindObj.Type is always SameData or SingleData here, because of the guard
                // above. The MixSingleData branch of the public overload is therefore never taken
                // from this caller.
                detailsStr_Main += GetBigDetailShowStr(info.BuyKindObj.Type, buyType, detailsStr, showMTNormal, showMTBetter, showMTBest, showShortDetails);

                // Sections for PositionType._5 are not separated by CRLF and run on one line; the
                // other types end each section with one.
                if (positionType != PositionType._5)
                {
                    detailsStr_Main += "\r\n";
                }
            }
            // Cleared to null rather than restored, so a position filter the caller set is gone
            // once this method returns.
            info.PositionId = null;

            return detailsStr_Main;
        }

        //获取详情集合
        public List<NoticeInfoExMany> GetDetailsList(NoticeInfoEx info, PositionType positionType, List<NumberInfo> numberList)
        {
            String[] ids = TransferService.GetInstance().GetPositionIdArray(positionType);
            String[] names = TransferService.GetInstance().GetPositionNameArray(positionType);
            String detailsStr_Main = String.Empty;
            // Only SingleData notices produce records; every other kind returns null.
            if (info.BuyKindObj.Type != BuyKind.SingleData)
            {
                return null;
            }

            // Stored as the enum's integer value in each record.
            var positionTypeIndex = (int)positionType;
            //一个期号对应多个位置的情况，每个位置都需要生成一组组数
            List<NoticeInfoExMany> list = new List<NoticeInfoExMany>();
            NoticeInfoExMany model = null;
            BasicConfigInfo config = StaticEntity.config;

            var compareNum = 0;
            string detailsStr = string.Empty;

            // Saved here and written back after the loop, so the caller's PositionId is unchanged
            // when this method returns.
            var originalPositionId = info.PositionId;
            for (int i = 0; i < ids.Length; i++)
            {
                info.PositionId = ids[i];

                model = new NoticeInfoExMany();
                model.PositionObj = new PositionObj() { Type = positionType };
                model.CpTypeIndex = info.CpTypeIndex;
                // Reads the first element, so an empty numberList throws
                // ArgumentOutOfRangeException at this point.
                model.CpTypeText = numberList[0].TypeText;

                model.PositionId = ids[i];
                model.PositionName = names[i];
                model.Details = info.Details;
                model.PositionTypeIndex = positionTypeIndex;

                // info.PositionId was set to ids[i] just above; GetNormal uses it to build this
                // position's details.
                detailsStr = GetDetailsMainService.GetInstance().GetDetails(info, numberList, DetailsType.Normal);
                model.DetailsStr = detailsStr;

                // The shortened text is for display only. All three tier strings below are
                // filtered from the full detailsStr.
                model.ShortDetailsStr = GetShortDetails(detailsStr);

                model.NormalDetailsStr = GetNormalDetails(detailsStr, positionType);
                // The count is formatted with at least two digits, so a count of 7 is stored as
                // "07".
                model.NormalDetailsTimes = DetailsBaseService.GetInstance().GetResultForSplitCount(model.NormalDetailsStr).ToString("00");
                model.BetterDetailsStr = GetBetterDetails(detailsStr, positionType);
                model.BetterDetailsTimes = DetailsBaseService.GetInstance().GetResultForSplitCount(model.BetterDetailsStr).ToString("00");
                model.BestDetailsStr = GetBestDetails(detailsStr, positionType);
                model.BestDetailsTimes = DetailsBaseService.GetInstance().GetResultForSplitCount(model.BestDetailsStr).ToString("00");
                // CompareNumber always shows the Normal threshold, which has a default of 8 when
                // the configured text does not parse.
                compareNum = GetCompareNum(positionType, ChanceType.Normal);
                model.CompareNumber = compareNum.ToString();
                // Open times are counted over the full details string, but the max-lost value
                // below is taken from the Normal-filtered string.
                model.TodayAllOpenTimes = DetailsBaseService.GetInstance().GetResultForOpenTimes(detailsStr, false).ToString("00");
                model.TodayMaxLost = DetailsBaseService.GetInstance().GetResultForMaxLost(model.NormalDetailsStr).ToString("00");

                // The Remark fields copy the full details, the Normal tier and the threshold into
                // generic slots.
                model.Remark1 = detailsStr;
                model.Remark2 = model.NormalDetailsStr;
                model.Remark3 = model.CompareNumber;

                list.Add(model);
            }
            info.PositionId = originalPositionId;

            return list;
        }

        /// <summary>
        /// 获取巨额字符串
        /// </summary>
        /// <param name="detailStr">数据详情</param>
        /// <param name="compareNum">比较的数值</param>
        /// <returns></returns>
        private string GetBigDetails(string detailStr, int compareNum)
        {
            // Keeps the values that GetListForLargeThan selects for compareNum, then joins them
            // with ";". An empty result leads callers to skip the matching marker.
            List<int> bigNormalList = DetailsBaseService.GetInstance().GetListForLargeThan(detailStr, compareNum, true);
            var showBigDetails = UtilToBaseService.GetInstance().ToString(bigNormalList, ";", true);
            return showBigDetails;
        }

        /// <summary>
        /// The defaults 9, 18 and 20 match the public overload's fallback thresholds.
        /// </summary>
        private string GetBigDetailShowStr(String detailsStr, bool showMTNormal = false, bool showMTBetter = false, bool showMTBest = false, int normalNum = 9, int betterNum = 18, int bestNum = 20, bool showShortDetails = false)
        {
            //获取短详情
            var mainDetails = detailsStr;
            // Shortening replaces only the leading text. Every threshold check below still scans
            // the full detailsStr.
            if (showShortDetails)
            {
                var detailsStr_Short = GetShortDetails(detailsStr);
                mainDetails = detailsStr_Short;
            }

            string str = string.Empty;
            // Markers are appended in the fixed order normal (---), better (***) and best (###),
            // each only when its filtered list is not empty.
            if (showMTNormal)
            {
                //获取巨额
                str = GetBigDetails(detailsStr, normalNum);
                if (!string.IsNullOrEmpty(str))
                {
                    mainDetails += (string.Format(" ---【{0}】", str));
                }
            }
            if (showMTBetter)
            {
                //获取巨额
                str = GetBigDetails(detailsStr, betterNum);
                if (!string.IsNullOrEmpty(str))
                {
                    mainDetails += (string.Format(" ***【{0}】", str));
                }
            }
            if (showMTBest)
            {
                //获取巨额
                str = GetBigDetails(detailsStr, bestNum);
                if (!string.IsNullOrEmpty(str))
                {
                    mainDetails += (string.Format(" ###【{0}】", str));
                }
            }

            return mainDetails;
        }

        /// <summary>
        /// Looks up the configured threshold text for one position and tier. A position other than
        /// _3, _4 or _5, or any other chance type, leaves compareNum empty, and that empty text is
        /// passed to ToInt together with defaultVal.
        /// </summary>
        private int GetCompareNum(PositionType positionType, ChanceType chanceType, int defaultVal = 8)
        {
            var compareNum = string.Empty;
            if (positionType == PositionType._3)
            {
                if (chanceType == ChanceType.Normal)
                {
                    compareNum = StaticEntity.config.SingleEntity.Single_3_Normal;
                }
                else if (chanceType == ChanceType.Better)
                {
                    compareNum = StaticEntity.config.SingleEntity.Single_3_Better;
                }
                else if (chanceType == ChanceType.Best)
                {
                    compareNum = StaticEntity.config.SingleEntity.Single_3_Best;
                }
            }
            else if (positionType == PositionType._4)
            {
                if (chanceType == ChanceType.Normal)
                {
                    compareNum = StaticEntity.config.SingleEntity.Single_4_Normal;
                }
                else if (chanceType == ChanceType.Better)
                {
                    compareNum = StaticEntity.config.SingleEntity.Single_4_Better;
                }
                else if (chanceType == ChanceType.Best)
                {
                    compareNum = StaticEntity.config.SingleEntity.Single_4_Best;
                }
            }
            else if (positionType == PositionType._5)
            {
                if (chanceType == ChanceType.Normal)
                {
                    compareNum = StaticEntity.config.SingleEntity.Single_5_Normal;
                }
                else if (chanceType == ChanceType.Better)
                {
                    compareNum = StaticEntity.config.SingleEntity.Single_5_Better;
                }
                else if (chanceType == ChanceType.Best)
                {
                    compareNum = StaticEntity.config.SingleEntity.Single_5_Best;
                }
            }

            return UtilForParse.ToInt(compareNum, defaultVal);
        }

        /// <summary>
        /// 获取简短详情
        /// </summary>
        /// <returns></returns>
        public String GetShortDetails(string detailsStr)
        {
            // Null and empty input are returned unchanged.
            if (string.IsNullOrEmpty(detailsStr))
            {
                return detailsStr;
            }

            var detailsT = detailsStr.Length;
            // The number of trailing characters to keep, read from ElseEntity.DetailsCount with 50
            // passed as the default.
            var showDetailsT = UtilForParse.ToInt(StaticEntity.config.ElseEntity.DetailsCount, 50);

            if (detailsT <= showDetailsT)
            {
                return detailsStr;
            }

            // Keeps the tail of the text. For example, an 80-character string with a limit of 50
            // loses its first 30 characters. If the cut falls just before a ";", that separator is
            // dropped and 49 characters remain.
            var shortDetials = detailsStr.Remove(0, (detailsT - showDetailsT));
            if (shortDetials.StartsWith(";"))
            {
                return shortDetials.Remove(0, 1);
            }
            return shortDetials;
        }

        /// <summary>
        /// 获取普通详情
        /// </summary>
        /// <returns></returns>
        public String GetNormalDetails(string detailsStr, PositionType positionType)
        {
            // The thresholds come from the position type and tier only; the buy kind does not
            // affect them.
            var compareNum = GetCompareNum(positionType, ChanceType.Normal);
            return GetBigDetails(detailsStr, compareNum);
        }
        /// <summary>
        /// 获取加强详情
        /// </summary>
        /// <returns></returns>
        public String GetBetterDetails(string detailsStr, PositionType positionType)
        {
            var compareNum = GetCompareNum(positionType, ChanceType.Better);
            return GetBigDetails(detailsStr, compareNum);
        }
        /// <summary>
        /// 获取最强详情
        /// </summary>
        /// <returns></returns>
        public String GetBestDetails(string detailsStr, PositionType positionType)
        {
            var compareNum = GetCompareNum(positionType, ChanceType.Best);
            return GetBigDetails(detailsStr, compareNum);
        }
    }
}
