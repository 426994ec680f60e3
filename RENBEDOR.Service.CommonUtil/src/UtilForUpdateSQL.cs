/*
 * Builds SQL update statements as text from a column-to-value dictionary or from an object's
 * properties. Every path ends in GetUpdateSetStr, which renders the set clause, and in
 * GetUpdateSQLBy, which adds the table and where clause. "Target" overloads update only the listed
 * columns, and the others skip the listed columns. The where clause comes from a ready string,
 * from one key column and value, or from several key columns whose values are read from the same
 * dictionary. The object overloads first turn the object into a dictionary and take the table name
 * from UtilForDbMapper.
 */
using System.Collections.Generic;
using System.Text;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 生成更新sql类
    /// </summary>
    public static class UtilForUpdateSQL
    {
        /// <summary>
        /// 获取UpdateSetSql（只处理指定的列），返回结果：a='1',b='b',c=NULL
        /// </summary>
        public static string GetUpdateSetStrByDicTarget(Dictionary<string, string> dic, bool skipNullValue, List<string> targetColumnNameList)
        {
            return GetUpdateSetStr(dic, skipNullValue, targetColumnNameList, null);
        }

        /// <summary>
        /// 获取UpdateSetSql（跳过指定的列），返回结果：a='1',b='b',c=NULL
        /// </summary>
        public static string GetUpdateSetStrByDic(Dictionary<string, string> dic, bool skipNullValue, List<string> skipColumnNameList)
        {
            return GetUpdateSetStr(dic, skipNullValue, null, skipColumnNameList);
        }

        /// <summary>
        /// 组装update语句：update tableName set setStr where whereStr
        /// </summary>
        public static string GetUpdateSQLBy(string tableName, string setStr, string whereStr)
        {
            // An empty table name or set clause yields "" instead of a statement with nothing to
            // set, and every overload passes that "" on unchanged.
            if (string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(setStr))
                return "";
            return string.Format("update {0} set {1} where {2}", tableName, setStr, GetRealWhereStr(whereStr));
        }

        public static string GetUpdateSQLByDicTarget(Dictionary<string, string> dic, string tableName, string whereStr, bool skipNullValue, List<string> targetColumnNameList)
        {
            return GetUpdateSQLBy(tableName, GetUpdateSetStrByDicTarget(dic, skipNullValue, targetColumnNameList), whereStr);
        }

        public static string GetUpdateSQLByDic(Dictionary<string, string> dic, string tableName, string whereStr, bool skipNullValue, List<string> skipColumnNameList)
        {
            return GetUpdateSQLBy(tableName, GetUpdateSetStrByDic(dic, skipNullValue, skipColumnNameList), whereStr);
        }

        public static string GetUpdateSQLByDicTarget(Dictionary<string, string> dic, string tableName, string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> targetColumnNameList)
        {
            if (string.IsNullOrEmpty(keyColumnName))
                return "";
            // This overload adds the key column to no list. With a non-empty target list the key
            // is set only if that list names it. With a null or empty list every column not
            // skipped, key included, is set.
            string whereStr = UtilForWhereStr.GetWhereStrByKey(keyColumnName, keyColumnValue, false);
            return GetUpdateSQLByDicTarget(dic, tableName, whereStr, skipNullValue, targetColumnNameList);
        }

        public static string GetUpdateSQLByDic(Dictionary<string, string> dic, string tableName, string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> skipColumnNameList)
        {
            if (string.IsNullOrEmpty(keyColumnName))
                return "";
            string whereStr = UtilForWhereStr.GetWhereStrByKey(keyColumnName, keyColumnValue, false);
            // AddKeyColumn copies the skip list with the key column added, so the key appears only
            // in the where clause and the caller's list is left untouched.
            return GetUpdateSQLByDic(dic, tableName, whereStr, skipNullValue, AddKeyColumn(skipColumnNameList, keyColumnName));
        }

        /// <summary>
        /// keyColumnNameList中的列（值取自dic）作为where条件，不再更新
        /// </summary>
        public static string GetUpdateSQLByDicAndKeysTarget(Dictionary<string, string> dic, string tableName, List<string> keyColumnNameList, bool skipNullValue, List<string> targetColumnNameList)
        {
            // If any key column is missing from dic the whole call returns "", so no statement is
            // built with a partial where clause.
            string whereStr = GetKeysWhereStr(dic, keyColumnNameList);
            if (string.IsNullOrEmpty(whereStr))
                return "";
            // A null target list means all non-key columns, which the skip-list overload handles.
            if (targetColumnNameList == null)
                return GetUpdateSQLByDicAndKeys(dic, tableName, keyColumnNameList, skipNullValue, null);
            // Key columns are removed from the targets. If nothing remains the method returns "",
            // because an empty list would reach GetUpdateSetStr as no filter and set every column.
            List<string> targetList = targetColumnNameList.FindAll(c => !UtilForList.Exists(keyColumnNameList, c, true));
            if (targetList.Count == 0)
                return "";
            return GetUpdateSQLByDicTarget(dic, tableName, whereStr, skipNullValue, targetList);
        }

        public static string GetUpdateSQLByDicAndKeys(Dictionary<string, string> dic, string tableName, List<string> keyColumnNameList, bool skipNullValue, List<string> skipColumnNameList)
        {
            string whereStr = GetKeysWhereStr(dic, keyColumnNameList);
            if (string.IsNullOrEmpty(whereStr))
                return "";
            // The skip list starts as a copy of the key columns, so keys appear only in the where
            // clause. Extra skip columns are appended, and neither caller list is changed.
            List<string> skipList = new List<string>(keyColumnNameList);
            if (skipColumnNameList != null)
                skipList.AddRange(skipColumnNameList);
            return GetUpdateSQLByDic(dic, tableName, whereStr, skipNullValue, skipList);
        }

        /// <summary>
        /// 对象的keyColumnName属性值作为where条件
        /// </summary>
        public static string GetUpdateSQLByObjTarget<T>(T t, string keyColumnName, bool skipNullValue, List<string> targetColumnNameList) where T : class, new()
        {
            if (t == null) return "";
            // The key value is looked up by keyColumnName in the object's own property dictionary.
            // The explicit-value overload then builds that dictionary again and does the rest.
            Dictionary<string, string> dic = UtilForDbMapper.GetPropertyDic<T>(t, true, false);
            string keyColumnValue = UtilForDictionary.GetValueByKey(dic, keyColumnName, true);
            return GetUpdateSQLByObjTarget<T>(t, keyColumnName, keyColumnValue, skipNullValue, targetColumnNameList);
        }

        public static string GetUpdateSQLByObj<T>(T t, string keyColumnName, bool skipNullValue, List<string> skipColumnNameList) where T : class, new()
        {
            if (t == null) return "";
            Dictionary<string, string> dic = UtilForDbMapper.GetPropertyDic<T>(t, true, false);
            string keyColumnValue = UtilForDictionary.GetValueByKey(dic, keyColumnName, true);
            return GetUpdateSQLByObj<T>(t, keyColumnName, keyColumnValue, skipNullValue, skipColumnNameList);
        }

        public static string GetUpdateSQLByObjTarget<T>(T t, string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> targetColumnNameList) where T : class, new()
        {
            if (t == null) return "";
            Dictionary<string, string> dic = UtilForDbMapper.GetPropertyDic<T>(t, true, false);
            return GetUpdateSQLByDicTarget(dic, UtilForDbMapper.GetDbTableName<T>(), keyColumnName, keyColumnValue, skipNullValue, targetColumnNameList);
        }

        public static string GetUpdateSQLByObj<T>(T t, string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> skipColumnNameList) where T : class, new()
        {
            if (t == null) return "";
            Dictionary<string, string> dic = UtilForDbMapper.GetPropertyDic<T>(t, true, false);
            return GetUpdateSQLByDic(dic, UtilForDbMapper.GetDbTableName<T>(), keyColumnName, keyColumnValue, skipNullValue, skipColumnNameList);
        }

        public static string GetUpdateSQLByObjTarget<T>(T t, bool skipNullValue, string whereStr, List<string> targetColumnNameList) where T : class, new()
        {
            if (t == null) return "";
            Dictionary<string, string> dic = UtilForDbMapper.GetPropertyDic<T>(t, true, false);
            return GetUpdateSQLByDicTarget(dic, UtilForDbMapper.GetDbTableName<T>(), whereStr, skipNullValue, targetColumnNameList);
        }

        public static string GetUpdateSQLByObj<T>(T t, bool skipNullValue, string whereStr, List<string> skipColumnNameList) where T : class, new()
        {
            if (t == null) return "";
            Dictionary<string, string> dic = UtilForDbMapper.GetPropertyDic<T>(t, true, false);
            return GetUpdateSQLByDic(dic, UtilForDbMapper.GetDbTableName<T>(), whereStr, skipNullValue, skipColumnNameList);
        }

        #region 私有方法
        /// <summary>
        /// 根据dictionary获取set语句
        /// </summary>
        /// <param name="skipNullValue">true：跳过null值，false：null值存NULL</param>
        private static string GetUpdateSetStr(Dictionary<string, string> dic, bool skipNullValue,
            List<string> targetColumnNameList, List<string> skipColumnNameList)
        {
            // A null or empty dic gives "", which GetUpdateSQLBy turns into "" for the whole
            // statement.
            if (dic == null || dic.Count == 0)
                return "";
            StringBuilder setSb = new StringBuilder();
            // A null or empty list switches its filter off, so an empty target list means every
            // column, not none.
            bool isUseTargetList = (!UtilForList.IsNullOrEmpty(targetColumnNameList));
            bool isUseSkipList = (!UtilForList.IsNullOrEmpty(skipColumnNameList));
            foreach (KeyValuePair<string, string> kvp in dic)
            {
                // With skipNullValue, an empty value drops the column. The text "null" in any
                // letter case is not empty, so it is kept and written as NULL below.
                if (skipNullValue && string.IsNullOrEmpty(kvp.Value))
                    continue;
                if (isUseTargetList && !UtilForList.Exists(targetColumnNameList, kvp.Key, true))
                    continue;
                if (isUseSkipList && UtilForList.Exists(skipColumnNameList, kvp.Key, true))
                    continue;
                // Example: {a:"1", b:"it's", c:""} with skipNullValue false gives
                // a='1',b='it''s',c=NULL. Single quotes are doubled so each value stays inside its
                // quoted literal.
                if (string.IsNullOrEmpty(kvp.Value) || kvp.Value.ToUpper().Equals("NULL"))
                    setSb.AppendFormat("{0}=NULL,", kvp.Key);
                else
                    setSb.AppendFormat("{0}='{1}',", kvp.Key, kvp.Value.Replace("'", "''"));
            }
            if (setSb.Length == 0)
                return "";
            // Drops the trailing comma left after the last pair.
            setSb.Remove(setSb.Length - 1, 1);
            return setSb.ToString();
        }

        /// <summary>
        /// where条件：可带where关键字，也可以是GetWhereStr拼装生成的语句
        /// </summary>
        private static string GetRealWhereStr(string whereStr)
        {
            // Null is treated as "". A leading "where " in any letter case is cut off before
            // UtilForWhereStr.GetWhereStr runs, e.g. " WHERE id=1 " becomes "id=1".
            string temp = (whereStr ?? "").Trim();
            if (temp.StartsWith("where ", System.StringComparison.OrdinalIgnoreCase))
                temp = temp.Substring(6);
            return UtilForWhereStr.GetWhereStr(temp, false);
        }

        private static string GetKeysWhereStr(Dictionary<string, string> dic, List<string> keyColumnNameList)
        {
            if (dic == null || UtilForList.IsNullOrEmpty(keyColumnNameList))
                return "";
            Dictionary<string, string> keyDic = new Dictionary<string, string>();
            foreach (string key in keyColumnNameList)
            {
                // A single missing key column makes the whole clause "".
                if (!UtilForDictionary.ExistKey(dic, key, true))
                    return "";
                keyDic[key] = UtilForDictionary.GetValueByKey(dic, key, true);
            }
            return UtilForWhereStr.GetWhereStrByDic(keyDic, false);
        }

        private static List<string> AddKeyColumn(List<string> skipColumnNameList, string keyColumnName)
        {
            // Copies the list rather than adding to the caller's, and a null list starts empty.
            List<string> skipList = skipColumnNameList == null ? new List<string>() : new List<string>(skipColumnNameList);
            skipList.Add(keyColumnName);
            return skipList;
        }
        #endregion
    }
}
