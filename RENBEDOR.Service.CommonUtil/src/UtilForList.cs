/*
 * Extension and static helpers over lists and strings: null and empty tests, case-insensitive
 * lookup, splitting strings into typed lists, joining lists into text or SQL in-list literals,
 * de-duplication and sorting. Typed conversion works one element at a time through UtilForParse,
 * which turns each value into trimmed text or a parsed number. Elements that fail to parse are
 * dropped. By default repeated values are dropped too, keeping the first occurrence and the
 * original order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// List 工具类
    /// </summary>
    public static class UtilForList
    {
        /// <summary>
        /// 是否为空
        /// </summary>
        public static bool IsNull(this List<string> list)
        {
            // Only null counts here; an empty list gives false.
            return list == null;
        }

        /// <summary>
        /// 是否为空
        /// </summary>
        public static bool IsEmpty(this List<string> list)
        {
            // Delegates to IsNullOrEmpty, so a null list also counts as empty.
            return list.IsNullOrEmpty();
        }

        #region 是否为空

        /// <summary>
        /// 是否为空
        /// </summary>
        public static bool IsNullOrEmpty(this List<string> list)
        {
            if (list == null || list.Count == 0) return true;
            return false;
        }

        /// <summary>
        /// 是否为空
        /// </summary>
        public static bool IsNull<T>(this List<T> list)
        {
            return list == null;
        }

        /// <summary>
        /// 是否为空
        /// </summary>
        public static bool IsEmpty<T>(this List<T> list)
        {
            return list.IsNullOrEmpty();
        }
        /// <summary>
        /// 是否为空
        /// </summary>
        public static bool IsNullOrEmpty<T>(this List<T> list)
        {
            if (list == null || list.Count == 0) return true;
            return false;
        }

        #endregion

        /// <summary>
        /// 字符串 是否 在列表里存在
        /// </summary>
        public static bool Exists(this List<string> list, string element, bool ignoreUpperAndLower = true)
        {
            // A null or empty list, or a null or empty search string, is never a match.
            if (list.IsNullOrEmpty()) return false;
            if (string.IsNullOrEmpty(element)) return false;

            // The case-sensitive path uses List.Contains with ordinal string equality.
            if (!ignoreUpperAndLower) return list.Contains(element);
            // The case-insensitive path upper-cases both sides and skips null or empty entries.
            // For example, searching ["Ab"] for "aB" returns true.
            var i = list.FindIndex(c => !string.IsNullOrEmpty(c) && c.ToUpper().Equals(element.ToUpper()));
            return i >= 0;
        }

        #region 把数据转换成List

        #region 把字符串转换成List
        /// <summary>
        /// 把字符串转换成List
        /// </summary>
        public static List<string> ToCharList(this string str, bool canContainRepeat = false)
        {
            if (string.IsNullOrEmpty(str)) return new List<string>();
            var list = str.ToCharArray().ToList();
            // Each char goes through ToList, which trims it, so whitespace characters become empty
            // strings. With repeats off, "a b a" gives ["a", "", "b"].
            return ToList(list, canContainRepeat);
        }

        /// <summary>
        /// 把字符串转换成List
        /// </summary>
        public static List<T> ToCharList<T>(this string str, bool canContainRepeat = false)
        {
            if (string.IsNullOrEmpty(str)) return new List<T>();

            var list = str.ToCharArray().ToList();
            // Each char is parsed into T by UtilForParse.TryParse, and chars that fail are
            // dropped. For example, "1x2" as int gives [1, 2].
            return ToList<char, T>(list, canContainRepeat);
        }

        /// <summary>
        /// 把字符串转换成string类型的List
        /// </summary>
        public static List<string> ToList(this string str, string splitStr)
        {
            if (string.IsNullOrEmpty(str)) return new List<string>();
            //查找子类
            var arrays = str.Split(new string[] {splitStr}, StringSplitOptions.RemoveEmptyEntries);
            // RemoveEmptyEntries drops empty pieces, but pieces are not trimmed and duplicates
            // stay. Splitting "a,,b, a" by "," gives ["a", "b", " a"].
            return arrays.ToList();
        }
        /// <summary>
        /// 把字符串转换成某个类型的List
        /// </summary>
        public static List<T> ToList<T>(this string str, string splitStr, bool canContainRepeat = false)
        {
            if (string.IsNullOrEmpty(str)) return new List<T>();

            //查找子类
            var arrays = str.Split(new string[] { splitStr }, StringSplitOptions.RemoveEmptyEntries);
            var list1 = arrays.ToList();

            // Pieces that fail to parse are dropped. With repeats off, "1,x,2,1" as int gives [1,
            // 2].
            return ToList<string, T>(list1, canContainRepeat);
        }
        #endregion

        #region 把数组转换成List

        /// <summary>
        /// 把数组转换成 类型为 string 的List
        /// </summary>
        public static List<string> ToList<TSource>(this List<TSource> list, bool canContainRepeat = false)
        {
            if (list == null || list.Count == 0) return new List<string>();
            var strTemp = string.Empty;
            var listReturn = new List<string>();
            for (int i = 0; i < list.Count; i++)
            {
                // Values are trimmed, and null becomes an empty string, before the duplicate
                // check, so " a" and "a" count as the same entry.
                strTemp = UtilForParse.ToStringTrim(list[i]);
                if (canContainRepeat) listReturn.Add(strTemp);
                else
                {
                    // The first occurrence keeps its place. Each Contains scans the result, so
                    // cost grows with the square of the count.
                    if (!listReturn.Contains(strTemp)) listReturn.Add(strTemp);
                }
            }
            return listReturn;
        }

        /// <summary>
        /// 把数组转换成 类型为 TReturn 的List
        /// </summary>
        public static List<TReturn> ToList<TSource, TReturn>(this List<TSource> list, bool canContainRepeat = false)
        {
            if (list == null || list.Count == 0) return new List<TReturn>();
            // The type code of TReturn picks the parser in UtilForParse.TryParse. A type code it
            // does not handle makes every element fail, which gives an empty list.
            var typeReturn = UtilForType.GetTypeCode(typeof(TReturn));

            var obj = default(TReturn);
            object objOut = null;
            bool isSuccess = false;

            var listReturn = new List<TReturn>();
            for (int i = 0; i < list.Count; i++)
            {
                // Failed elements are skipped, not replaced by a default value.
                isSuccess = UtilForParse.TryParse(typeReturn, list[i], out objOut);
                if (isSuccess)
                {
                    // For Char the parse succeeds with a null objOut, so this unboxing cast throws
                    // for a char result.
                    obj = (TReturn)objOut;
                    if (canContainRepeat) listReturn.Add(obj);
                    else
                    {
                        // Duplicates are compared after conversion using the default equality of
                        // TReturn. For example, "1" and " 01" both become int 1, so only one is
                        // kept.
                        if (!listReturn.Contains(obj)) listReturn.Add(obj);
                    }
                }
            }
            return listReturn;
        }
        #endregion

        #region 把List转换成字符串
        /// <summary>
        /// 把List转换成字符串（string 类型）
        /// </summary>
        public static string ToString(this List<string> list, string splitStr)
        {
            if (list == null || list.Count == 0) return string.Empty;
            // Null entries join as empty text, so ["a", null, "b"] with "," gives "a,,b".
            return string.Join(splitStr, list);
        }

        /// <summary>
        /// 把List转换成字符串（string 类型）
        /// </summary>
        public static string ToString<T>(this List<T> list, string splitStr)
        {
            if (list == null || list.Count == 0) return string.Empty;
            // Each element is turned into text by its own ToString.
            return string.Join(splitStr, list);
        }
        #endregion

        #region 转成Where条件
        /// <summary>
        /// 多个字符串 转换成 SQL条件中 "in" 的字符串格式
        /// </summary>
        public static string ToWhereStr(List<string> list)
        {
            if (list == null || list.Count == 0) return string.Empty;
            // Quotes inside values are doubled, so each value stays one literal. An
            // empty list gives "", which leaves "in ()" empty.
            var str = string.Join("','", list.Select(c => c == null ? c : c.Replace("'", "''")));
            // Example: ["a", "b'c"] gives 'a','b''c'.
            return "'" + str + "'";
        }

        /// <summary>
        /// List 转换成 SQL条件中 "in" 的字符串格式
        /// </summary>
        public static string ToWhereStr<T>(List<T> list)
        {
            if (list == null || list.Count == 0) return string.Empty;
            // Null elements become '' and others use ToString, so [1, 2] gives '1','2'.
            var str = string.Join("','", list.Select(c => c == null ? string.Empty : c.ToString().Replace("'", "''")));
            return "'" + str + "'";
        }
        #endregion
        #endregion

        #region 把List数据继续处理

        /// <summary>
        /// 获取去重后的列表
        /// </summary>
        public static List<string> GetDistinctData(List<string> list)
        {
            if (list == null || list.Count == 0) return new List<string>();
            // An element is kept only when the first index of an equal value is its own index,
            // which drops later repeats and keeps order. For example, ["b", "a", "b"] gives ["b",
            // "a"]. Every element searches the whole list, so cost grows with the square of the
            // count.
            return list.Where((x, i) => list.FindIndex(z => z == x) == i).ToList();
        }
        /// <summary>
        /// 获取去重后的列表
        /// </summary>
        public static List<T> GetDistinctData<T>(List<T> list)
        {
            if (list == null || list.Count == 0) return new List<T>();
            // Equality here is by ToString text, so distinct objects with matching text, such as
            // instances of a class without a ToString override, collapse to the first one.
            return list.Where((x, i) => list.FindIndex(z => z.ToString() == x.ToString()) == i).ToList();
        }

        #region 排序

        /// <summary>
        /// 排序 - 适合 简单 类型
        /// </summary>
        public static List<T> SortBy<T>(this List<T> list, SortType sortType = SortType.Asc)
        {
            // Sorting is by value, so 9 sorts before 10. The caller's list is left unchanged and a
            // new one is returned.
            if (sortType == SortType.Asc) list = list.OrderBy(c => c).ToList();
            else list = list.OrderByDescending(c => c).ToList();
            // OrderBy and OrderByDescending are stable, so equal values keep their relative order.
            return list;
        }
        #endregion

        #region 其他转换类型
        /// <summary>
        /// 把 T 类型的List  => int 类型的集合
        /// </summary>
        private static List<int> ToIntList<T>(List<T> list, bool canContainRepeat = false)
        {
            // Each element is parsed from its trimmed text with int.TryParse, and unparseable
            // elements are dropped. With repeats off, [" 3", "x", "3"] gives [3].
            if (list == null || list.Count == 0) return new List<int>();
            int num = 0;
            string strTemp = string.Empty;
            var listReturn = new List<int>();
            for (int i = 0; i < list.Count; i++)
            {
                strTemp = UtilForParse.ToStringTrim(list[i]);
                if (!int.TryParse(strTemp, out num)) continue;
                if (canContainRepeat) listReturn.Add(num);
                else
                {
                    if (!listReturn.Contains(num)) listReturn.Add(num);
                }
            }
            return listReturn;
        }

        /// <summary>
        /// 把 T 类型的List  => Decimal 类型的集合
        /// </summary>
        private static List<decimal> ToDecimalList<T>(List<T> list, bool canContainRepeat = false)
        {
            // Same scheme as ToIntList, using decimal.TryParse. De-duplication uses decimal value
            // equality, so differently written equal numbers keep only the first.
            if (list == null || list.Count == 0) return new List<decimal>();
            decimal num = 0;
            string strTemp = string.Empty;
            var listReturn = new List<decimal>();
            for (int i = 0; i < list.Count; i++)
            {
                strTemp = UtilForParse.ToStringTrim(list[i]);
                if (!decimal.TryParse(strTemp, out num)) continue;
                if (canContainRepeat) listReturn.Add(num);
                else
                {
                    if (!listReturn.Contains(num)) listReturn.Add(num);
                }
            }
            return listReturn;
        }

        /// <summary>
        /// 把 T 类型的List  => double 类型的集合
        /// </summary>
        private static List<double> ToDoubleList<T>(List<T> list, bool canContainRepeat = false)
        {
            // Same scheme as ToIntList, using double.TryParse. Duplicates are detected by exact
            // double equality.
            if (list == null || list.Count == 0) return new List<double>();
            double num = 0;
            string strTemp = string.Empty;
            var listReturn = new List<double>();
            for (int i = 0; i < list.Count; i++)
            {
                strTemp = UtilForParse.ToStringTrim(list[i]);
                if (!double.TryParse(strTemp, out num)) continue;
                if (canContainRepeat) listReturn.Add(num);
                else
                {
                    if (!listReturn.Contains(num)) listReturn.Add(num);
                }
            }
            return listReturn;
        }
        #endregion

        #region 测试
        private static void BindGridView(List<string> list)
        {
        }
        #endregion
        #endregion
    }
}
