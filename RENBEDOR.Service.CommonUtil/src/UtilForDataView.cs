/*
 * Builds filtered and sorted DataView objects over a DataTable, which is either passed in or
 * loaded from an XML file through UtilForDataTable.GetDataTable. Each builder returns null instead
 * of throwing, both for a null or row-less table and for a bad filter or sort expression. Each
 * call creates a new view, so the table's DefaultView is left alone.
 */
using RENBEDOR.Core.Common;
using System;
using System.Data;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 适用于C#对DataView操作的方法
    /// </summary>
    public static class UtilForDataView
    {
        /// <summary>
        /// 是否DataView为null
        /// </summary>
        /// <param name="dv"></param>
        /// <returns></returns>
        public static bool IsNull(this DataView dv)
        {
            return dv == null;
        }

        public static bool IsEmpty(this DataView dv)
        {
            return IsNullOrEmpty(dv);
        }

        public static bool IsNullOrEmpty(this DataView dv)
        {
            if (IsNull(dv))
                return true;
            else
            {
                // The view is copied into a new table just to count the rows that pass its
                // RowFilter, so a view over a non-empty table can still count as empty.
                DataTable dt = dv.ToTable();
                return RENBEDOR.Service.CommonUtil.UtilForDataTable.IsNullOrEmpty(dt);
            }
        }

        /// <summary>
        /// xml文件路径
        /// </summary>
        /// <param name="xmlFilePath"></param>
        /// <param name="rowFilter"></param>
        /// <param name="sortColumn"></param>
        /// <param name="sortType"></param>
        /// <returns></returns>
        public static DataView GetDataView(string xmlFilePath, string rowFilter, string sortColumn, SortType? sortType = SortType.Desc)
        {
            try
            {

                // The first table read from the XML is renamed "table0" by the default argument. A
                // missing or unreadable file gives a null table, which GetDataView turns into a
                // null view.
                DataTable dt = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetDataTable(xmlFilePath);

                return GetDataView(dt, rowFilter, sortColumn, sortType);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static DataView GetDataView(DataTable dt)
        {
            // No filter and no sort; the Asc value has no effect without a sort column.
            return GetDataView(dt, null, null, SortType.Asc);
        }

        /// <summary>
        /// dataTable
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="rowFilter"></param>
        /// <param name="sortColumn"></param>
        /// <param name="sortType"></param>
        /// <returns></returns>
        public static DataView GetDataView(DataTable dt, string rowFilter, string sortColumn, SortType? sortType = SortType.Desc)
        {
            try
            {
                if (RENBEDOR.Service.CommonUtil.UtilForDataTable.IsNullOrEmpty(dt))
                    return null;

                DataView dv = new DataView(dt);
                // Assigning RowFilter parses the expression at once, so bad syntax throws into the
                // catch below.
                if (!string.IsNullOrEmpty(rowFilter))
                    dv.RowFilter = " " + rowFilter;

                if (!string.IsNullOrEmpty(sortColumn))
                {
                    string sortStr = "asc";
                    // A null sortType sorts ascending, and only Desc sorts descending; for
                    // example, sortColumn "Age" with Desc sets Sort to " Age desc".
                    if (sortType != null && sortType == SortType.Desc)
                        sortStr = "desc";

                    dv.Sort = " " + sortColumn + " " + sortStr;
                }

                return dv;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
