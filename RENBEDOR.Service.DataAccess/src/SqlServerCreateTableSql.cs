/*
 * Builds SQL Server create table scripts from each table's current structure, one script per name
 * in list order, optionally wrapped in an if not exists check on sysobjects. For each column it
 * asks whether the column is an identity column and formats it through the column type map chosen
 * by connName. A table whose script fails to build is left out of the output, and the remaining
 * tables are still processed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 获取建表语句
    /// </summary>
    internal class SqlServerCreateTableSql: ICreateTableSqlImp
    {
        public override string GetCreateTableSql(List<string> tableNameList, bool appendExistStr, string connName, string connString)
        {
            // A null or empty list returns null.
            if (tableNameList == null || tableNameList.Count == 0)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            string sql = string.Empty;
            for (int i = 0; i < tableNameList.Count; i++)
            {
                sql = GetCreateTableSqlStrBy(tableNameList[i], appendExistStr, connName, connString);
                if (!string.IsNullOrEmpty(sql))
                {
                    sb.Append(sql);
                }
            }
            return sb.ToString();
        }

        private string GetCreateTableSqlStrBy(string tableName, bool appendExistStr, string connName, string connString)
        {
            // Any exception becomes an empty string, so that table is left out. This includes the
            // exception raised when the structure lookup returns null and the loop reads dt.Rows.
            try
            {
                DataTable dt = DbEntry.GetTableStruct(tableName, null, connName, connString);
                StringBuilder sb = new StringBuilder();
                if (appendExistStr)
                {
                    sb.AppendFormat("if not exists(select * from sysobjects where OBJECTPROPERTY(id, N'IsUserTable') = 1 and name = '{0}')", tableName.Replace("'", "''"));
                    sb.AppendFormat("\r\nbegin\r\n");
                }
                // Example for table T with columns A and B: create table T(, then the A and B
                // lines indented three spaces with a comma after A, then );
                sb.AppendFormat("create table {0}", tableName);
                sb.Append("(");
                sb.Append("\r\n");

                string columnName = "";
                string columnType = "";
                string columnLength = "";
                string isNull = "";
                string joinStr = "";
                string identityStr = "";
                foreach (DataRow item in dt.Rows)
                {
                    columnName = item["ColumnName"].ToString();
                    columnType = item["ColumnType"].ToString();
                    columnLength = item["ColumnLength"].ToString();
                    isNull = item["IsNull"].ToString();

                    // One identity query per column, so a table of n columns costs n extra round
                    // trips.
                    if (DbEntry.IsIdentityColumn(tableName, columnName, connName, connString))
                    {
                        identityStr = "Identity(1,1)";
                    }
                    else
                    {
                        identityStr = "";
                    }
                    joinStr = DbFactory.GetColumnTypeMapInstance(connName).GetColumnJoinStr(columnName, columnType, columnLength,
                        null, identityStr, null, isNull);
                    sb.Append("   ");
                    sb.Append(joinStr);
                    // Rows are compared by reference with the last row of dt.Rows, so every column
                    // but the last gets a trailing comma.
                    if (item != dt.Rows[dt.Rows.Count - 1])
                    {
                        sb.Append(",");
                    }
                    sb.Append("\r\n");
                }
                sb.Append(");\r\n");
                if (appendExistStr)
                {
                    sb.Append("end\r\n");
                }
                sb.Append("\r\n");
                return sb.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
