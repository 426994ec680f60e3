/*
 * Reads cell values from WinForms grid rows by column name and turns any failed lookup or
 * conversion into a default instead of an exception. The single-cell readers feed the list
 * builders. Those collect the non-empty text of one column across either all rows or only the
 * selected rows.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForDataGridView
    {
        /// <summary>
        /// 导出 列的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static string GetColumnVal(DataGridViewRow row, string columnName)
        {
            // An unknown column name or a null row throws inside the try, so the caller gets ""
            // instead. The cell value itself is converted by UtilForParse.ToString.
            try
            {
                return RENBEDOR.Service.CommonUtil.UtilForParse.ToString(row.Cells[columnName].Value);
            }
            catch (System.Exception)
            {
                return "";
            }
        }

        public static int GetColumnValInt(DataGridViewRow row, string columnName)
        {
            // Works like GetColumnVal, except that any failure gives 0.
            try
            {
                return RENBEDOR.Service.CommonUtil.UtilForParse.ToInt(row.Cells[columnName].Value);
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        public static List<string> GetColumnValList(DataGridViewRowCollection rowList, string columnName)
        {
            if (rowList == null || rowList.Count == 0 || string.IsNullOrEmpty(columnName))
                return new List<string>();

            string val = string.Empty;
            List<string> list = new List<string>();
            foreach (DataGridViewRow dr in rowList)
            {
                val = GetColumnVal(dr, columnName);
                // Empty results are dropped, so a missing column yields an empty list and the list
                // can be shorter than the row count. Duplicate values are kept.
                if (string.IsNullOrEmpty(val))
                    continue;

                list.Add(val);
            }
            return list;
        }

        /// <summary>
        /// Same as the overload above, but it walks only the grid's selected rows.
        /// </summary>
        public static List<string> GetColumnValList(DataGridViewSelectedRowCollection rowList, string columnName)
        {
            if (rowList == null || rowList.Count == 0 || string.IsNullOrEmpty(columnName))
                return new List<string>();

            string val = string.Empty;
            List<string> list = new List<string>();
            foreach (DataGridViewRow dr in rowList)
            {
                val = GetColumnVal(dr, columnName);
                if (string.IsNullOrEmpty(val))
                    continue;

                list.Add(val);
            }
            return list;
        }
    }
}
