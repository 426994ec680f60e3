/*
 * Reads a table's columns from the SQL Server catalog and reshapes them into a string table with
 * ColumnName, ColumnType, ColumnLength and IsNull columns, the shape that the alter-column and
 * create-table builders read. GetTableStruct builds its query with GetTableStructSql and runs it
 * through DbEntry.
 */
using System;
using System.Data;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// SqlServer 结构查询语句
    /// </summary>
    internal class SqlServerStructSql: IStructSqlImp
    {
        public override string GetTableStructSql(string tableName, string connName, string connString)
        {
            // An empty name gives a null query.
            if (string.IsNullOrEmpty(tableName))
            {
                return null;
            }

            // Joining on xusertype gives each column's own type name. syscolumns.length is in
            // bytes, so nvarchar(50) reports 100. isnullable 0 or 1 becomes the text not null or
            // null.
            string sqlStr = string.Format("select syscolumns.name as ColumnName,systypes.name as ColumnType," +
                "syscolumns.length as ColumnLength,case syscolumns.isnullable " +
                " when '0' then 'not null' when '1' then 'null' end as IsNull " +
                "from syscolumns, systypes " +
                "  where syscolumns.xusertype = systypes.xusertype " +
                " and syscolumns.id = object_id('{0}')", tableName.Replace("'", "''"));
            return sqlStr;
        }

        public override DataTable GetTableStruct(string tableName, string connName, string connString)
        {
            string sqlStr = GetTableStructSql(tableName, connName, connString);
            DataTable dtTemp = DbEntry.GetDataTable(sqlStr, connName, connString);
            // A null or empty result returns null, which the column and table builders turn into
            // empty output.
            if (RENBEDOR.Service.CommonUtil.UtilForDataTable.IsNullOrEmpty(dtTemp))
            {
                return null;
            }

            DataTable dt = new DataTable();
            dt.Columns.Add("ColumnName", typeof(string));
            dt.Columns.Add("ColumnType", typeof(string));
            dt.Columns.Add("ColumnLength", typeof(string));
            dt.Columns.Add("IsNull", typeof(string));

            DataRow row = null;
            string columnType = string.Empty;
            string columnLength = string.Empty;
            foreach (DataRow item in dtTemp.Rows)
            {
                row = dt.NewRow();
                columnType = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(item, "ColumnType");
                columnLength = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(item, "ColumnLength");
                // A type name containing max, or a length of -1, marks a (max) column. Every such
                // column, whatever its base type, is stored as nvarchar(max) with an empty length.
                // Other columns keep their type and length text.
                if (columnType.Contains("max") || columnType.Contains("MAX") || columnType.Contains("Max")
                    || columnLength.Equals("-1"))
                {
                    row["ColumnType"] = "nvarchar(max)";
                    row["ColumnLength"] = "";
                }
                else
                {
                    row["ColumnType"] = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(item, "ColumnType");
                    row["ColumnLength"] = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(item, "ColumnLength");
                }

                row["ColumnName"] = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(item, "ColumnName");
                row["IsNull"] = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(item, "IsNull");
                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
