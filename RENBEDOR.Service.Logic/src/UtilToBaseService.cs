/*
 * Singleton facade over UtilForList and UtilForParse for converting between string and int lists,
 * split strings and joined strings. Each method forwards to one or two of those calls.
 */
using System;
using System.Collections.Generic;

using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.Logic
{
    public class UtilToBaseService
    {
        #region 创建单例
        private static UtilToBaseService instance;

        public static UtilToBaseService GetInstance()
        {
            if (instance == null)
                instance = new UtilToBaseService();
            return instance;
        }
        #endregion



        //把字符串集合解析成int的集合
        //canContainRepeat--是否可以包含重复的对象
        public List<int> ToIntList(List<string> strList, bool canContainRepeat = false)
        {
            return UtilForList.ToList<string, int>(strList, canContainRepeat);
        }

        public List<string> ToStrList(List<int> intList, bool canContainRepeat = false)
        {
            return UtilForList.ToList<int>(intList, canContainRepeat);
        }

        public List<string> ToStrList(string str, bool canContainRepeat = false)
        {
            return UtilForList.ToCharList(str, canContainRepeat);
        }
        /// <summary>
        /// The scrapers call this with " " to split row text into tokens, which they then index by
        /// position.
        /// </summary>
        public List<string> ToStrList(string str, string splitStr, bool canContainRepeat = false)
        {
            return UtilForList.ToList(str, splitStr);
        }

        public List<int> ToIntList(string str, string splitStr, bool canContainRepeat = false)
        {
            return UtilForList.ToList<int>(str, splitStr, canContainRepeat);
        }

        public string ToString(List<string> list, string splitStr, bool canContainRepeat = false)
        {
            return UtilForList.ToString(list, splitStr);
        }

        public string ToString(List<int> list, string splitStr, bool canContainRepeat = false)
        {
            // The ints are first converted to strings with canContainRepeat passed to that
            // conversion, and only then joined with splitStr.
            List<String> strList = ToStrList(list, canContainRepeat);
            return UtilForList.ToString(strList, splitStr);
        }

        public string ToString(Object obj)
        {
            return UtilForParse.ToString(obj, "");
        }
    }
}
