/*
 * Reads simple facts from raw SQL text by string search rather than by parsing. It finds the table
 * name after the first "from", a list of such names from several statements joined by a separator,
 * and the statement kind from its leading keyword. GetSqlTableNameList applies GetSqlTableName to
 * each split piece. Failures fall back to default values instead of throwing.
 */
using System;
using System.Collections.Generic;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// UtilForSQLText 的摘要说明
    /// </summary>
    public static class UtilForSQLText
    {
        /// <summary>
        /// 获取Sql 字符串中表名称(限制一般写法)
        /// </summary>
        /// <param name="str">from 后面必须添加一个空格，表名后面也必须添加空格</param>
        /// <returns></returns>
        public static string GetSqlTableName(string str, string defaultVal = "")
        {
            try
            {
                // The text is trimmed and lowercased first, so the returned table name is
                // lowercase as well.
                str = UtilForString.ToStringTrim(str, "").ToLower();
                if (!(str.Length > 0))
                { return defaultVal; }

                int indexOf = str.IndexOf("from");
                // IndexOf gives -1 when "from" is absent and 0 when the text starts with it; both
                // cases return defaultVal.
                if (!(indexOf > 0))
                { return defaultVal; }

                string result = "";
                // The search for the closing space starts one character past "from ", so at least
                // one character of the name is taken. For "select * from users where id=1", "from"
                // is at 9 and the space found is at 19, so Substring(14, 5) gives "users".
                int index4 = str.IndexOf(" ", indexOf + 6);
                if (index4 < 0)
                {
                    // When no space follows the name it runs to the end, so "select * from t"
                    // gives "t". If the text ends right after "from", the start index passes the
                    // length, IndexOf throws and the catch returns defaultVal.
                    index4 = str.Length;
                }
                result = str.Substring(indexOf + 5, index4 - indexOf - 5).Trim();

                return result;
            }
            catch (Exception)
            {
                return defaultVal;
            }
        }

        /// <summary>
        /// 获取表名列表 （需要指定分隔符）
        /// </summary>
        /// <param name="str"></param>
        /// <param name="splitStr"></param>
        /// <returns></returns>
        public static List<string> GetSqlTableNameList(string str, string splitStr)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new List<string>();
            }
            if (string.IsNullOrEmpty(splitStr))
            {
                // 没有分隔符，认为只有一个表名
                string temp = GetSqlTableName(str);
                // This single element may be "" when no table name is found, whereas the split
                // branch below filters such results out.
                return new List<string> { temp };
            }
            string tableName = "";
            var tableNameList = new List<string>();
            // The split drops empty pieces and the loop skips pieces with no recognisable table
            // name, so the list can be shorter than the number of statements.
            string[] sqlList = str.Split(new string[] { splitStr }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < sqlList.Length; i++)
            {
                tableName = GetSqlTableName(sqlList[i]);
                if (!string.IsNullOrEmpty(tableName))
                    tableNameList.Add(tableName);
            }
            return tableNameList;
        }



        /// <summary>
        /// 根据sql文本获取对应的操作类型（可以先进行 insert delete update 的判断，select在最后进行判断）
        /// </summary>
        /// <param name="str"></param>
        /// <param name="defaultType"></param>
        /// <returns></returns>
        public static OperateType GetSqlOperateType(string str, OperateType defaultType = OperateType.Search)
        {
            if (string.IsNullOrEmpty(str))
            {
                return defaultType;
            }

            string temp = str.ToLower();
            // Only leading whitespace is removed, and the match is a prefix test on the lowercased
            // text, so "  UPDATE t set ..." gives Update. Anything else, such as a leading
            // comment, falls back to defaultType.
            temp = temp.TrimStart();
            if (temp.StartsWith("insert"))
            {
                return OperateType.Insert;
            }
            else if (temp.StartsWith("update"))
            {
                return OperateType.Update;
            }
            else if (temp.StartsWith("delete"))
            {
                return OperateType.Delete;
            }
            else if (temp.StartsWith("select"))
            {
                return OperateType.Search;
            }
            else
            {
                return defaultType;
            }
        }
    }
}
