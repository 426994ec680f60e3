/*
 * Builds DELETE statements as plain strings; nothing here executes them. GetDeleteSQL and
 * GetDeleteSQLByKey get their WHERE text from UtilForWhereStr. That text always starts from a
 * "1=1" base, and quoted values have their single quotes doubled. GetDeleteSQLByKey turns one
 * column comparison into a clause and hands it to GetDeleteSQL. GetDeleteSQLByDicAndKeys builds
 * its own equality clause from the chosen dictionary entries.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// DeleteSQL 工具类
    /// </summary>
    public static class UtilForDeleteSQL
    {
        public static string GetDeleteSQL(string tableName, string whereStr)
        {
            // GetWhereStr leaves text that already begins with "1=1" unchanged and wraps any other
            // text, so "Id='5'" yields "delete from T where   1=1 and (Id='5')". An empty whereStr
            // leaves only " 1=1", which matches every row of the table.
            whereStr = UtilForWhereStr.GetWhereStr(whereStr, false);

            return string.Format("delete from {0} where {1}", tableName, whereStr);
        }

        public static string GetDeleteSQLAll(string tableName)
        {
            return string.Format("delete from {0}", tableName);
        }

        public static string GetDeleteSQLByKey(string tableName, string keyColumnName, string keyColumnValue, SqlCompareType compareType = SqlCompareType.Equal)
        {
            // For ("Id", "5") GetWhereStrBy returns " Id = '5'", and GetDeleteSQL wraps it in
            // parentheses. That keeps the unparenthesised OR of the empty-value Equal form
            // grouped.
            string keyWhereStr = UtilForWhereStr.GetWhereStrBy(keyColumnName, keyColumnValue, compareType);
            return GetDeleteSQL(tableName, keyWhereStr);
        }

        /// <summary>
        /// 根据字典中的 key 和 keyColumnNameList 中的项，同时进行where 精确匹配来获取DeleteSQL
        /// </summary>
        /// <param name="dic">字典（key是数据库列名，value是对应的数据库列值）</param>
        /// <param name="tableName">表名（可以联合表名，只需要保证where条件写的正确，结果只有一条记录即可）</param>
        /// <param name="keyColumnNameList">出现在  字典 key 中的值，需要作为where条件</param>
        /// <returns></returns>
        public static string GetDeleteSQLByDicAndKeys(Dictionary<string, string> dic, string tableName, List<string> keyColumnNameList)
        {
            if (dic == null || dic.Count == 0 || keyColumnNameList == null || keyColumnNameList.Count == 0)
            { return ""; }

            // For dic {Id:"7", Name:""} and keys [Id, Name], the result is "delete from T where
            // 1=1 and ( Id = '7' ) and ( Name is null or Name = '' )".
            string whereStr = "1=1";
            string itemColVal = "";
            bool isExist = false;
            for (int i = 0; i < keyColumnNameList.Count; i++)
            {
                // Requested keys that dic does not contain are skipped and produce no condition;
                // true is passed as the third argument to both dictionary lookups.
                isExist = UtilForDictionary.ExistKey(dic, keyColumnNameList[i], true);
                if (!isExist) { continue; }

                itemColVal = UtilForDictionary.GetValueByKey(dic, keyColumnNameList[i], true);
                if (string.IsNullOrEmpty(itemColVal))
                {
                    whereStr += string.Format(" and ( {0} is null or {0} = '' )", keyColumnNameList[i]);
                }
                else
                {
                    whereStr += string.Format(" and ( {0} = '{1}' )", keyColumnNameList[i], EscapeLiteral(itemColVal));
                }
            }

            // If no requested key was found, the filter is still the bare "1=1", which would match
            // every row, so null is returned. The empty-input guard above returns "" rather than
            // null.
            if (whereStr.Equals("1=1")) return null;

            return string.Format("delete from {0} where {1}", tableName, whereStr);
        }

        /// <summary>
        /// Doubles each single quote so O'Neil is written as O''Neil inside its quoted literal;
        /// null is returned as null.
        /// </summary>
        private static string EscapeLiteral(string val)
        {
            return val == null ? val : val.Replace("'", "''");
        }
    }
}
