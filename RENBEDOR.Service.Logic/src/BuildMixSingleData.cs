/*
 * Lists every two-, three- or four-digit number, with each place 0–9 and leading zeros kept, in
 * which at least one place holds a target digit. BuildNumber dispatches on position type to one of
 * three nested-loop generators that share one pattern. Each generator tests every place against
 * the target list, appends matches followed by a space and reports the count through the out
 * parameter.
 */
using System.Text;
using System.Collections.Generic;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class BuildMixSingleData
    {
        private static BuildMixSingleData instance;

        public static BuildMixSingleData GetInstance()
        {
            if (instance == null)
                instance = new BuildMixSingleData();

            return instance;
        }

        /// <summary>
        /// Only _2, _3 and _4 are handled; any other type returns null with count 0.
        /// </summary>
        public string BuildNumber(PositionType type, List<int> targetList, out int numberCount)
        {
            numberCount = 0;
            if (type == PositionType._2)
                return GetSingleNumberFromTwoByTarget(targetList,out numberCount);
            if (type == PositionType._3)
                return GetSingleNumberFromThreeByTarget(targetList, out numberCount);
            if (type == PositionType._4)
                return GetSingleNumberFromFourByTarget(targetList,out numberCount);

            return null ;
        }


        /// <summary>
        /// Example: target {5} gives 05, 15 … 95 and 50 … 59, which is 19 numbers (100 minus the 81
        /// without a 5).
        /// </summary>
        private string GetSingleNumberFromTwoByTarget(List<int> targetList, out int numberCount)
        {
            numberCount = 0;
            // Null or empty target means no number can qualify, and null is returned rather than
            // an empty string.
            if (targetList == null || targetList.Count == 0)
                return null;

            StringBuilder builder = new StringBuilder();
            List<string> list = new List<string>();
            string tempStr = string.Empty;
            for (int one = 0; one < 10; one++)
            {
                for (int two = 0; two < 10; two++)
                {
                    // A match in any one place is enough. Values outside 0–9 in targetList never
                    // match a digit.
                    if (targetList.Contains(one) || targetList.Contains(two))
                    {
                        tempStr = one.ToString() + two.ToString() + " ";
                        if (!list.Contains(tempStr))
                        {
                            list.Add(tempStr);
                            builder.Append(tempStr);
                        }

                    }
                }
            }

            // Taken from the list of appended strings, so the count always equals the number of
            // entries in the text.
            numberCount = list.Count;
            return builder.ToString();
        }

        /// <summary>
        /// Same rule over three places; a single target digit gives 1000 − 729 = 271 numbers.
        /// </summary>
        private string GetSingleNumberFromThreeByTarget(List<int> targetList, out int numberCount)
        {
            numberCount = 0;
            if (targetList == null || targetList.Count == 0)
                return null;

            StringBuilder builder = new StringBuilder();
            List<string> list = new List<string>();
            string tempStr = string.Empty;
            for (int one = 0; one < 10; one++)
            {
                for (int two = 0; two < 10; two++)
                {
                    for (int three = 0; three < 10; three++)
                    {
                        if (targetList.Contains(one) || targetList.Contains(two) || targetList.Contains(three))
                        {
                            tempStr = one.ToString() + two.ToString() + three.ToString() + " ";
                            if (!list.Contains(tempStr))
                            {
                                list.Add(tempStr);
                                builder.Append(tempStr);
                            }
                        }
                    }
                }
            }

            numberCount = list.Count;
            return builder.ToString();
        }

        /// <summary>
        /// Four-place version; a single target digit gives 10000 − 6561 = 3439 numbers, each four
        /// characters long including leading zeros.
        /// </summary>
        private string GetSingleNumberFromFourByTarget(List<int> targetList,out int numberCount)
        {
            numberCount = 0;
            if (targetList == null || targetList.Count == 0)
                return null;

            StringBuilder builder = new StringBuilder();
            List<string> list = new List<string>();
            string tempStr = string.Empty;
            for (int one = 0; one < 10; one++)
            {
                for (int two = 0; two < 10; two++)
                {
                    for (int three = 0; three < 10; three++)
                    {
                        for (int four = 0; four < 10; four++)
                        {
                            if (targetList.Contains(one) || targetList.Contains(two) || targetList.Contains(three)|| targetList.Contains(four))
                            {
                                tempStr = one.ToString() + two.ToString() + three.ToString() + four.ToString() + " ";
                                if (!list.Contains(tempStr))
                                {
                                    list.Add(tempStr);
                                    builder.Append(tempStr);
                                }
                            }
                        }
                    }
                }
            }

            numberCount = list.Count;
            return builder.ToString();
        }
    }
}
