/*
 * Checks whether the values a number has at a chosen position fall inside one or two fixed digit
 * sets, and parses and complements such sets. GetFixDataNumber splits a stored string into the two
 * sets that ContainData takes as fixData_1 and fixData_2. GetAgainstNumber returns the digits 0 to
 * 9 that a set leaves out. ContainData asks NumberService for up to four slot values of the number
 * at positionId, tests the first against fixData_1 and the rest against fixData_2. Access goes
 * through a lazily created shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// ContainFixData
    /// 被固定号码包含
    /// </summary>
    public class ContainFixData
    {
        #region 单例部分
        /// <summary>
        /// Shared instance, created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static ContainFixData instance = null;
        /// <summary>
        /// 单例接口
        /// </summary>
        /// <returns></returns>
        public static ContainFixData GetInstance()
        {
            if (instance == null)
            {
                instance = new ContainFixData();
            }
            return instance;
        }
        #endregion

        #region 被固定号码包含


        /// <summary>
        /// 被固定号码包含
        /// 判断某号码 否包含 在某个固定复式号码中
        /// </summary>
        /// <returns></returns>
        public bool ContainData(string number, string positionId, string fixData_1, string fixData_2 = null, bool isSameData = true)
        {
            // Without a number or a first set nothing can match.
            if (string.IsNullOrEmpty(number) || string.IsNullOrEmpty(fixData_1))
            {
                return false;
            }
            // A distinct non-empty second set overrides the caller's isSameData, so passing two
            // different sets always selects two-set matching.
            if (!string.IsNullOrEmpty(fixData_2) && fixData_1 != fixData_2)
            {
                isSameData = false;
            }
            // In same-data mode slots 2 to 4 are tested against fixData_1 as well.
            if (isSameData)
            {
                fixData_2 = fixData_1;
            }
            // Reached only when the caller passed isSameData false without a second set, so there
            // is nothing to test slots 2 to 4 against.
            if (!isSameData && string.IsNullOrEmpty(fixData_2))
            {
                return false;
            }

            //【num - 某号位的数据】 
            string positionId_1 = NumberService.GetInstance().GetNumberForSingle(number, positionId, 1);
            // Each later slot is tested only if every earlier one matched. Example: fixData_1
            // "123", fixData_2 "456" and slots "2", "5", "7" pass slots 1 and 2, then fail because
            // "7" is not in "456". Contains is a substring test, so an empty slot-1 value passes
            // the first check.
            string positionId_2 = NumberService.GetInstance().GetNumberForSingle(number, positionId, 2);
            string positionId_3 = NumberService.GetInstance().GetNumberForSingle(number, positionId, 3);
            string positionId_4 = NumberService.GetInstance().GetNumberForSingle(number, positionId, 4);

            //再判断 百位、十位、个位，3个位置数据 是否“被  在固定选号数据  fixData  中包含”
            //若其中有一位 不符合 ，则认为 该数据 不包含；
            //到位条件: 百位是fixData 的 子集  
            if (fixData_1.Contains(positionId_1))
            {
                //--------1、判断 第二位 是否包含.
                //当 前八后二的时候,只判断前八

                if (string.IsNullOrEmpty(positionId_2))
                {
                    // An empty slot value ends the check as a match, here and for slots 3 and 4
                    // below, so a position with fewer slots needs fewer matches.
                    return true;
                }
                else if (fixData_2.Contains(positionId_2))
                {
                    //续4中判断第三位
                    if (string.IsNullOrEmpty(positionId_3))
                    {
                        return true;
                    }
                    else if (fixData_2.Contains(positionId_3))
                    {
                        //续4中判断第四位
                        if (string.IsNullOrEmpty(positionId_4))
                        {
                            return true;
                        }
                        else if (fixData_2.Contains(positionId_4))
                        {
                            return true;
                        }
                        else
                        { return false; }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// GetFixDataNumber
        /// 获取固定数字数据
        /// </summary>
        /// <param name="fixDataStr"></param>
        /// <returns></returns>
        public string[] GetFixDataNumber(string fixDataStr)
        {
            // Null or empty input returns null rather than an array, so callers must check before
            // indexing.
            if (string.IsNullOrEmpty(fixDataStr))
            {
                return null;
            }
            string[] fixNumber = new string[2];

            // A '*' separator takes precedence; '_' is looked for only when no '*' exists, and
            // only the first occurrence splits.
            int index = fixDataStr.IndexOf("*");
            if (index < 0)
            {
                index = fixDataStr.IndexOf("_");
            }
            string fixData_1 = string.Empty;
            string fixData_2 = string.Empty;
            // Example: "123*456" gives index 3, fixData_1 "123" and fixData_2 "456". "12_" gives
            // "12" and an empty second part, which ContainData, with isSameData left true,
            // replaces by the first part.
            if (index >= 0)
            {
                fixData_1 = fixDataStr.Substring(0, index);
                fixData_2 = fixDataStr.Remove(0, index + 1);
            }
            else
            {
                // Without a separator both parts are the whole string, which is the same-data
                // case.
                fixData_1 = fixDataStr;
                fixData_2 = fixDataStr;
            }
            fixNumber[0] = fixData_1; fixNumber[1] = fixData_2;

            return fixNumber;
        }

        /// <summary>
        /// Returns the digits 0 to 9 that do not occur in fixData, in ascending order. Each
        /// character of fixData is removed from the full digit string, so repeats and non-digits
        /// have no effect. Example: "2705" gives "134689". fixData must not be null.
        /// </summary>
        public string GetAgainstNumber(string fixData)
        {
            string totalNumber = "0123456789";
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            strBuilder.Append(totalNumber);
            char[] charArr = fixData.ToCharArray();
            for (int i = 0; i < charArr.Length; i++)
            {
                strBuilder.Replace(charArr[i].ToString(), "");
            }
            return strBuilder.ToString();

        }

        #endregion

    }
}
