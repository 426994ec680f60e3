/*
 * Enumerates every number of two to five places whose digit sum lies in an inclusive range, with
 * each place 0–9 and leading zeros kept. Matches are written in ascending order, each followed by
 * a space, and counted. Each position type has its own nested loops, which differ only in depth,
 * and only one block can run for a given type.
 */
using System.Text;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class BuildSumValue
    {
        private static BuildSumValue instance;

        public static BuildSumValue GetInstance()
        {
            if (instance == null)
                instance = new BuildSumValue();

            return instance;
        }

        /// <summary>
        /// Both bounds are inclusive. If minValue exceeds maxValue nothing matches and the result
        /// is an empty string with count 0, as it is for any type other than _2 to _5.
        /// </summary>
        public string BuildNumber(PositionType type, int minValue, int maxValue, out int numberCount)
        {
            int sum = 0;
            numberCount = 0;
            StringBuilder builder = new StringBuilder();
            // Example with range 17 to 18: the loops meet 89 and 98 (sum 17), then 99 (sum 18), so
            // the result is "89 98 99 " with count 3.
            if (type == PositionType._2)
            {
                for (int one = 0; one < 10; one++)
                {
                    for (int two = 0; two < 10; two++)
                    {
                        sum = one + two;
                        if (sum >= minValue && sum <= maxValue)
                        {
                            builder.Append(one.ToString() + two.ToString() + " ");
                            numberCount++;
                        }
                    }
                }
            }
            // Sums run from 0 to 27, so the range 0 to 27 returns all 1000 numbers.
            if (type == PositionType._3)
            {
                for (int one = 0; one < 10; one++)
                {
                    for (int two = 0; two < 10; two++)
                    {
                        for (int three = 0; three < 10; three++)
                        {
                            sum = one + two + three;
                            if (sum >= minValue && sum <= maxValue)
                            {
                                builder.Append(one.ToString() + two.ToString() + three.ToString() + " ");
                                numberCount++;
                            }
                        }
                    }
                }
            }
            // Sums run from 0 to 36 across 10000 candidates.
            if (type == PositionType._4)
            {
                for (int one = 0; one < 10; one++)
                {
                    for (int two = 0; two < 10; two++)
                    {
                        for (int three = 0; three < 10; three++)
                        {
                            for (int four = 0; four < 10; four++)
                            {
                                sum = one + two + three + four;
                                if (sum >= minValue && sum <= maxValue)
                                {
                                    builder.Append(one.ToString() + two.ToString() + three.ToString() + four.ToString() + " ");
                                    numberCount++;
                                }
                            }
                        }
                    }
                }
            }
            // 100000 candidates with sums from 0 to 45; a wide range builds a very large string.
            if (type == PositionType._5)
            {
                for (int one = 0; one < 10; one++)
                {
                    for (int two = 0; two < 10; two++)
                    {
                        for (int three = 0; three < 10; three++)
                        {
                            for (int four = 0; four < 10; four++)
                            {
                                for (int five = 0; five < 10; five++)
                                {
                                    sum = one + two + three + four + five;
                                    if (sum >= minValue && sum <= maxValue)
                                    {
                                        builder.Append(one.ToString() + two.ToString() + three.ToString() + four.ToString() + five.ToString() + " ");
                                        numberCount++;
                                    }
                                }
                            }
                        }
                    }
                }
            }


            return builder.ToString();
        }
    }
}
