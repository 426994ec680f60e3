/*
 * Single entry point that turns a buy kind, a position type and a list of input strings into a
 * space-separated number list and its count. It does this by dispatching to the matching builder
 * singleton. Some kinds read only dataList[0]. Others switch to a two-argument or integer-list
 * form when more items are given.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    public class BuildNumberMainService
    {
        private static BuildNumberMainService instance;

        public static BuildNumberMainService GetInstance()
        {
            if (instance == null)
                instance = new BuildNumberMainService();

            return instance;
        }

        /// <summary>
        /// Every kind except SameData, MixSingleData and SpanData reads dataList[0], so those kinds
        /// need at least one item. Kinds not matched return null with count 0.
        /// </summary>
        public string GetNumber(BuyKind buyKind, PositionType positionType, List<string> dataList,out int numberCount)
        {
            numberCount = 0;
            // Converted for every kind, though only MixSingleData and SpanData use the integer
            // list.
            List<int> intNumberList = UtilToBaseService.GetInstance().ToIntList(dataList);
            if (buyKind == BuyKind.SameData)
                return BuildSameData.GetInstance().BuildNumber(positionType,out numberCount);
            else if (buyKind == BuyKind.MixSpecialData)
            {
                // Only the first item names the special type; any further items are ignored.
                MixSpecialDataType mixSpecialDataType = TransferService.GetInstance().GetMixSpecialDataType(dataList[0]);
                return BuildMixSpecialData.GetInstance().BuildNumber(mixSpecialDataType,out numberCount);
            }
            else if (buyKind == BuyKind.SumValue)
            {
                // One item is a range text that ContainSumValue turns into minimum and maximum.
                // With two or more items the first two are the bounds, and int.Parse throws on
                // non-numeric text.
                if (dataList.Count == 1)
                {
                    int[] sumValueRange = ContainSumValue.GetInstance().GetSumValueRange(dataList[0]);
                    return BuildSumValue.GetInstance().BuildNumber(positionType, sumValueRange[0], sumValueRange[1],out numberCount);
                }
                else
                {
                    int minValue = int.Parse(dataList[0]);
                    int maxValue = int.Parse(dataList[1]);
                    return BuildSumValue.GetInstance().BuildNumber(positionType, minValue,maxValue, out numberCount);
                }
            }
            else if (buyKind == BuyKind.SumValueLast)
                return BuildSumValueLast.GetInstance().BuildNumber(positionType, dataList[0],out numberCount);
            else if (buyKind == BuyKind.SingleData)
                return BuildSingleData.GetInstance().BuildNumber(positionType, dataList[0], out numberCount);
            else if (buyKind == BuyKind.MixSingleData)
                return BuildMixSingleData.GetInstance().BuildNumber(positionType, intNumberList,out numberCount);
            else if (buyKind == BuyKind.SpanData)
            {
                // A single item is span text, either one integer or a semicolon list; several
                // items are used directly as integer spans.
                if (dataList.Count == 1)
                    return BuildSpanData.GetInstance().BuildNumber(dataList[0],out numberCount);
                else
                    return BuildSpanData.GetInstance().BuildNumber(intNumberList,out numberCount);
            }
            else if (buyKind == BuyKind.FixData || buyKind == BuyKind.MixFixData || buyKind == BuyKind.SpecialFixData)
            {
                // All three fixed kinds share one builder: one item uses the same digit set in
                // every place, and two items give separate sets for the first and second place.
                if (dataList.Count == 1)
                    return BuildFixData.GetInstance().GetFixNumberBy(positionType, dataList[0],out numberCount);
                else
                    return BuildFixData.GetInstance().GetFixNumberBy(positionType, dataList[0],dataList[1],out numberCount);
            }

            return null;
        }
    }
}
