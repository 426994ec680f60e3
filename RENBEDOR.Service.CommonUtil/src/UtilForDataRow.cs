/*
 * Extension and static helpers that check DataRow arrays for null or emptiness and copy one or
 * more rows into a new DataTable with the schema of the source row's table. The ToDataTable
 * overloads clone that schema and import each row into it. The ToDataTableBy overloads pass the
 * rows to CopyToDataTable instead.
 */
using System.Data;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// DataRow 工具类
    /// </summary>
    public static class UtilForDataRow
    {
        /// <summary>
        /// 是否为空
        /// </summary>
        public static bool IsNull(this DataRow[] rows)
        {
            // Only null counts here; a zero-length array gives false.
            return rows == null;
        }

        /// <summary>
        /// 是否为空
        /// </summary>
        public static bool IsEmpty(this DataRow[] rows)
        {
            // Delegates to IsNullOrEmpty, so a null array also counts as empty.
            return rows.IsNullOrEmpty();
        }

        #region 是否为空

        /// <summary>
        /// 是否为空
        /// </summary>
        public static bool IsNullOrEmpty(this DataRow[] rows)
        {
            if (rows == null || rows.Length == 0) return true;
            return false;
        }

        #endregion

        #region 转换为 DataTable

        /// <summary>
        /// 转换为 DataTable
        /// </summary>
        public static DataTable ToDataTable(DataRow row)
        {
            if (row == null) return null;

            //尽量 不使用 CopyToDataTable
            var dtNew = row.Table.Clone();
            // Clone copies columns and constraints but no rows, so the table starts empty with the
            // source schema. ImportRow then copies the row's values and its RowState.
            dtNew.ImportRow(row);
            
            return dtNew;
        }

        /// <summary>
        /// 转换为 DataTable
        /// </summary>
        public static DataTable ToDataTable(DataRow[] rows)
        {
            // Null or empty input returns null rather than an empty table, because there is no
            // first row to take a schema from.
            if (rows == null || rows.Length == 0) return null;
            //尽量 不使用 CopyToDataTable
            var dtNew = rows[0].Table.Clone();
            // The schema comes from the first row only, and all rows are imported into that one
            // table in array order.
            foreach (var item in rows)
            {
                dtNew.ImportRow(item);
            }
            return dtNew;
        }

        /// <summary>
        /// 转换为 DataTable
        /// </summary>
        public static DataTable ToDataTableBy(DataRow row)
        {
            return new[] {row}.CopyToDataTable(); 
        }

        /// <summary>
        /// 转换为 DataTable
        /// </summary>
        public static DataTable ToDataTableBy(DataRow[] rows)
        {
            // A null or empty array goes straight to CopyToDataTable, which throws for both
            // instead of returning null as ToDataTable does.
            return rows.CopyToDataTable();
        }
        #endregion
    }
}
