/*
 * Builds SQL insert statement text from a table name plus values taken from a comma-separated
 * string, a string dictionary, a DataTable row or an object of type T. Nearly every public
 * overload first turns its input into a Dictionary<string, string> of column name to value and
 * hands it to the private GetInsertSQLByDic, which drops values, applies an include list ("Target"
 * overloads) or an exclude list, quotes the values and assembles the statement. List overloads
 * call the single-row or single-object version for each element and drop empty results, so the
 * returned list can be shorter than the input. The private NoMap helpers skip the dictionary and
 * read every public property by reflection instead. The class is static and keeps no state between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 生成插入sql类
    /// </summary>
    public static class UtilForInsertSQL
    {


        /// <summary>
        /// Returns "" when tableName is empty. An empty colNameStr omits the column list, and an
        /// empty colValStr gives "(NULL)". Otherwise colValStr is split on commas and each piece is
        /// quoted with inner single quotes doubled, e.g. "a,O'B" gives "('a','O''B')". Column names
        /// are not split or counted, and an empty piece such as the middle of "a,,b" becomes ''
        /// rather than NULL.
        /// </summary>
        public static string GetInsertSQLByStr(string tableName, string colNameStr, string colValStr)
        {
            if (string.IsNullOrEmpty(tableName)) return "";
            string colStr = string.IsNullOrEmpty(colNameStr) ? "" : $"({colNameStr})";
            string valStr = string.IsNullOrEmpty(colValStr) ? "(NULL)" : "(" + string.Join(",", colValStr.Split(',').Select(v => "'" + v.Replace("'", "''") + "'")) + ")";
            return $"insert into {tableName}{colStr} values {valStr}";
        }

        /// <summary>
        /// 根据dictionary获取insert sql
        /// </summary>
        /// <param name="dic">key：列名称，value：列值</param>
        /// <param name="tableName">表名称</param>
        /// <param name="targetColumnNameList">指定处理的列</param>
        /// <returns></returns>
        /// <param name="skipNullValue">true：跳过null值</param>
		public static string GetInsertSQLByDicTarget(Dictionary<string, string> dic,
			string tableName, bool skipNullValue = true, List<string> targetColumnNameList = null)
        {
            // Five arguments select the private GetInsertSQLByDic, which takes both lists. The
            // skip list is passed as null so only the include list filters.
            return
                UtilForInsertSQL.GetInsertSQLByDic(dic, tableName, skipNullValue, targetColumnNameList, null);
        }


        /// <summary>
        /// 根据dictionary获取insert sql
        /// </summary>
        /// <param name="dic">key：列名称，value：列值</param>
        /// <param name="tableName">表名称</param>
        /// <param name="skipColumnNameList">要排除的列</param>
        /// <returns></returns>
		public static string GetInsertSQLByDic(Dictionary<string, string> dic, string tableName,
			bool skipNullValue = true, List<string> skipColumnNameList = null)
        {
            // This call has five arguments, so it binds to the private overload rather than
            // recursing into this four-parameter method. The include list is null so only the skip
            // list filters.
            return
                UtilForInsertSQL.GetInsertSQLByDic(dic, tableName, skipNullValue, null, skipColumnNameList);
        }
        /// <summary>
        /// 根据dataTable获取insert sql
        /// </summary>
        /// <param name="dt">dataTable实例</param>
        /// <param name="tableName">表名称</param>
        /// <param name="rowIndex">默认为0，行记录索引</param>
        /// <param name="targetColumnNameList">指定处理的列</param>
        /// <returns></returns>
		public static string GetInsertSQLByDataTableTarget(DataTable dt, string tableName, int rowIndex = 0,
			bool skipNullValue = true, List<string> targetColumnNameList = null)
        {
            // The dictionary built from dt at rowIndex goes through the include-list path. An
            // empty dictionary makes the result "".
            Dictionary<string, string> dic = UtilForDictionary.GetDicByDataTable(dt, rowIndex, true, null);
            return UtilForInsertSQL.GetInsertSQLByDicTarget(dic, tableName, skipNullValue, targetColumnNameList);
        }
        /// <summary>
        /// 根据dataTable获取insert sql
        /// </summary>
        /// <param name="dt">dataTable实例</param>
        /// <param name="tableName">表名称</param>
        /// <param name="rowIndex">默认为0，行记录索引</param>
		/// <param name="skipNullValue">true：跳过null值</param>
		/// <param name="skipColumnNameList">要跳过的列名称</param>
        /// <returns></returns>
		public static string GetInsertSQLByDataTable(DataTable dt, string tableName, int rowIndex = 0,
			bool skipNullValue = true, List<string> skipColumnNameList = null)
        {
            // Same conversion as the Target variant, but the list is treated as columns to
            // exclude.
            Dictionary<string, string> dic = UtilForDictionary.GetDicByDataTable(dt, rowIndex, true, null);
            return UtilForInsertSQL.GetInsertSQLByDic(dic, tableName, skipNullValue, skipColumnNameList);
        }
        /// <summary>
        /// 根据dataTable获取insert sqlList
        /// </summary>
        /// <param name="dt">dataTable实例</param>
        /// <param name="tableName">表名称</param>
        /// <param name="targetColumnNameList">指定处理的列</param>
        /// <returns></returns>
        public static List<string> GetInsertSQLListByDataTableTarget(DataTable dt,
			string tableName, bool skipNullValue = true, List<string> targetColumnNameList = null)
        {
            // A null or row-less table returns an empty list, never null.
            if (dt == null || dt.Rows.Count == 0) return new List<string>();
            List<string> resList = new List<string>();
            string resStr = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each row is converted on its own. Rows whose statement comes back empty, for
                // example because every value was skipped, are left out, so list positions need
                // not match row indexes.
                resStr = GetInsertSQLByDataTableTarget(dt, tableName, i, skipNullValue, targetColumnNameList);
                if (!string.IsNullOrEmpty(resStr))
                    resList.Add(resStr);
            }
            return resList;
        }


        /// <summary>
        /// 根据dataTable获取insert sqlList
        /// </summary>
        /// <param name="dt">dataTable实例</param>
        /// <param name="tableName">表名称</param>
        /// <param name="skipColumnNameList">要排除的列</param>
        /// <returns></returns>
        public static List<string> GetInsertSQLListByDataTable(DataTable dt,
			string tableName, bool skipNullValue = true, List<string> skipColumnNameList = null)
        {
            if (dt == null || dt.Rows.Count == 0) return new List<string>();
            List<string> resList = new List<string>();
            string resStr = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Same per-row loop as the Target variant, using the exclude-list path.
                resStr = GetInsertSQLByDataTable(dt, tableName, i, skipNullValue, skipColumnNameList);
                if (!string.IsNullOrEmpty(resStr))
                    resList.Add(resStr);
            }
            return resList;
        }



        /// <summary>
        /// 根据t对象获取我们想要的字符串结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="targetColumnNameList">添加此参数就会只处理里面的列</param>
        /// <param name="skipNullValue">true：跳过null值</param>
		/// <returns></returns>
		public static string GetInsertSQLByObjTarget<T>(T t, bool skipNullValue = true, List<string> targetColumnNameList = null) where T : class, new()
        {
            // A null object yields "" here, and list callers drop that result.
            if (t == null) return "";
            // The table name comes from the mapping for T, not from the object's runtime type.
            string tableName = UtilForDbMapper.GetDbTableName<T>();
            // Delegates to the overload that takes an explicit table name. That overload falls
            // back to the mapped name again if this one is empty.
            return UtilForInsertSQL.GetInsertSQLByObjTarget<T>(t, tableName, skipNullValue, targetColumnNameList);
        }
        /// <summary>
        /// 根据t对象获取我们想要的字符串结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipColumnNameList">排除这些列后处理</param>
		/// <param name="skipNullValue">true：跳过null值</param>
		/// <returns></returns>
		public static string GetInsertSQLByObj<T>(T t, bool skipNullValue = true, List<string> skipColumnNameList = null) where T : class, new()
        {
            if (t == null) return "";
            string tableName = UtilForDbMapper.GetDbTableName<T>();
            return UtilForInsertSQL.GetInsertSQLByObj<T>(t, tableName, skipNullValue, skipColumnNameList);
        }
        /// <summary>
        /// 根据t对象获取我们想要的字符串结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="targetColumnNameList">添加此参数就会只处理里面的列</param>
		/// <param name="skipNullValue">true：跳过null值</param>
		/// <returns></returns>
		public static string GetInsertSQLByObjTarget<T>(T t, string tableName,
			bool skipNullValue = true, List<string> targetColumnNameList = null) where T : class, new()
        {
            if (t == null) return "";
            // The object's values are flattened into a column-to-value dictionary by
            // UtilForDbMapper, and that dictionary is then filtered like any other.
            Dictionary<string, string> dic =
                UtilForDbMapper.GetPropertyDic<T>(t, true, false);
            string tableName_T = tableName;
            // A null or empty tableName falls back to the name mapped for T, so callers may pass
            // either.
            if (string.IsNullOrEmpty(tableName))
                tableName_T = UtilForDbMapper.GetDbTableName<T>();
            return
                UtilForInsertSQL.GetInsertSQLByDicTarget(dic, tableName_T, skipNullValue, targetColumnNameList);

        }
        /// <summary>
        /// 根据t对象获取我们想要的字符串结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipColumnNameList">排除这些列后处理</param>
		/// <param name="skipNullValue">true：跳过null值</param>
		/// <returns></returns>
		public static string GetInsertSQLByObj<T>(T t, string tableName,
			bool skipNullValue = true, List<string> skipColumnNameList = null) where T : class, new()
        {
            if (t == null) return "";
            // Same flow as GetInsertSQLByObjTarget, but the list names columns to exclude.
            Dictionary<string, string> dic =
                UtilForDbMapper.GetPropertyDic<T>(t, true, false);
            string tableName_T = tableName;
            if (string.IsNullOrEmpty(tableName))
                tableName_T = UtilForDbMapper.GetDbTableName<T>();
            return
                UtilForInsertSQL.GetInsertSQLByDic(dic, tableName_T, skipNullValue, skipColumnNameList);

        }
        /// <summary>
        /// 根据list获取我们想要的字符串结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="targetColumnNameList">添加此参数就会只处理里面的列</param>
        /// <param name="skipNullValue">true：跳过null值</param>
		/// <returns></returns>
		public static List<string> GetInsertSQLListByObjsTarget<T>(List<T> objs, bool skipNullValue = true, List<string> targetColumnNameList = null)
			where T : class, new()
        {
            List<string> resList = new List<string>();
            if (objs == null || objs.Count == 0)
                return resList;
            string resStr = string.Empty;
            for (int i = 0; i < objs.Count; i++)
            {
                // Each element is resolved to T's mapped table name. Null elements produce "" and
                // are dropped.
                resStr = UtilForInsertSQL.GetInsertSQLByObjTarget<T>(objs[i], skipNullValue, targetColumnNameList);
                if (!string.IsNullOrEmpty(resStr))
                    resList.Add(resStr);
            }
            return resList;
        }
        /// <summary>
        /// 根据list获取我们想要的字符串结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="skipColumnNameList">排除这些列后处理</param>
		/// <param name="skipNullValue">true：跳过null值</param>
		/// <returns></returns>
		public static List<string> GetInsertSQLListByObjs<T>(List<T> objs, bool skipNullValue = true, List<string> skipColumnNameList = null)
			where T : class, new()
        {
            List<string> resList = new List<string>();
            if (objs == null || objs.Count == 0)
                return resList;
            string resStr = string.Empty;
            for (int i = 0; i < objs.Count; i++)
            {
                // Same per-element loop, using the exclude-list overload.
                resStr = UtilForInsertSQL.GetInsertSQLByObj<T>(objs[i], skipNullValue, skipColumnNameList);
                if (!string.IsNullOrEmpty(resStr))
                    resList.Add(resStr);
            }
            return resList;
        }

        /// <summary>
        /// 根据list获取我们想要的字符串结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="targetColumnNameList">添加此参数就会只处理里面的列</param>
        /// <param name="skipNullValue">true：跳过null值</param>
		/// <returns></returns>
		public static List<string> GetInsertSQLListByObjsTarget<T>(List<T> objs, string tableName,
			bool skipNullValue = true, List<string> targetColumnNameList = null) where T : class, new()
        {
            List<string> resList = new List<string>();
            if (objs == null || objs.Count == 0)
                return resList;
            string resStr = string.Empty;
            for (int i = 0; i < objs.Count; i++)
            {
                // Every element uses the same tableName. If it is empty, each call falls back to
                // T's mapped name.
                resStr = UtilForInsertSQL.GetInsertSQLByObjTarget<T>(objs[i], tableName,
                    skipNullValue, targetColumnNameList);
                if (!string.IsNullOrEmpty(resStr))
                    resList.Add(resStr);
            }
            return resList;
        }



        /// <summary>
        /// 根据list获取我们想要的字符串结果
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="skipColumnNameList">排除这些列后处理</param>
		/// <param name="skipNullValue">true：跳过null值</param>
		/// <returns></returns>
		public static List<string> GetInsertSQLListByObjs<T>(List<T> objs, string tableName,
			bool skipNullValue = true, List<string> skipColumnNameList = null) where T : class, new()
        {
            List<string> resList = new List<string>();
            if (objs == null || objs.Count == 0)
                return resList;
            string resStr = string.Empty;
            for (int i = 0; i < objs.Count; i++)
            {
                // Same loop as above, with the exclude list in place of the include list.
                resStr = UtilForInsertSQL.GetInsertSQLByObj<T>(objs[i], tableName,
                    skipNullValue, skipColumnNameList);
                if (!string.IsNullOrEmpty(resStr))
                    resList.Add(resStr);
            }
            return resList;
        }

        #region 私有方法
        /// <summary>
        /// 根据dictionary获取insert sql
        /// </summary>
        /// <param name="dic">key：列名称，value：列值</param>
        /// <param name="tableName">表名称</param>
        /// <param name="targetColumnNameList">指定要处理的列</param>
        /// <param name="skipColumnNameList">处理的时候忽略这列</param>
        /// <param name="skipNullValue">true：跳过null值</param>
		/// <returns></returns>
		private static string GetInsertSQLByDic(Dictionary<string, string> dic, string tableName,
			bool skipNullValue = true,
			List<string> targetColumnNameList = null, List<string> skipColumnNameList = null)
        {
            // Both a missing dictionary and a missing table name end in "", which every public
            // caller passes through or filters out.
            if (dic == null || dic.Count == 0 || string.IsNullOrEmpty(tableName))
                return "";
            // colVal is assigned here but not read again within this method.
            object colVal = string.Empty;
            StringBuilder colNameSb = new StringBuilder();
            StringBuilder colValSb = new StringBuilder();
            bool tmpIsExist = false;
            // Each list takes effect only when it is non-empty; null or empty means no filtering
            // by that list. If both were given, a column would need to be in the include list and
            // absent from the skip list.
            bool isUseTargetList = (!UtilForList.IsNullOrEmpty(targetColumnNameList));
            bool isUseSkipList = (!UtilForList.IsNullOrEmpty(skipColumnNameList));
            foreach (KeyValuePair<string, string> kvp in dic)
            {
                // With skipNullValue, a null or empty value removes the column from both the name
                // list and the value list. The literal text "NULL" is not skipped here.
                if (skipNullValue && string.IsNullOrEmpty(kvp.Value))
                    continue;
                if (isUseTargetList)
                {
                    // The include list is checked first. A column missing from it is never reached
                    // by the skip check.
                    tmpIsExist = UtilForList.Exists(targetColumnNameList, kvp.Key, true);
                    if (!tmpIsExist)
                        continue;
                }
                if (isUseSkipList)
                {
                    tmpIsExist = UtilForList.Exists(skipColumnNameList, kvp.Key, true);
                    if (tmpIsExist)
                        continue;
                }
                colNameSb.AppendFormat("{0},", kvp.Key);
                // An empty value or the text "NULL" in any letter case becomes the unquoted
                // keyword NULL. Other values are single-quoted with inner quotes doubled. Example
                // with skipNullValue false: {Name:"O'Neil", Age:"", Memo:"null"} gives "insert
                // into T(Name,Age,Memo) values ('O''Neil',NULL,NULL)". With skipNullValue true,
                // Age is dropped while Memo still becomes NULL.
                if (string.IsNullOrEmpty(kvp.Value) || kvp.Value.ToUpper().Equals("NULL"))
                    colValSb.Append("NULL,");
                else
                    colValSb.AppendFormat("'{0}',", kvp.Value.Replace("'", "''"));
            }
            // If the filters removed every column, there is nothing to insert and "" is returned.
            if (colNameSb.Length == 0 || colValSb.Length == 0)
                return "";
            // Each appended item ends in a comma, so the last character is stripped from both
            // builders before formatting.
            if (colNameSb.Length >= 2)
                colNameSb.Remove(colNameSb.Length - 1, 1);
            if (colValSb.Length >= 2)
                colValSb.Remove(colValSb.Length - 1, 1);
            return string.Format("insert into {0}({1}) values ({2})", tableName, colNameSb.ToString(), colValSb.ToString());
        }

        /// <summary>
        /// 获取某个对象的sqlinsert测试方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        private static string GetSqlByObjNoMap<T>(T t, string tableName) where T : class
        {
            // Unlike the dictionary path, there is no table-name mapping and no filtering. Every
            // public property of the runtime type becomes a column.
            if (t == null || string.IsNullOrEmpty(tableName))
                return "";
            // If the type has no public properties, the column text is empty and "" is returned
            // before any values are read.
            string columns = GetColumns<T>(t);
            if (string.IsNullOrEmpty(columns))
                return "";
            // Every property value is quoted. A null property becomes '' rather than NULL.
            string values = GetValues<T>(t);
            if (string.IsNullOrEmpty(values))
                return "";
            return string.Format("insert into {0}({1}) values({2})", tableName, columns, values);
        }



        /// <summary>
        /// 获取某组对象的sqlinsert测试方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <returns></returns>
        private static List<string> GetSqlListByObjsNoMap<T>(List<T> objs, string tableName) where T : class
        {
            // Builds one statement per object and drops the empty results, mirroring the public
            // list methods.
            List<string> strList = new List<string>();
            if (objs == null || objs.Count == 0)
                return strList;
            string resStr = string.Empty;
            for (int i = 0; i < objs.Count; i++)
            {
                resStr = UtilForInsertSQL.GetSqlByObjNoMap<T>(objs[i], tableName);
                if (!string.IsNullOrEmpty(resStr))
                    strList.Add(resStr);
            }
            return strList;
        }

        /// <summary>
        /// 获取sqlinsert测试方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <returns></returns>
        private static string GetSqlByObjsNoMap<T>(List<T> objs, string tableName) where T : class
        {
            // Builds a single multi-row statement. The column list comes from objs[0] only, so a
            // null first element returns "".
            if (objs == null || objs.Count == 0 || string.IsNullOrEmpty(tableName))
                return "";
            string columns = GetColumns<T>(objs[0]);
            if (string.IsNullOrEmpty(columns))
                return "";
            // Each element adds one parenthesized group, e.g. two objects with properties A and B
            // give "values ('1','x'),('2','y')". Later elements must expose the same properties in
            // the same order as the first.
            string values = string.Join(",", objs.Select(p => { return $"({UtilForInsertSQL.GetValues<T>(p)})"; }).ToArray());
            var sql = $"insert into {tableName}({columns}) values {values}";
            return sql;
        }

        /// <summary>
        /// Uses obj.GetType(), the runtime type, rather than T. GetValues enumerates the same
        /// properties of the same type, and the columns and values line up only because both follow
        /// that order.
        /// </summary>
        private static string GetColumns<T>(T obj)
        {
            if (obj == null)
                return "";
            return string.Join(",", obj.GetType().GetProperties().Select(p => p.Name).ToList());
        }
        private static string GetValues<T>(T obj)
        {
            if (obj == null) return "";
            // Convert.ToString turns a null property value into an empty string, so it is emitted
            // as ''. Inner single quotes are doubled before the value is wrapped in quotes.
            return string.Join(",", obj.GetType().GetProperties().Select(p => $"'{Convert.ToString(p.GetValue(obj, null)).Replace("'", "''")}'").ToArray());
        }
        #endregion
    }
}
