/*
 * Rebuilds SQLite CREATE TABLE statements for named tables from the sql column of sqlite_master
 * rows. The rows come from the struct instance's GetTableList, and each matching table's stored
 * statement is appended, followed by a semicolon and a blank line.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 获取SQLiteDB建表语句
    /// </summary>
    internal class SQLiteCreateTableSql : ICreateTableSqlImp
    {
        /// <summary>
        /// 获取建表语句
        /// </summary>
        /// <param name="tableNameList">表名列表</param>
        /// <param name="appendExistStr">是否追加存在语句</param>
        public override string GetCreateTableSql(List<string> tableNameList, bool appendExistStr, string connName, string connString)
        {
            // Returns null when no table names are given or no table information can be read.
            if (tableNameList == null || tableNameList.Count == 0) { return null; }

            DataTable tableInfoList = DbFactory.GetStructInstance(connName).GetTableList(connName, connString);
            if (RENBEDOR.Service.CommonUtil.UtilForDataTable.IsNullOrEmpty(tableInfoList)) { return null; }

            StringBuilder sb = new StringBuilder();
            string selectSql = "";
            string createTableSql = "";
            DataRow[] rows = null;
            for (int i = 0; i < tableNameList.Count; i++)
            {
                selectSql = string.Format("name like '{0}'", tableNameList[i]);
                // The DataTable filter has no wildcard, so each name must match a row's name
                // column; names with no match or an empty stored statement are skipped.
                rows = tableInfoList.Select(selectSql);
                if (rows == null || rows.Length == 0) { continue; }
                createTableSql = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(rows[0], "sql");
                if (string.IsNullOrEmpty(createTableSql)) { continue; }
                // Two tables give "CREATE TABLE a(...);" and "CREATE TABLE b(...);", each followed
                // by a blank line; if none match, the result is an empty string rather than null.
                sb.AppendFormat("{0};\r\n\r\n", createTableSql);
            }
            return sb.ToString();
        }
    }
}
