/*
 * Thin wrappers that load XML files into DataTables and into filtered, sorted DataViews through
 * UtilForDataTable and UtilForDataView. Views sort descending unless another SortType is passed.
 */
using System;

using System.Data;

using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.Logic
{
    public class DataSourceBaseService
    {
        #region 创建单例
        private static DataSourceBaseService instance;

        public static DataSourceBaseService GetInstance()
        {
            if (instance == null)
                instance = new DataSourceBaseService();
            return instance;
        }
        #endregion

        #region 初始化
        public DataTable GetDataTable(String xmlFilePath)
        {
            return UtilForDataTable.GetDataTable(xmlFilePath);
        }

        public DataView GetDataView(String xmlFilePath, String rowFilter, String sortColumn, SortType? sortType = SortType.Desc)
        {
            return UtilForDataView.GetDataView(xmlFilePath, rowFilter, sortColumn, sortType);
        }

        public DataView GetDataView(DataTable dt, String rowFilter, String sortColumn, SortType? sortType = SortType.Desc)
        {
            return UtilForDataView.GetDataView(dt, rowFilter, sortColumn, sortType);
        }

        /// <summary>
        /// Gives null for a missing or empty table, otherwise the loaded table as it is.
        /// </summary>
        public DataTable GetDataTable(String xmlFilePath, String columnName, DateType dateType)
        {
            DataTable dataTable = GetDataTable(xmlFilePath);
            try
            {
                if (dataTable == null || dataTable.Rows.Count == 0)
                    return null;

                return dataTable;

            }
            catch (Exception)
            {
                return dataTable;
            }
        }

        #endregion
    }
}
