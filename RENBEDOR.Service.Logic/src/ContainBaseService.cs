/*
 * Gives a lazily created shared instance whose one check tests how the characters of a short
 * string occur in a longer one. With mustContainAll every character must appear in allData;
 * without it any one is enough. Null or empty input on either side always yields false.
 */
using System;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// ContainBaseService
    /// 包含基础 服务
    /// </summary>
    public class ContainBaseService
    {
        #region 单例部分
        /// <summary>
        /// Shared instance, created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static ContainBaseService instance = null;
        /// <summary>
        /// 单例接口
        /// </summary>
        /// <returns></returns>
        public static ContainBaseService GetInstance()
        {
            if (instance == null)
            {
                instance = new ContainBaseService();
            }
            return instance;
        }
        #endregion

        #region 包含方法


        /// <summary>
        /// 判断单号码数据是否否被 完复合数据包含
        /// </summary>
        /// <param name="simpleData">单号码数据</param>
        /// <param name="allData">完复合数据</param>
        /// <param name="mustContainAll">是否必须全部包含 true：表示包含全部；false：包含部分</param>
        /// <returns></returns>
        public bool ContainData(string simpleData, string allData, bool mustContainAll)
        {
            // A null or empty string on either side counts as not contained, whatever
            // mustContainAll says.
            if (string.IsNullOrEmpty(simpleData) || string.IsNullOrEmpty(allData))
            {
                return false;
            }
            else if (simpleData.Length == 1)
            {
                // A single character gives the same answer in both modes, so the flag is not read.
                return allData.Contains(simpleData);
            }
            else
            {
                char[] charArr = simpleData.ToCharArray();
                // Each character is tested on its own, so order and repeats do not matter.
                // Example: simpleData "31" against allData "123" is true in both modes, while "39"
                // is false when all are required and true when any is enough.
                if (mustContainAll)
                {
                    for (int i = 0; i < charArr.Length; i++)
                    {
                        if (!allData.Contains(charArr[i].ToString()))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    for (int i = 0; i < charArr.Length; i++)
                    {
                        if (allData.Contains(charArr[i].ToString()))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        #endregion
    }
}
