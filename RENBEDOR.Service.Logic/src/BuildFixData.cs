/*
 * Produces fixed-digit sets in three ways: combinations of a chosen size from given strings, two-
 * or three-place number strings built from digit characters, and preset lists read from a text
 * file. GetFixListBy relies on the recursive GetCombination, which picks m items in input order by
 * either taking the head or skipping it. The GetFixNumberBy overloads return space-separated
 * numbers with duplicates removed and report how many there are through an out parameter.
 */
using RENBEDOR.Core.Common;
using System.Collections.Generic;
using RENBEDOR.Core.Entity;
using System.Text;
using System;

namespace RENBEDOR.Service.Logic
{
    public class BuildFixData
    {
        private static BuildFixData instance;

        public static BuildFixData GetInstance()
        {
            if (instance == null)
                instance = new BuildFixData();

            return instance;
        }

        /// <summary>
        /// Returns every fixCount-item combination of fixArrays joined into one string, in input
        /// order; with containRepeat each element doubled (e.g. "3" becomes "33") is appended after
        /// them. Example: {"1","2","3"} with fixCount 2 gives 12, 13, 23.
        /// </summary>
        public List<string> GetFixListBy(string[] fixArrays, int fixCount, bool containRepeat = false)
        {
            List<string> list = new List<string>();
            // Copied into a new list because GetCombination removes items from the list it
            // receives, which keeps fixArrays untouched.
            list.AddRange(fixArrays);
            List<string> result = GetCombination(list, fixCount);

            if (containRepeat)
            {
                for (int i = 0; i < fixArrays.Length; i++)
                {
                    result.Add(fixArrays[i] + fixArrays[i]);
                }
            }

            return result;
        }

        /// <summary>
        /// Recursive choose: first the combinations that start with the head, then the combinations
        /// of the tail alone. For m == 1 the list passed in is returned as is, so the caller gets
        /// that same list object.
        /// </summary>
        private List<string> GetCombination(List<string> SampleList, int m)
        {
            if (m == 1)
            {
                return SampleList;
            }

            List<string> list = new List<string>();
            // Exactly m items left means the only combination is all of them concatenated.
            if (SampleList.Count == m)
            {
                StringBuilder builder = new StringBuilder();
                foreach (string item in SampleList)
                {
                    builder.Append(item);
                }
                list.Add(builder.ToString());
                Console.WriteLine(builder.ToString());
                return list;
            }

            // Fewer items than m means no combination, so this branch ends with an empty list.
            if (SampleList.Count < m)
            {
                return list;
            }

            string firstSample = SampleList[0];
            // Removing the head changes SampleList, so each recursive branch gets its own copy and
            // the two branches do not disturb each other.
            SampleList.RemoveAt(0);

            List<string> PinkList1 = new List<string>();
            PinkList1.AddRange(SampleList);
            List<string> list1 = GetCombination(PinkList1, m - 1);
            foreach (string item in list1)
            {
                list.Add(firstSample + item);
                Console.WriteLine(firstSample + item);
            }

            List<string> PinkList2 = new List<string>();
            PinkList2.AddRange(SampleList);
            List<string> list2 = GetCombination(PinkList2, m);
            list.AddRange(list2);

            return list;
        }

        /// <summary>
        /// For _2 each character of numberOne (first place) is paired with each of numberTwo
        /// (second place). For _3 only numberOne is used, for all three places. Any other type
        /// returns an empty string with count 0. Example: _2 with "12" and "3" gives "13 23 " and
        /// count 2.
        /// </summary>
        public string GetFixNumberBy(PositionType positionType, string numberOne, string numberTwo, out int numberCount)
        {
            char[] numberOneArray = numberOne.ToCharArray();
            char[] numberTwoArray = numberTwo.ToCharArray();

            numberCount = 0;
            List<string> containList = new List<string>();
            string tempStr = string.Empty;
            StringBuilder builder = new StringBuilder();
            if (positionType == PositionType._2)
            {
                for (int i = 0; i < numberOneArray.Length; i++)
                {
                    for (int j = 0; j < numberTwoArray.Length; j++)
                    {
                        tempStr = numberOneArray[i].ToString() + numberTwoArray[j].ToString() + " ";
                        // Repeated characters in the inputs would build the same string twice; the
                        // list check keeps each number once, so numberCount matches the text.
                        if (!containList.Contains(tempStr))
                        {
                            containList.Add(tempStr);
                            builder.Append(tempStr);
                            numberCount++;
                        }
                    }
                }
            }
            else if (positionType == PositionType._3)
            {
                for (int i = 0; i < numberOneArray.Length; i++)
                {
                    for (int j = 0; j < numberOneArray.Length; j++)
                    {
                        for (int k = 0; k < numberOneArray.Length; k++)
                        {
                            tempStr = numberOneArray[i].ToString() + numberOneArray[j].ToString() + numberOneArray[k].ToString() + " ";
                            if (!containList.Contains(tempStr))
                            {
                                containList.Add(tempStr);
                                builder.Append(tempStr);
                                numberCount++;
                            }
                        }
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Both places draw from the same characters, e.g. "12" under _2 gives 11 12 21 22.
        /// </summary>
        public string GetFixNumberBy(PositionType positionType, string number, out int numberCount)
        {
            return GetFixNumberBy(positionType, number, number, out numberCount);
        }

        /// <summary>
        /// Loads a prepared list from the _2 FixData file selected by the id TransferService
        /// derives from numberCountType, then splits the text on spaces; File.ReadAllText throws if
        /// that file does not exist.
        /// </summary>
        public List<string> GetFixNumberBy(NumberCountType numberCountType)
        {
            string targetStr = string.Empty;
            int posId = TransferService.GetInstance().GetIntForFix(numberCountType);
            string filePath = PathBaseService.GetFilePath(CommonStatic.exeDirPath, BuyKind.FixData, PositionType._2, posId.ToString());
            targetStr = System.IO.File.ReadAllText(filePath);
            return UtilToBaseService.GetInstance().ToStrList(targetStr, " ");
        }
    }
}
