/*
 * Reports how many numbers a buy kind and position type yields, as a decimal string. File-based
 * builders use it to set their count without scanning the file. Fixed kinds return a constant per
 * position type. Sum-value and span kinds instead run the matching builder, keep the count it
 * produces and discard the generated text.
 */
using System;
using RENBEDOR.Core.Entity;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.Logic
{
    public class BuildElseLogicService
    {
        /// <summary>
        /// Created lazily on the first GetInstance call and reused on every call after that.
        /// </summary>
        private static BuildElseLogicService instance;

        public static BuildElseLogicService GetInstance()
        {
            if (instance == null)
                instance = new BuildElseLogicService();

            return instance;
        }

        /// <summary>
        /// buyDetails is read only for SumValue and SpanData; every other kind ignores it. Any kind
        /// not matched below yields "0".
        /// </summary>
        public string GetNumberCount(BuyKind buyKind, PositionType type, string buyDetails = null)
        {
            int count = 0;
            if (buyKind == BuyKind.SameData)
            {
                if (type == PositionType._2)
                    return "10";
                if (type == PositionType._3)
                    return "280";
                if (type == PositionType._4)
                    return "4960";
                if (type == PositionType._5)
                    return "68400";
                // Any other position type under SameData, including _1, falls through to 720.
                return "720";
            }
            // Counts of numbers containing one given digit: for two places, 100 minus the 81
            // numbers without it is 19; likewise 1000 − 729 = 271.
            if (buyKind == BuyKind.SingleData)
            {
                if (type == PositionType._2)
                    return "19";
                if (type == PositionType._3)
                    return "271";
                if (type == PositionType._4)
                    return "3439";
                if (type == PositionType._5)
                    return "40951";

                return "0";
            }
            // For any choice of the other digits exactly one last digit gives the wanted sum
            // ending, so the count is 10 to the power of (places − 1).
            if (buyKind == BuyKind.SumValueLast)
            {
                if (type == PositionType._2)
                    return "10";
                if (type == PositionType._3)
                    return "100";
                if (type == PositionType._4)
                    return "1000";
                if (type == PositionType._5)
                    return "10000";

                return "0";
            }
            if (buyKind == BuyKind.SumValue)
            {
                // Elements 0 and 1 of the range are the minimum and maximum that BuildSumValue
                // tests inclusively; only the count it reports is kept.
                int[] sumValueRange = ContainSumValue.GetInstance().GetSumValueRange(buyDetails);
                BuildSumValue.GetInstance().BuildNumber(type, sumValueRange[0], sumValueRange[1], out count);
                return count.ToString();
            }
            if (buyKind == BuyKind.SpanData)
            {
                // BuildSpanData parses the text as one integer or a semicolon list and reports the
                // count; an empty buyDetails leaves count at 0.
                BuildSpanData.GetInstance().BuildNumber(buyDetails,out count);
                return count.ToString();
            }
            return "0";
        }
    }
}
