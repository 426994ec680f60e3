/*
 * Builds SQL WHERE fragments as text. Most builders start from GetWhereStrBase, either " 1=1" or "
 * and 1=1" when returnStrStartWithAnd is set, and append " and ..." conditions. A fragment can
 * therefore follow "where" or be chained onto another condition whether or not anything came
 * before. Quoted values go through EscapeLiteral, while column names, raw clause lists and
 * In/NotIn values are inserted as given. GetWhereStrBy produces a single comparison without the
 * base, which AppendWhereStr and the SearchInfo overload wrap in parentheses. GetSqlCompareType
 * maps operator text to the SqlCompareType that GetWhereStrBy switches on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// Where String  条件的工具类
    /// </summary>
    public static class UtilForWhereStr
    {


        /// <summary>
        /// 获取 where 条件字符串 （注意，这个很有用，是很通用的方法）
        /// </summary>
        /// <param name="whereStr">whereStr 指定的where条件</param>
        /// <param name="returnStrStartWithAnd">返回的where字符串是否以and开始</param>
        /// <returns></returns>
        public static string GetWhereStr(string whereStr, bool returnStrStartWithAnd = false)
        {
            if (!string.IsNullOrEmpty(whereStr))
            {
                // Text already starting with "1=1", optionally after one space, is returned
                // unchanged when no leading "and" is wanted, so the base is not doubled. When an
                // "and" prefix is requested, such text is wrapped like any other.
                if (whereStr.StartsWith("1=1") || whereStr.StartsWith(" 1=1"))
                {
                    if (!returnStrStartWithAnd)
                    {
                        return whereStr;
                    }
                }
            }

            string whereStrBase = GetWhereStrBase(returnStrStartWithAnd);

            if (string.IsNullOrEmpty(whereStr))
            { return whereStrBase; }

            // The base already begins with a space, so "Name='Jack'" becomes "  1=1 and
            // (Name='Jack')", or "  and 1=1 and (Name='Jack')" with the and-prefix. The
            // parentheses keep an OR inside the caller's text bound to this condition.
            return string.Format(" {0} and ({1})", whereStrBase, whereStr);
        }

        public static string GetWhereStrByKey(string keyColumnName, string keyColumnVal, bool returnStrStartWithAnd = false)
        {
            string whereStrBase = GetWhereStrBase(returnStrStartWithAnd);
            if (string.IsNullOrEmpty(keyColumnName))
            {
                return whereStrBase;
            }
            else
            {
                // ("Id", "O'K") gives " 1=1 and Id = 'O''K'"; a null value is written as ''.
                whereStrBase += string.Format(" and {0} = '{1}'", keyColumnName, EscapeLiteral(keyColumnVal));
                return whereStrBase;
            }
        }

        public static string GetWhereStrByList(List<string> list, bool returnStrStartWithAnd = false)
        {
            string whereStrBase = GetWhereStrBase(returnStrStartWithAnd);
            if (list == null || list.Count == 0)
            { return whereStrBase; }

            for (int i = 0; i < list.Count; i++)
            {
                // Each element is a whole condition, inserted without escaping and wrapped in
                // parentheses: ["a=1", "b=2 or c=3"] gives " 1=1 and (a=1) and (b=2 or c=3)".
                whereStrBase += string.Format(" and ({0})", list[i]);
            }
            return whereStrBase;
        }

        public static string GetWhereStrByList(List<SearchInfo> list, bool returnStrStartWithAnd = false)
        {
            string whereStrBase = GetWhereStrBase(returnStrStartWithAnd);
            if (list == null || list.Count == 0)
            { return whereStrBase; }

            for (int i = 0; i < list.Count; i++)
            {
                // Entries without a key add nothing.
                if (string.IsNullOrEmpty(list[i].WhereKey))
                { continue; }

                if (string.IsNullOrEmpty(list[i].WhereValue))
                {
                    // value 为null
                    whereStrBase += string.Format(" and ( {0} is null or {0} = '' )", list[i].WhereKey);
                    continue;
                }

                // The comparison from GetWhereStrBy is wrapped in parentheses so each entry stays
                // a single unit between the ands.
                whereStrBase += string.Format(" and ( {0} )", GetWhereStrBy(list[i].WhereKey, list[i].WhereValue, list[i].WhereType));
            }
            return whereStrBase;
        }

        public static string GetWhereStrByDic(Dictionary<string, string> dic, bool returnStrStartWithAnd = false)
        {
            string whereStrBase = GetWhereStrBase(returnStrStartWithAnd);
            if (dic == null || dic.Count == 0)
            { return whereStrBase; }

            foreach (KeyValuePair<string, string> item in dic)
            {
                if (string.IsNullOrEmpty(item.Key))
                { continue; }
                // Every entry with a key becomes an equality test, joined with and; a null value
                // is written as = ''.
                whereStrBase += string.Format(" and ( {0} = '{1}' )", item.Key, EscapeLiteral(item.Value));
            }
            return whereStrBase;
        }


        /// <summary>
        /// 可以拼接 sql where 中 in 的条件字符串，每一项都加上 单引号，这里通过返回的字符串最前，最后需要添加相应的 "(" ")" 进行补全
        /// 比如返回的字符串为 '0001','0002','0003'
        /// </summary>
        /// <param name="keyColumnValList"></param>
        /// <returns></returns>
        public static string GetWhereStrJoin(List<string> keyColumnValList)
        {
            if (keyColumnValList == null || keyColumnValList.Count == 0)
            { return ""; }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < keyColumnValList.Count; i++)
            {
                // Each value is quoted and escaped, with commas only between items: ["0001",
                // "O'K"] gives "'0001','O''K'". A null item is written as ''.
                sb.AppendFormat("'{0}'", EscapeLiteral(keyColumnValList[i]));
                if (i != keyColumnValList.Count - 1)
                    sb.Append(",");
            }
            return sb.ToString();
        }

        public static string GetWhereStrJoin<T>(List<T> keyColumnValList)
        {
            if (keyColumnValList == null || keyColumnValList.Count == 0)
            { return ""; }
            // Elements are first converted to strings by UtilForList.ToList, then quoted by the
            // string overload.
            List<string> list = UtilForList.ToList<T>(keyColumnValList, true);
            return GetWhereStrJoin(list);
        }

        /// <summary>
        /// 获取 where IN 的字符
        /// </summary>
        /// <param name="keyColumnName">例如：ID</param>
        /// <param name="keyColumnValList">例如：["001","002"]</param>
        /// <param name="returnStrStartWithAnd"></param>
        /// <returns></returns>
        public static string GetWhereStrIn(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd = false)
        {
            string whereBase = GetWhereStrBase(returnStrStartWithAnd);
            // If either input is missing, only the base is returned, so the caller gets a neutral
            // 1=1 instead of an empty IN list, which SQL does not accept.
            if (string.IsNullOrEmpty(keyColumnName) || keyColumnValList == null || keyColumnValList.Count == 0)
            { return whereBase; }

            string strForIn = GetWhereStrJoin(keyColumnValList);
            if (string.IsNullOrEmpty(strForIn)) return whereBase;

            StringBuilder resultSB = new StringBuilder();
            resultSB.Append(whereBase);

            // ("ID", ["001", "002"]) gives " 1=1 and ID in ('001','002')".
            resultSB.AppendFormat(" and {0} in ({1})", keyColumnName, strForIn);

            return resultSB.ToString();
        }

        /// <summary>
        /// 获取 where NOT IN 的字符
        /// </summary>
        /// <param name="keyColumnName">例如：ID</param>
        /// <param name="keyColumnValList">例如：["001","002"]</param>
        /// <param name="returnStrStartWithAnd"></param>
        /// <returns></returns>
        public static string GetWhereStrNotIn(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd = false)
        {
            string whereBase = GetWhereStrBase(returnStrStartWithAnd);
            if (string.IsNullOrEmpty(keyColumnName) || keyColumnValList == null || keyColumnValList.Count == 0)
            { return whereBase; }

            string strForIn = GetWhereStrJoin(keyColumnValList);
            if (string.IsNullOrEmpty(strForIn)) return whereBase;

            StringBuilder resultSB = new StringBuilder();
            resultSB.Append(whereBase);

            // Same layout as GetWhereStrIn, using not in.
            resultSB.AppendFormat(" and {0} not in ({1})", keyColumnName, strForIn);

            return resultSB.ToString();
        }

        /// <summary>
        /// 获取 where Like SQL 
        /// 例如 where 条件： ( Code like '%0001%' or Code like '%0002%')
        /// </summary>
        /// <param name="keyColumnName"></param>
        /// <param name="keyColumnValList"></param>
        /// <param name="returnStrStartWithAnd"></param>
        /// <returns></returns>
        public static string GetWhereStrLike(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd = false)
        {
            string whereBase = GetWhereStrBase(returnStrStartWithAnd);
            if (string.IsNullOrEmpty(keyColumnName) || keyColumnValList == null || keyColumnValList.Count == 0)
            { return whereBase; }

            StringBuilder resultSB = new StringBuilder();
            resultSB.Append(whereBase);

            resultSB.Append(" and (");
            // hasItem tracks whether a separator is needed and whether any term was written. Blank
            // values are skipped. If every value is blank, the partly built " and (" is discarded
            // and only the base is returned, so no empty group appears.
            bool hasItem = false;
            for (int i = 0; i < keyColumnValList.Count; i++)
            {
                if (string.IsNullOrEmpty(keyColumnValList[i]))
                { continue; }

                if (hasItem)
                    resultSB.Append(" or");

                // ("Code", ["0001", "", "0002"]) gives " 1=1 and ( Code like '%0001%' or Code like
                // '%0002%' )"; each value matches anywhere in the column.
                resultSB.AppendFormat(" {0} like '%{1}%'", keyColumnName, EscapeLiteral(keyColumnValList[i]));
                hasItem = true;
            }
            if (!hasItem)
            { return whereBase; }
            resultSB.Append(" )");
            
            return resultSB.ToString();
        }

        /// <summary>
        /// 获取 where Not Like SQL 
        /// 例如 where 条件： ( Code not like '%0001%' and Code not like '%0002%')
        /// </summary>
        /// <param name="keyColumnName"></param>
        /// <param name="keyColumnValList"></param>
        /// <param name="returnStrStartWithAnd"></param>
        /// <returns></returns>
        public static string GetWhereStrNotLike(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd = false)
        {
            string whereBase = GetWhereStrBase(returnStrStartWithAnd);
            if (string.IsNullOrEmpty(keyColumnName) || keyColumnValList == null || keyColumnValList.Count == 0)
            { return whereBase; }

            StringBuilder resultSB = new StringBuilder();
            resultSB.Append(whereBase);

            resultSB.Append(" and (");
            bool hasItem = false;
            for (int i = 0; i < keyColumnValList.Count; i++)
            {
                if (string.IsNullOrEmpty(keyColumnValList[i]))
                { continue; }

                if (hasItem)
                    resultSB.Append(" and");

                // Not-like terms are joined with and, so a row is kept only if it contains none of
                // the values.
                resultSB.AppendFormat(" {0} not like '%{1}%'", keyColumnName, EscapeLiteral(keyColumnValList[i]));
                hasItem = true;
            }
            if (!hasItem)
            { return whereBase; }
            resultSB.Append(" )");

            return resultSB.ToString();
        }

        /// <summary>
        /// 判断where条件实质为空
        /// </summary>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        public static bool IsNullWhereStr(string whereStr)
        {
            if (string.IsNullOrEmpty(whereStr))
            { return true; }

            // Trimmed text equal to either GetWhereStrBase output, " 1=1" or " and 1=1", counts as
            // empty.
            string temp = whereStr.TrimStart().TrimEnd();
            if (temp.Equals("1=1") || temp.Equals("and 1=1"))
            { return true; }

            // Otherwise every "1=1" and every space is removed and what remains must be empty. For
            // example " 1=1 1=1" counts as empty, but " 1=1 and x=1" does not.
            temp = whereStr.Replace("1=1", "").Replace("and 1=1", "").Replace(" ", "");
            return string.IsNullOrEmpty(temp);
        }

        public static string GetWhereStrIfValIsNull(string keyColumnName, bool returnStrStartWithAnd = false)
        {
            string resultStr = GetWhereStrBase(returnStrStartWithAnd);

            if (string.IsNullOrEmpty(keyColumnName))
            { return resultStr; }

            // Both NULL and the empty string count as no value, as in the other null-or-blank
            // tests in this class.
            resultStr += string.Format(" and ( {0} is null or {0} = '' )", keyColumnName);
            return resultStr;
        }

        /// <summary>
        /// 拼接 where 字符串
        /// </summary>
        /// <param name="keyColumnName"></param>
        /// <param name="keyColumnVal"></param>
        /// <param name="compareType">compareType参数：默认是 相等</param>
        /// <returns></returns>
        public static string GetWhereStrBy(string keyColumnName, string keyColumnVal, SqlCompareType compareType = SqlCompareType.Equal)
        {
            // Unlike the other builders, the result has no 1=1 base and begins with one space;
            // callers add the and and any parentheses.
            string whereStr = string.Empty;
            string literalVal = EscapeLiteral(keyColumnVal);
         
            switch (compareType)
            {
                case SqlCompareType.Equal: // 相等
                    // Equal with an empty value gives " Col is null or Col = ''", whose or is not
                    // parenthesised. That is why callers wrap this result in parentheses.
                    if (string.IsNullOrEmpty(keyColumnVal))
                        whereStr += string.Format(" {0} is null or {0} = '{1}'", keyColumnName, literalVal);
                    else
                        whereStr += string.Format(" {0} = '{1}'", keyColumnName, literalVal);
                    break;
                case SqlCompareType.NotEqual:
                    // NotEqual with an empty value requires the column to be both non-null and
                    // non-blank: " Col is not null and Col <> ''".
                    if (string.IsNullOrEmpty(keyColumnVal))
                        whereStr += string.Format(" {0} is not null and {0} <> '{1}'", keyColumnName, literalVal);
                    else
                        whereStr += string.Format(" {0} <> '{1}'", keyColumnName, literalVal);
                    break;
                case SqlCompareType.MoreThan: // 大于
                    // Range comparisons always quote the value, so 10 is written as '10' and the
                    // database decides how to compare it with the column.
                    whereStr += string.Format(" {0} > '{1}'", keyColumnName, literalVal);
                    break;
                case SqlCompareType.MoreThanOrEqual: // 大于等于
                    whereStr += string.Format(" {0} >= '{1}'", keyColumnName, literalVal);
                    break;
                case SqlCompareType.LessThan: // 小于
                    whereStr += string.Format(" {0} < '{1}'", keyColumnName, literalVal);
                    break;
                case SqlCompareType.LessThanOrEqual: // 小于等于
                    whereStr += string.Format(" {0} <= '{1}'", keyColumnName, literalVal);
                    break;
                case SqlCompareType.Like: // like
                    whereStr += string.Format(" {0} like '%{1}%'", keyColumnName, literalVal);
                    break;
                case SqlCompareType.NotLike: // not like
                    whereStr += string.Format(" {0} not like '%{1}%'", keyColumnName, literalVal);
                    break;
                case SqlCompareType.LikeStart: // like 开始
                    whereStr += string.Format(" {0} like '{1}%'", keyColumnName, literalVal);
                    break;
                case SqlCompareType.LikeEnd: // like 结束
                    whereStr += string.Format(" {0} like '%{1}'", keyColumnName, literalVal);
                    break;
                // In and NotIn do not use literalVal. keyColumnVal goes through
                // UtilForString.ToWhereStr, and that result is placed inside the parentheses
                // exactly as returned.
                case SqlCompareType.In:
                    // 处理 in 的值
                    keyColumnVal = UtilForString.ToWhereStr(keyColumnVal);
                    whereStr += string.Format(" {0} in ({1})", keyColumnName, keyColumnVal);
                    break;
                case SqlCompareType.NotIn:
                    // 处理 in 的值
                    keyColumnVal = UtilForString.ToWhereStr(keyColumnVal);
                    whereStr += string.Format(" {0} not in ({1})", keyColumnName, keyColumnVal);
                    break;
                // Any other SqlCompareType value falls back to an equality test.
                default:
                    whereStr += string.Format(" {0} = '{1}'", keyColumnName, literalVal);
                    break;
            }
            return whereStr;
        }

        public static string AppendWhereStr(this string whereStr, string keyColumnName, string keyColumnVal, SqlCompareType compareType = SqlCompareType.Equal)
        {
            string tempStr = "1=1";
            // A null or empty starting string becomes "1=1", so the appended and has something to
            // join.
            if (string.IsNullOrEmpty(whereStr))
                whereStr = tempStr;

            // For "".AppendWhereStr("Code", "01"), this returns " Code = '01'", and the method
            // then returns "1=1 and (  Code = '01' )". Calls can be chained to keep adding
            // conditions.
            string tempAppendWhereStr = UtilForWhereStr.GetWhereStrBy(keyColumnName, keyColumnVal, compareType);
            if (!string.IsNullOrEmpty(tempAppendWhereStr))
                whereStr += string.Format(" and ( {0} )", tempAppendWhereStr);

            return whereStr;
        }

        /// <summary>
        /// 根据传入的字符串，获取比较条件 SqlCompareType
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static SqlCompareType GetSqlCompareType(string str)
        {
            if (string.IsNullOrEmpty(str))
                return SqlCompareType.Equal;

            string str2 = str.ToUpper();
            // ToUpper does not change the symbol forms, so testing them on str or str2 gives the
            // same answer. The word forms are compared upper-cased, so "like", "Not Like" and
            // "notin" are all recognised.
            if (str.Equals("="))
            {
                return SqlCompareType.Equal;
            }
            else if (str2.Equals("!=") || str.Equals("<>"))
            {
                return SqlCompareType.NotEqual;
            }
            else if (str2.Equals(">="))
            {
                return SqlCompareType.MoreThanOrEqual;
            }
            else if (str2.Equals(">"))
            {
                return SqlCompareType.MoreThan;
            }
            else if (str2.Equals("<="))
            {
                return SqlCompareType.LessThanOrEqual;
            }
            else if (str2.Equals("<"))
            {
                return SqlCompareType.LessThan;
            }
            else if (str2.Equals("LIKE"))
            {
                return SqlCompareType.Like;
            }
            else if (str2.Equals("NOT LIKE") || str2.Equals("NOTLIKE"))
            {
                return SqlCompareType.NotLike;
            }
            else if (str2.Equals("IN"))
            {
                return SqlCompareType.In;
            }
            else if (str2.Equals("NOT IN") || str2.Equals("NOTIN"))
            {
                return SqlCompareType.NotIn;
            }
            else if (str2.Equals("LIKESTART"))
            {
                return SqlCompareType.LikeStart;
            }
            else if (str2.Equals("LIKEEND"))
            {
                return SqlCompareType.LikeEnd;
            }

            // Unrecognised text such as "between" maps to Equal, the same as null or empty input.
            return SqlCompareType.Equal;
        }


        /// <summary>
        /// 得到基础的 where 字符串
        /// </summary>
        /// <param name="returnStrStartWithAnd"></param>
        /// <returns></returns>
        private static string GetWhereStrBase(bool returnStrStartWithAnd = false)
        {
            // The leading space lets the fragment follow "where" or another condition directly:
            // false gives " 1=1" and true gives " and 1=1".
            string whereStrBase = "1=1";
            if (returnStrStartWithAnd)
                return string.Format(" and {0}", whereStrBase);
            else
                return string.Format(" {0}", whereStrBase);
        }

        /// <summary>
        /// 单引号字符串中的值：将单引号转义为两个单引号
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private static string EscapeLiteral(string val)
        {
            // Single quotes are doubled, so O'K is written inside one literal as 'O''K'. Null is
            // returned as null and then formats as empty text.
            return val == null ? val : val.Replace("'", "''");
        }
    }

    /// <summary>
    /// Holds one search condition for GetWhereStrByList: a column name, a value and a comparison
    /// kind. An empty WhereKey is ignored, and an empty WhereValue becomes a null-or-blank test.
    /// </summary>
    public class SearchInfo
    {
        public string WhereKey { get; set; }
        public string WhereValue { get; set; }
        public SqlCompareType WhereType { get; set; }
    }
}
