/*
 * Builds T-SQL scripts that add, alter or drop columns on a SQL Server table, one statement per
 * column name, joined in list order. Add and alter read the table's structure once through
 * DbEntry.GetTableStruct and take each column's type, length and nullability from the matching
 * row, so a name missing from that structure produces nothing. Drop needs no structure. Column
 * definition text comes from the column type map chosen by connName. With appendExistStr each
 * statement is wrapped in an if exists or if not exists block that checks sys.columns.
 */
using RENBEDOR.Core.Common;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace RENBEDOR.Service.DataAccess
{
    internal class SqlServerAlterColumn: IAlterColumnImp
    {
        public override string AddColumn(string tableName, List<string> columnNameList, bool appendExistStr,
            string connName, string connString)
        {
            // A null or empty table name or list returns null rather than an empty string;
            // otherwise the result is empty when no column produced text.
            if (string.IsNullOrEmpty(tableName) || columnNameList == null || columnNameList.Count == 0)
            {
                return null;
            }

            // Read once and shared by every column in the loop instead of one query per column.
            DataTable dt = DbEntry.GetTableStruct(tableName, null, connName, connString);

            StringBuilder sb = new StringBuilder();
            string sql = string.Empty;
            for (int i = 0; i < columnNameList.Count; i++)
            {
                sql = AddColumnBy(dt, tableName, columnNameList[i], appendExistStr, connName, connString);
                if (!string.IsNullOrEmpty(sql))
                {
                    sb.Append(sql);
                }
            }
            return sb.ToString();
        }

        public override string UpdateColumn(string tableName, List<string> columnNameList, bool appendExistStr,
            string connName, string connString)
        {
            if (string.IsNullOrEmpty(tableName) || columnNameList == null || columnNameList.Count == 0)
            {
                return null;
            }

            DataTable dt = DbEntry.GetTableStruct(tableName, null, connName, connString);

            StringBuilder sb = new StringBuilder();
            string sql = string.Empty;
            for (int i = 0; i < columnNameList.Count; i++)
            {
                sql = UpdateColumnBy(dt, tableName, columnNameList[i], appendExistStr, connName, connString);
                if (!string.IsNullOrEmpty(sql))
                {
                    sb.Append(sql);
                }
            }
            return sb.ToString();
        }

        public override string DeleteColumn(string tableName, List<string> columnNameList, bool appendExistStr,
            string connName, string connString)
        {
            if (string.IsNullOrEmpty(tableName) || columnNameList == null || columnNameList.Count == 0)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            string sql = string.Empty;
            for (int i = 0; i < columnNameList.Count; i++)
            {
                sql = DeleteColumnBy(tableName, columnNameList[i], appendExistStr, connName, connString);
                if (!string.IsNullOrEmpty(sql))
                {
                    sb.Append(sql);
                }
            }
            return sb.ToString();
        }

        private string AddColumnBy(DataTable dtStruct, string tableName, string columnName, bool appendExistStr,
            string connName, string connString)
        {
            // A null or empty structure yields an empty string, which the list methods skip.
            if (dtStruct == null || dtStruct.Rows.Count == 0)
            {
                return "";
            }
            // The name becomes a DataTable.Select filter literal, so single quotes are doubled;
            // the match is against the ColumnName column of the structure table.
            string where = string.Format("ColumnName = '{0}'", columnName.Replace("'", "''"));
            DataRow[] drs = dtStruct.Select(where);
            if (drs == null || drs.Length == 0)
            {
                return "";
            }
            string columnType = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(drs[0], "ColumnType");
            string columnLength = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(drs[0], "ColumnLength");
            string isNull = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(drs[0], "IsNull");

            // An identity column is always written as Identity(1,1), seed 1 and increment 1,
            // whatever its real seed and increment.
            bool isIdentity = DbEntry.IsIdentityColumn(tableName, columnName, connName, connString);
            string identityStr = "";
            if (isIdentity)
            {
                identityStr = "Identity(1,1)";
            }

            string joinStr = DbFactory.GetColumnTypeMapInstance(connName).GetColumnJoinStr(columnName,
                columnType, columnLength, null, identityStr, null, isNull);

            // The table name is inserted as given, without brackets.
            string addStr = string.Format("alter table {0} add {1};", tableName, joinStr);
            if (!appendExistStr)
            {
                return addStr + "\r\n";
            }

            // With the check, table T and column Age give if not exists(select * from sys.columns
            // where [object_id] = object_id('T') and name = 'Age'), then begin, the add statement
            // indented three spaces, and end, each on its own line, followed by a blank line.
            string resultSql = string.Format("if not exists(select * from sys.columns where [object_id] = object_id('{0}') " +
                "and name = '{1}')" + "\r\n" + "begin\r\n", tableName.Replace("'", "''"), columnName.Replace("'", "''"));
            resultSql += "   " + addStr;
            resultSql += "\r\nend\r\n\r\n";
            return resultSql;
        }

        private string UpdateColumnBy(DataTable dtStruct, string tableName, string columnName,
            bool appendExistStr, string connName, string connString)
        {
            if (dtStruct == null || dtStruct.Rows.Count == 0)
            {
                return "";
            }
            string where = string.Format("ColumnName = '{0}'", columnName.Replace("'", "''"));
            DataRow[] drs = dtStruct.Select(where);
            if (drs == null || drs.Length == 0)
            {
                return "";
            }

            string columnType = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(drs[0], "ColumnType");
            string columnLength = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(drs[0], "ColumnLength");
            string isNull = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(drs[0], "IsNull");

            // No identity text is given, since alter column cannot set identity.
            string joinStr = DbFactory.GetColumnTypeMapInstance(connName).GetColumnJoinStr(columnName,
                columnType, columnLength, null, null, null, isNull);

            // Alter column rewrites type, length and nullability from the current structure row;
            // the check below uses if exists, so at run time a missing column is skipped.
            string alterStr = string.Format("alter table {0} alter column {1};", tableName, joinStr);
            if (!appendExistStr)
            {
                return alterStr + "\r\n";
            }

            string resultSql = string.Format("if exists(select * from sys.columns where [object_id] = object_id('{0}') " +
                "and name = '{1}')" + "\r\n" + "begin\r\n", tableName.Replace("'", "''"), columnName.Replace("'", "''"));

            resultSql += "   " + alterStr;
            resultSql += "\r\nend\r\n\r\n";
            return resultSql;
        }

        private string DeleteColumnBy(string tableName, string columnName, bool appendExistStr, string connName, string connString)
        {
            // Only here is the column name bracket-quoted; the table name is still used as given.
            string delStr = string.Format("alter table {0} drop column {1};", tableName, QuoteName(columnName));
            if (!appendExistStr)
            {
                return delStr + "\r\n";
            }

            string resultSql = string.Format("if exists(select * from sys.columns where [object_id] = object_id('{0}') " +
                "and name = '{1}')" + "\r\n" + "begin\r\n", tableName.Replace("'", "''"), columnName.Replace("'", "''"));
            resultSql += "   " + delStr;
            resultSql += "\r\nend\r\n\r\n";
            return resultSql;
        }

        private static string QuoteName(string name)
        {
            // Wraps a name in square brackets and doubles any closing bracket, so a]b becomes
            // [a]]b]; null gives [].
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

    }
}
