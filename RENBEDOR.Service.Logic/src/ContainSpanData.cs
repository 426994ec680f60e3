/*
 * Computes the span of a draw as the absolute difference between two digits chosen from it. The
 * span is then checked against a set of accepted values, given either as a string or as a list of
 * ints.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class ContainSpanData
    {
        private static ContainSpanData instance = null;

        public static ContainSpanData GetInstance()
        {
            if (instance == null)
                instance = new ContainSpanData();

            return instance;
        }

        public int GetSpanResult(string openNumber, string positionId)
        {
            if (string.IsNullOrEmpty(openNumber) || string.IsNullOrEmpty(positionId))
                return 0;

            // Indices 1 and 2 are the first two selected digits as NumberService returns them; an
            // empty value is treated as 0.
            string number1 = NumberService.GetInstance().GetNumberForSingle(openNumber, positionId, 1);
            string number2 = NumberService.GetInstance().GetNumberForSingle(openNumber, positionId, 2);
            int num_1 = string.IsNullOrEmpty(number1) ? 0 : int.Parse(number1);
            int num_2 = string.IsNullOrEmpty(number2) ? 0 : int.Parse(number2);
            // The order of the two digits does not matter, so 7 and 2 give 5 either way, as do 2
            // and 7.
            int span = num_1 >= num_2 ? num_1 - num_2 : num_2 - num_1;
            return span;
        }

        public bool ContainData(string openNumber, string positionId, string spanDataStr)
        {
            if (string.IsNullOrEmpty(spanDataStr))
                return false;

            int result = GetSpanResult(openNumber, positionId);
            // This is a substring test, so "035" accepts spans 0, 3 and 5.
            return spanDataStr.Contains(result.ToString());
        }

        public bool ContainData(string openNumber, string positionId, List<int> spanDataList)
        {
            if (spanDataList == null || spanDataList.Count == 0)
                return false;

            int result = GetSpanResult(openNumber, positionId);
            // The list overload needs an exact value match.
            return spanDataList.Contains(result);
        }
    }
}
