/*
 * Builds and queries Dictionary<string, string> values: null-or-empty checks, lookups that can
 * ignore letter case, dictionaries made from a DataTable, DataRow or DataGridViewRow keyed by
 * column name, add-or-replace, and sorting by key or value. The row conversions share one pattern:
 * skip listed column names (compared without case), optionally skip empty values, and keep the
 * first value for a repeated key. Several methods only forward to UtilForDbMapper, UtilForT and
 * UtilForList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForDictionary
    {
        #region 是否为空
        /// <summary>
        /// As an extension method it can be called on a null reference, and it returns true for
        /// null just as for an empty dictionary.
        /// </summary>
        public static bool IsNull(this Dictionary<string, string> dic)
        {
            if (dic == null || dic.Count == 0) return true;
            return false;
        }
        public static bool IsNull<TKey, TValue>(this Dictionary<TKey, TValue> dic)
        {
            if (dic == null || dic.Count == 0) return true;
            return false;
        }
        #endregion
        #region 是否存在key
        public static bool ExistKey(Dictionary<string, string> dic, string key, bool ignoreUpperAndLower = true)
        {
            if (dic == null || dic.Count == 0 || string.IsNullOrEmpty(key)) return false;
            // With case ignored, the check walks the key list through UtilForList.Exists instead
            // of using the hashed ContainsKey lookup.
            if (!ignoreUpperAndLower) return dic.ContainsKey(key);
            var keyLst = dic.Keys.ToList<string>();
            var exist = UtilForList.Exists(keyLst, key, ignoreUpperAndLower);
            return exist;
        }
        #endregion
        #region 是否存在value
        /// <summary>
        /// Values follow the same rule as ExistKey: an exact ContainsValue, or a case-ignoring walk
        /// through UtilForList.Exists.
        /// </summary>
        public static bool ExistValue(Dictionary<string, string> dic, string value, bool ignoreUpperAndLower = true)
        {
            if (dic == null || dic.Count == 0 || string.IsNullOrEmpty(value)) return false;
            if (!ignoreUpperAndLower) return dic.ContainsValue(value);
            var valLst = dic.Values.ToList<string>();
            var exist = UtilForList.Exists(valLst, value, ignoreUpperAndLower);
            return exist;
        }
        #endregion
        #region 通过 key 获取 value
        public static string GetValueByKey(Dictionary<string, string> dic, string key, bool ignoreUpperAndLower = true)
        {
            // Both a missing key and a key whose value is "" return "", so the result cannot tell
            // the two apart.
            if (dic == null || dic.Count == 0 || string.IsNullOrEmpty(key)) return "";
            if (!ignoreUpperAndLower) return dic.ContainsKey(key) ? dic[key] : "";

            //不区分大小写， 首先转为大写再比较
            string toUpCompair = key.ToUpper();
            // When two keys differ only in case, such as "Id" and "ID", the first one met in
            // enumeration order supplies the value.
            foreach (var item in dic)
            {
                var v_key = item.Key.ToUpper();
                if (v_key.Equals(toUpCompair)) return item.Value;
            }
            return "";
        }
        #endregion
        #region GetDicByDataTableNull
        /// <summary>
        /// 通过一个DataTable获取一个dictionary，dictionary的key为表的列名，dictionary的value为空字符串
        /// </summary>
        /// <param name="skipColNameList"> 跳过的字段的列表 </param>
        public static Dictionary<string, string> GetDicByDataTableNull(DataTable dt, List<string> skipColNameList = null)
        {
            if (dt == null || dt.Columns.Count == 0) return new Dictionary<string, string>();

            Dictionary<string, string> dic = new Dictionary<string, string>();
            bool exist = false;
            foreach (DataColumn column in dt.Columns)
            {
                exist = UtilForList.Exists(skipColNameList, column.ColumnName, true);
                // Columns in skipColNameList are left out, and the ContainsKey check keeps Add
                // from throwing on a repeated name; every value is "", giving an empty template
                // keyed by column name.
                if (exist || dic.ContainsKey(column.ColumnName)) continue;
                dic.Add(column.ColumnName, "");
            }
            return dic;
        }
        #endregion
        #region GetDicByDataRow
        /// <param name="skipNullValue"> 跳过 null 值 </param>
        /// <param name="skipColNameList"> 跳过的字段的列表 </param>
        public static Dictionary<string, string> GetDicByDataRow(DataRow row, bool skipNullValue = true, List<string> skipColNameList = null)
        {
            // The row becomes a one-row table, so index 0 addresses it.
            var dt = UtilForDataRow.ToDataTable(row);
            return GetDicByDataTable(dt, 0, skipNullValue, skipColNameList);
        }
        #endregion
        #region GetDicByDataTable
        /// <summary>
        /// 通过一个DataTable获取一个dictionary，dictionary的key为表的列名，dictionary的value为字段的值
        /// </summary>
        /// <param name="rowIndex">行号索引</param>
        /// <param name="skipNullValue"> 跳过 null 值 </param>
        /// <param name="skipColNameList"> 跳过的字段的列表 </param>
        public static Dictionary<string, string> GetDicByDataTable(DataTable dt, int rowIndex = 0, bool skipNullValue = true, List<string> skipColNameList = null)
        {
            // A row index past the end returns an empty dictionary; with 3 rows, rowIndex 3 gives
            // 3 + 1 = 4 > 3.
            if (dt == null || (rowIndex + 1) > dt.Rows.Count) return new Dictionary<string, string>();
            string key;
            string val = "";
            Dictionary<string, string> dic = new Dictionary<string, string>();
            bool exist = false;
            foreach (DataColumn column in dt.Columns)
            {
                exist = UtilForList.Exists(skipColNameList, column.ColumnName, true);
                if (exist) continue;

                key = column.ColumnName;
                val = UtilForDataTable.GetColumnVal(dt.Rows[rowIndex], key);

                // With skipNullValue set, a column whose value reads as null or empty is left out,
                // so a missing key means the field was empty.
                if (skipNullValue && string.IsNullOrEmpty(val)) continue; // 跳过 null 值
                if (dic.ContainsKey(key)) continue;
                dic.Add(key, val);
            }
            return dic;
        }
        #endregion
        #region GetDicByDataGridViewRow
        /// <param name="skipNullValue"> 跳过 null 值 </param>
        /// <param name="skipColNameList"> 跳过的字段的列表 </param>
        public static Dictionary<string, string> GetDicByDataGridViewRow(DataGridViewRow row, bool skipNullValue = true, List<string> skipColNameList = null)
        {
            if (row == null) return new Dictionary<string, string>();

            string key;
            string val = "";
            Dictionary<string, string> dic = new Dictionary<string, string>();
            bool exist = false;
            for (int i = 0; i < row.Cells.Count; i++)
            {
                // Keys are the column's Name, not its header text.
                key = row.Cells[i].OwningColumn.Name;
                exist = UtilForList.Exists(skipColNameList, key, true);
                if (exist) continue;

                val = UtilForParse.ToString(row.Cells[i].Value, "");

                if (skipNullValue && string.IsNullOrEmpty(val)) continue; // 跳过 null 值
                if (dic.ContainsKey(key)) continue;
                dic.Add(key, val);
            }
            return dic;
        }
        #endregion
        #region GetPropertyDicT
        public static Dictionary<string, string> GetPropertyDic<T>(T t, bool openCustomAttribute = true, bool containNotDbProperty = false) where T : class, new()
        {
            return UtilForDbMapper.GetPropertyDic<T>(t, openCustomAttribute, containNotDbProperty);
        }
        #endregion
        #region AddOrReplace
        public static Dictionary<TKey, TValue> AddOrReplace<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key, TValue value)
        {
            // A null dic is replaced by a new dictionary only inside this method, so callers
            // passing null must use the returned value.
            if (dic == null) dic = new Dictionary<TKey, TValue>();
            if (dic.ContainsKey(key)) dic[key] = value;
            else dic.Add(key, value);
            return dic;
        }
        #endregion
        #region ToEntity
        public static T ToEntity<T>(Dictionary<string, string> dic) where T : class, new()
        {
            return UtilForT.ToEntity<T>(dic);
        }
        #endregion
        #region OrderByKey
        public static Dictionary<TKey, TValue> OrderByKey<TKey, TValue>(this Dictionary<TKey, TValue> dic, SortType sortType = SortType.Asc)
        {
            // A new dictionary is built from the sorted pairs and the input is left unchanged; the
            // sort shows only in enumeration order, which Dictionary follows by insertion as an
            // implementation detail, not a documented promise.
            if (sortType == SortType.Asc) dic = dic.OrderBy(c => c.Key).ToDictionary(c => c.Key, c => c.Value);
            else dic = dic.OrderByDescending(c => c.Key).ToDictionary(c => c.Key, c => c.Value);
            return dic;
        }
        #endregion
        #region OrderByValue
        public static Dictionary<TKey, TValue> OrderByValue<TKey, TValue>(this Dictionary<TKey, TValue> dic, SortType sortType = SortType.Asc)
        {
            // OrderBy is stable, so pairs with equal values keep their previous relative order.
            if (sortType == SortType.Asc) dic = dic.OrderBy(c => c.Value).ToDictionary(c => c.Key, c => c.Value);
            else dic = dic.OrderByDescending(c => c.Value).ToDictionary(c => c.Key, c => c.Value);
            return dic;
        }
        #endregion
    }
}
