/*
 * Reads, filters, sums, sorts, groups and reshapes DataTable contents, turning most bad input into
 * an empty or default result. Row readers go through GetColumnValObj, so a null row or missing
 * column becomes "" or null and then a default from UtilForParse; the sum and list helpers build
 * on those readers. Filtering and sorting go through DataTable.Select or
 * UtilForDataView.GetDataView, and a null view for an empty table or a bad expression is mapped to
 * an empty clone with the same columns. Dictionary conversion is passed straight to
 * UtilForDictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 适用于C#对Datatable操作的方法
    /// </summary>
    public static class UtilForDataTable
    {
        #region 基本方法

        /// <summary>
        /// 是否Datatable为null 或者空
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static bool IsNull(this DataTable dt)
        {
            return dt == null;
        }

        public static bool IsEmpty(this DataTable dt)
        {
            return IsNullOrEmpty(dt);
        }

        public static bool IsNullOrEmpty(this DataTable dt)
        {
            // A table with columns but zero rows counts as empty, so methods that return dt after
            // this check may hand back a non-null table with no rows.
            if (dt == null || dt.Rows.Count == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取符合条件的记录行的个数
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filterStr"></param>
        /// <returns></returns>
        public static int GetRowCount(DataTable dt, string filterStr)
        {
            DataRow[] rows = null;
            // The matched rows are discarded and only the count is returned.
            return GetRowCount(dt, filterStr, out rows);
        }

        /// <summary>
        /// 获取符合条件的记录行的个数,并获取符合条件的记录行列表
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filterStr"></param>
        /// <returns></returns>
        public static int GetRowCount(DataTable dt, string filterStr, out DataRow[] rows)
        {
            // rows stays null, not an empty array, when the table is null or has no rows, so
            // callers of this overload check for both null and length zero.
            rows = null;
            if (IsNullOrEmpty(dt))
                return 0;

            // Select with an empty filter returns every row, so a null filter counts the whole
            // table.
            if (string.IsNullOrEmpty(filterStr))
                filterStr = "";

            // The filter uses DataColumn expression syntax. An invalid expression throws here,
            // because this method has no catch.
            rows = dt.Select(filterStr);

            if (rows == null || rows.Length == 0)
                return 0;

            // Only a non-empty match reaches this line, so this line and the guard above give the
            // same count.
            return rows.Length;
        }

        /// <summary>
        /// 获取DataTable下指定列的合计
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="columnName">列名</param>
        /// <returns></returns>
        public static int GetSumColumnValInt(DataTable dt, string columnName)
        {
            // Each guard returns 0, so a result of 0 cannot tell an empty table from a missing
            // column or from values that add up to zero.
            if (dt == null || dt.Rows.Count == 0)
                return 0;
            else if (string.IsNullOrEmpty(columnName))
                return 0;
            else if (!dt.Columns.Contains(columnName))
                return 0;
            else
            {
                int retInt = 0;
                int tempInt = 0;
                foreach (DataRow r in dt.Rows)
                {
                    // Each value goes through GetColumnValObj and UtilForParse.ToInt, so a null or
                    // unparsable cell adds whatever ToInt gives for it rather than throwing.
                    tempInt = GetColumnValInt(r, columnName);
                    // Addition runs in the default unchecked context, so a total past int.MaxValue
                    // wraps to a negative number.
                    retInt += tempInt;
                }
                return retInt;
            }
        }

        /// <summary>
        /// This overload does not check that the column exists. A missing column is caught per row
        /// in GetColumnValObj, which hands null to the converter.
        /// </summary>
        public static int GetSumColumnValInt(DataRow[] rows, string columnName)
        {
            if (rows == null || rows.Length == 0)
                return 0;
            else if (string.IsNullOrEmpty(columnName))
                return 0;
            else
            {
                int retInt = 0;
                int tempInt = 0;
                for (int i = 0; i < rows.Length; i++)
                {
                    tempInt = GetColumnValInt(rows[i], columnName);
                    retInt += tempInt;
                }
                return retInt;
            }
        }

        /// <summary>
        /// 获得datatable下指定列的值
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static double GetSumColumnValDouble(this DataTable dt, string columnName)
        {
            if (dt == null || dt.Rows.Count == 0)
                return 0;
            else if (string.IsNullOrEmpty(columnName))
                return 0;
            else if (!dt.Columns.Contains(columnName))
                return 0;
            else
            {
                double retInt = 0;
                double tempInt = 0;
                foreach (DataRow r in dt.Rows)
                {
                    tempInt = GetColumnValDouble(r, columnName);
                    retInt += tempInt;
                }
                return retInt;
            }
        }

        /// <summary>
        /// Like the DataRow[] int overload, it has no column check, and the rows may come from
        /// different tables.
        /// </summary>
        public static double GetSumColumnValDouble(DataRow[] rows, string columnName)
        {
            if (rows == null || rows.Length == 0)
                return 0;
            else if (string.IsNullOrEmpty(columnName))
                return 0;
            else
            {
                double retInt = 0;
                double tempInt = 0;
                for (int i = 0; i < rows.Length; i++)
                {
                    tempInt = GetColumnValDouble(rows[i], columnName);
                    retInt += tempInt;
                }
                return retInt;
            }
        }

        /// <summary>
        /// 导出 列的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static object GetColumnValObj(DataRow row, string columnName)
        {
            // A null row gives an empty string, while a failed lookup such as an unknown column
            // name gives null. A DBNull cell is returned as DBNull. The typed readers below pass
            // all of these to UtilForParse.
            try
            {
                if (row == null) return "";
                return row[columnName];
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public static string GetColumnVal(this DataRow row, string columnName)
        {
            var obj = GetColumnValObj(row, columnName);
            // Every typed reader shares this pattern: fetch the raw object, then convert it with
            // the matching UtilForParse method.
            return UtilForParse.ToString(obj);
        }

        public static string GetColumnValDate(DataRow row, string columnName)
        {
            // The cell is turned into text first, and UtilForDateTime.FormatStandard then
            // reformats that text.
            var val = GetColumnVal(row, columnName);
            return UtilForDateTime.FormatStandard(val);
        }

        public static int GetColumnValInt(DataRow row, string columnName)
        {
            var obj = GetColumnValObj(row, columnName);
            return UtilForParse.ToInt(obj);
        }

        public static decimal GetColumnValDecimal(DataRow row, string columnName)
        {
            var obj = GetColumnValObj(row, columnName);
            return UtilForParse.ToDecimal(obj);
        }

        public static double GetColumnValDouble(DataRow row, string columnName)
        {
            var obj = GetColumnValObj(row, columnName);
            return UtilForParse.ToDouble(obj);
        }
         

        /// <summary>
        /// Reads through dt.DefaultView, so any RowFilter or Sort already set on the table's
        /// default view decides which values appear and in what order.
        /// </summary>
        public static List<string> GetColumnValList(DataTable dt, string columnName, bool distinct)
        {
            List<string> list = new List<string>();

            if (dt == null || dt.Rows.Count == 0)
                return list;
            else if (string.IsNullOrEmpty(columnName))
                return list;
            else if (!dt.Columns.Contains(columnName))
                return list;

            //获得某一列添加到List集合
            DataView dView = dt.DefaultView;
            // With distinct true, ToTable keeps one row per value. Empty strings are kept here,
            // unlike in the DataRowCollection overload below.
            DataTable newTable = dView.ToTable(distinct, new[] { columnName });

            if (newTable == null || newTable.Rows.Count == 0)
                return list;

            string colVal = string.Empty;
            foreach (DataRow r in newTable.Rows)
            {
                colVal = GetColumnVal(r, columnName);
                list.Add(colVal);
            }

            return list;
        }

        public static List<string> GetColumnValList(DataRow[] rows, string columnName, bool distinct)
        {
            // The rows are rebuilt into a table by UtilForDataRow.ToDataTable and then handled
            // like any other table.
            DataTable dt = RENBEDOR.Service.CommonUtil.UtilForDataRow.ToDataTable(rows);
            return GetColumnValList(dt, columnName, distinct);
        }

        public static List<string> GetDistinctColumnValList(DataTable dt, string columnName)
        {
            return GetColumnValList(dt, columnName, true);
        }

        public static List<string> GetDistinctColumnValList(DataRow[] rows, string columnName)
        {
            return GetColumnValList(rows, columnName, true);
        }

        /// <summary>
        /// 返回赋值List
        /// </summary>
        /// <param name="rowList"></param>
        /// <param name="columnName"></param>
        /// <param name="canContainRepeat">结果列表中允许包含重复的值</param>
        /// <returns></returns>
        public static List<string> GetColumnValList(DataRowCollection rowList, string columnName, bool canContainRepeat = true)
        {
            // Missing columns and empty values are both skipped, since GetColumnVal returns "" for
            // either.
            if (rowList == null || rowList.Count == 0 || string.IsNullOrEmpty(columnName))
                return new List<string>();

            string val = string.Empty;
            List<string> list = new List<string>();
            foreach (DataRow dr in rowList)
            {
                val = GetColumnVal(dr, columnName);
                if (string.IsNullOrEmpty(val))
                    continue;

                // With canContainRepeat false, first occurrences win: values a, b, a, c give [a,
                // b, c]. Each check scans the list built so far.
                if (!canContainRepeat)
                {
                    //不允许重复
                    if (list.Contains(val))
                        continue;
                }
                list.Add(val);
            }
            return list;
        }

        /// <summary>
        /// 获取某一列的值为另一列的值去重处理后的数据集合
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dvSortStr"></param>
        /// <param name="distinct">是否去掉重复行</param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public static DataTable GetDataTableByTargetColumn(DataTable dt, string dvSortStr, bool distinct, params string[] columns)
        {
            // Setting Sort changes the table's shared DefaultView, so the sort stays in force for
            // later readers of DefaultView such as GetColumnValList. A null table throws here.
            DataView dv = dt.DefaultView;
            if (!string.IsNullOrEmpty(dvSortStr))
                dv.Sort = dvSortStr;

            // With distinct true, ToTable keeps one row per distinct combination of the listed
            // columns. An unknown column name throws.
            return dv.ToTable(distinct, columns);
        }

        /// <summary>
        /// 获取某一列的值，按照指定分割符 拼接 而成的文本
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="columnName"></param>
        /// <param name="splitStr"></param>
        /// <returns></returns>
        public static string GetColumnValJoin(DataTable dt, string columnName, bool distinct, string splitStr = ",")
        {
            // With distinct false, the values "a", "b", "a" and splitStr "," give "a,b,a"; with
            // distinct true they give "a,b".
            List<string> colValList = GetColumnValList(dt, columnName, distinct);
            if (colValList == null || colValList.Count == 0)
                return "";

            return String.Join(splitStr, colValList);
        }

        /// <summary>
        /// 返回符合条件的第一条记录
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filterStr"></param>
        /// <returns></returns>
        public static DataRow GetFirstRow(DataTable dt, string filterStr)
        {
            DataRow[] rows = null;

            GetRowCount(dt, filterStr, out rows);
            // rows is null for a null or empty table and empty when nothing matches; both cases
            // return null. The first entry follows DataTable.Select's result order.
            if (rows == null || rows.Length == 0)
                return null;

            return rows[0];
        }

        /// <summary>
        /// 返回符合条件的最后一条记录
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filterStr"></param>
        /// <returns></returns>
        public static DataRow GetLastRow(DataTable dt, string filterStr)
        {
            DataRow[] rows = null;

            GetRowCount(dt, filterStr, out rows);
            if (rows == null || rows.Length == 0)
                return null;

            // Takes the last entry in Select's result order; for example, 3 matching rows give
            // rows[2].
            return rows[rows.Length - 1];
        }

        /// <summary>
        /// dt列值转换成wherestr格式
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="columnName"></param>
        /// <param name="distinct"></param>
        /// <returns></returns>
        public static string ToWhereStr(DataTable dt, string columnName, bool distinct)
        {
            // The list is formatted by UtilForList.ToWhereStr, so the shape of the final text is
            // decided there.
            List<string> list = GetColumnValList(dt, columnName, distinct);
            return UtilForList.ToWhereStr(list);
        }

        /// <summary>
        /// 根据条件获取datatable，如果不存在获取空
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filterStr"></param>
        /// <param name="sortColumn"></param>
        /// <param name="sortType"></param>
        /// <returns></returns>
        public static DataTable GetDataTableSort(DataTable dt, string filterStr, string sortColumn, SortType? sortType = SortType.Desc)
        { 

            // GetDataView returns null for a null or empty table or for a bad filter or sort. The
            // clone keeps the columns with no rows so callers still get a schema, or the result is
            // null when dt is null.
            DataView dv = UtilForDataView.GetDataView(dt, filterStr, sortColumn, sortType);
            if (dv == null)
                return dt == null ? null : dt.Clone();
            // ToTable copies only the rows visible through the filter, in the view's sort order.
            return dv.ToTable();
        }

        public static DataTable GetDataTableSort(DataTable dt, string sortColumn, SortType? sortType = SortType.Desc)
        {
            // An empty table gives the empty clone, and a null table throws before this point.
            DataTable dtRet = dt.Clone();
            if (dt.Rows.Count == 0)
                return dtRet;

            // A null sortType falls to the descending branch, whereas GetDataView treats null as
            // ascending.
            if (sortType == SortType.Asc)
                dtRet = dt.Rows.Cast<DataRow>().OrderBy(r => r[sortColumn]).CopyToDataTable();
            else
                dtRet = dt.Rows.Cast<DataRow>().OrderByDescending(r => r[sortColumn]).CopyToDataTable();

            return dtRet;
        }

        /// <summary>
        /// 获取前几行
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="topRowCount"></param>
        /// <returns></returns>
        public static DataTable GetDataTableTopRow(DataTable dt, int topRowCount)
        {
            // A null or row-less table is returned as given rather than cloned.
            if (IsNullOrEmpty(dt))
                return dt;
             
            DataTable newDt = dt.Clone();

            // "1=1" matches every row, so rows holds the whole table in Select's order.
            DataRow[] rows = dt.Select("1=1");
            // Stops at whichever limit is smaller. With 5 rows, topRowCount 3 gives 3 rows and 8
            // gives all 5; 0 or a negative count gives an empty clone.
            for (int i = 0; i < topRowCount && i < rows.Length; i++)
            {
                // ImportRow copies the values and row state into the clone, leaving the source
                // table unchanged.
                newDt.ImportRow(rows[i]);
            }

            return newDt;
        }

        #endregion

        #region GroupBy方法

        /// <summary>
        /// 自实现group by
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDataTableGroupBy(DataTable dt, string groupByColumnName)
        {
            // Any failure, such as a null table, a missing column or a column whose values are not
            // strings, ends in the catch and returns null.
            try
            {
                DataTable newDt = new DataTable();
                newDt.Columns.Add(groupByColumnName, typeof(string));
                newDt.Columns.Add("Count", typeof(int));
                DataRow newRow = null;

                // Rows are grouped by the string value of the column, and each group becomes one
                // output row holding that value and the group's row count.
                var list = dt.AsEnumerable().GroupBy(t => new GroupKey<string>(t.Field<string>(groupByColumnName))).
                    Select(m => new CountReduce<string, int>(m.Key.t1, m.Count()));

                foreach (var item in list.ToList())
                {
                    newRow = newDt.NewRow();
                    newRow[groupByColumnName] = item.Name;
                    newRow["Count"] = item.RowCount;
                    newDt.Rows.Add(newRow);
                }

                return newDt;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 内置自带Linq方式实现Group By
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="groupByColumnName"></param>
        /// <returns></returns>
        public static DataTable GetDataTableGroupByLinq(DataTable dt, string groupByColumnName)
        {
            try
            {
                DataTable newDt = new DataTable();
                newDt.Columns.Add(groupByColumnName, typeof(string));
                newDt.Columns.Add("Count", typeof(int));
                DataRow newRow = null;

                // Grouping on ToString of the cell lets non-string columns work. A DBNull cell
                // becomes "", so null values form their own group under the empty key.
                var list = from dr in dt.Rows.Cast<DataRow>()
                           group dr by dr[groupByColumnName].ToString() into p
                           select p;

                // Groups come out in the order their keys first appear; for example, values x, y,
                // x give (x, 2) and then (y, 1).
                foreach (var item in list)
                {
                    newRow = newDt.NewRow();
                    newRow[groupByColumnName] = item.Key;
                    newRow["Count"] = item.Count();
                    newDt.Rows.Add(newRow);
                }

                return newDt;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region Create方法

        /// <summary>
        /// xmlFilePath为类似1.xml
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static DataTable GetDataTable(string xmlFilePath, string tableName = "table0")
        {
            try
            {
                // Every failure path returns null, including a file that exists but has empty text
                // or fails to parse.
                if (string.IsNullOrEmpty(xmlFilePath))
                    return null;

                // The whole file is read once just to test for empty text, then read again by
                // ReadXml.
                if (!File.Exists(xmlFilePath) || string.IsNullOrEmpty(File.ReadAllText(xmlFilePath)))
                    return null;

                DataSet ds = new DataSet();
                // ReadXml may create several tables. Only the first is kept, renamed to tableName,
                // and it stays attached to ds.
                ds.ReadXml(xmlFilePath);
                if (!UtilForDataSet.IsNullOrEmpty(ds))
                {
                    ds.Tables[0].TableName = tableName;
                    return ds.Tables[0];
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static DataTable GetDataTable(DataTable dt, string filterStr, string sortColumnStr)
        {
            try
            {
                // A null table returns null, and an empty one is returned as is.
                if (IsNullOrEmpty(dt))
                    return dt;

                // A bad filter or sort expression ends up in the catch, which returns an
                // empty clone with the same columns.
                DataRow[] drList = dt.Select(filterStr, sortColumnStr);
                // No matching rows yields an empty clone. Otherwise UtilForDataRow.ToDataTable
                // builds the result from the matched rows in the given sort order.
                if (UtilForDataRow.IsNullOrEmpty(drList))
                    return dt.Clone();
                else
                    return UtilForDataRow.ToDataTable(drList);
            }
            catch (Exception)
            {

                return dt.Clone();
            }
        }

        /// <summary>
        /// 获取dataview对象，sortType可为空
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filterStr"></param>
        /// <param name="sortColumn"></param>
        /// <param name="sortType"></param>
        /// <param name="columnNameList"></param>
        /// <returns></returns>
        public static DataTable GetDataTable(DataTable dt, string filterStr, string sortColumn, List<string> columnNameList, SortType? sortType = SortType.Desc)
        {
            try
            {
                // Same early return as the overload above: null stays null and an empty table
                // comes back unchanged.
                if (IsNullOrEmpty(dt))
                    return dt;
                // GetDataView returns null on a bad expression, which gives an empty clone
                // with the same columns.
                DataView dv = UtilForDataView.GetDataView(dt, filterStr, sortColumn, sortType);
                if (dv == null)
                    return dt.Clone();

                // With no column list, every column is kept. Otherwise only the listed columns are
                // kept, in list order, and duplicate rows stay because distinct is false.
                if (RENBEDOR.Service.CommonUtil.UtilForList.IsNullOrEmpty(columnNameList))
                    return dv.ToTable();
                else
                    return dv.ToTable(false, columnNameList.ToArray());
            }
            catch (Exception)
            {
                // A failure here, such as an unknown name in columnNameList, returns the original
                // unfiltered table rather than an empty clone.
                return dt;
            }
        }
       
        #endregion

        #region 返回dictionary

        /// <summary>
        /// Passes its arguments straight to UtilForDictionary.GetDicByDataTableNull.
        /// </summary>
        public static Dictionary<string, string> GetDicByDataTableNull(DataTable dt, List<string> skipColNameList = null)
        {
            return RENBEDOR.Service.CommonUtil.UtilForDictionary.GetDicByDataTableNull(dt, skipColNameList);
        }
        
        /// <summary>
        /// 将datatable的行数据转换为dictionary
        /// </summary>
        /// <param name="row"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="skipColNameList"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetDicByDataRow(DataRow row, bool skipNullValue = true, List<string> skipColNameList = null)
        {
            // Passes its arguments straight to UtilForDictionary.GetDicByDataRow.
            return RENBEDOR.Service.CommonUtil.UtilForDictionary.GetDicByDataRow(row, skipNullValue, skipColNameList);
        }

        /// <summary>
        /// 将datatable的行数据转换为dictionary
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="rowIndex"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="skipColNameList"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetDicByDataTable(DataTable dt, int rowIndex = 0, bool skipNullValue = true, List<string> skipColNameList = null)
        { 
            // Passes its arguments straight to UtilForDictionary.GetDicByDataTable; rowIndex
            // defaults to 0.
            return RENBEDOR.Service.CommonUtil.UtilForDictionary.GetDicByDataTable(dt, rowIndex, skipNullValue, skipColNameList);
        }

        #endregion 
    }
}
