/*
 * Answers SQL Server existence questions for columns, user tables, views, functions and stored
 * procedures, and whether a column is an identity column. Each check returns false for an empty
 * name. Otherwise it puts the name into a T-SQL literal with single quotes doubled, runs a catalog
 * query and turns the first row into a bool. The existence checks run through
 * DbHelperService.GetInstance(), whose GetDataTable can return null, so a null or empty result
 * reads as false, the same as a count of zero. No state is kept between calls.
 */
using RENBEDOR.Service.DataAccess;
using System;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// SqlServer 是否存在
    /// </summary>
    internal class SqlServerExist: IExistImp
    {
        public override bool ExistColumn(string tableName, string columnName, string connName, string connString)
        {
            if (string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(columnName))
            {
                return false;
            }
            // object_id resolves the name, so a schema-qualified name such as dbo.Orders works;
            // doubling quotes turns O'Brien into O''Brien so the name stays inside the literal.
            string sql = string.Format("select count(*) as count from sys.columns where [object_id] = object_id('{0}') " +
                "and name = '{1}'", tableName.Replace("'", "''"), columnName.Replace("'", "''"));
            DataTable dt = DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
            if (dt != null && dt.Rows.Count > 0)
            {
                // The count is aliased in the query so it can be read by name here; any positive
                // count means a match.
                int count = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnValInt(dt.Rows[0], "count");
                if (count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public override bool ExistTable(string tableName, string connName, string connString)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                return false;
            }
            // OBJECTPROPERTY IsUserTable = 1 limits the match to user tables, so a view or system
            // table of the same name gives a count of 0.
            string sql = string.Format("select count(*) as count from sysobjects " +
                "where id = object_id('{0}') and OBJECTPROPERTY(id, N'IsUserTable') = 1", tableName.Replace("'", "''"));
            DataTable dt = DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
            if (dt != null && dt.Rows.Count > 0)
            {
                int count = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnValInt(dt.Rows[0], "count");
                if (count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public override bool ExistView(string viewName, string connName, string connString)
        {
            if (string.IsNullOrEmpty(viewName))
            {
                return false;
            }
            // IsView = 1 means a name that resolves to a table gives false here.
            string sql = string.Format("select count(*) as count from sysobjects where id = object_id('{0}') " +
                "and OBJECTPROPERTY(id, N'IsView') = 1", viewName.Replace("'", "''"));
            DataTable dt = DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
            if (dt != null && dt.Rows.Count > 0)
            {
                int count = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnValInt(dt.Rows[0], "count");
                if (count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public override bool ExistFunction(string functionName, string connName, string connString)
        {
            if (string.IsNullOrEmpty(functionName))
            {
                return false;
            }
            // xtype FN, IF and TF are scalar, inline table-valued and multi-statement table-valued
            // functions; other function kinds, such as CLR functions, are not counted.
            string sql = string.Format("select count(*) as count from sysobjects where id = object_id(N'{0}') " +
                "and xtype in (N'FN', N'IF', N'TF')", functionName.Replace("'", "''"));
            DataTable dt = DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
            if (dt != null && dt.Rows.Count > 0)
            {
                int count = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnValInt(dt.Rows[0], "count");
                if (count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public override bool ExistProcedure(string produceName, string connName, string connString)
        {
            if (string.IsNullOrEmpty(produceName))
            {
                return false;
            }
            // Only xtype P, a T-SQL stored procedure, counts.
            string sql = string.Format("select count(*) as count from sysobjects where id = object_id(N'{0}') " +
                "and xtype = 'P'", produceName.Replace("'", "''"));
            DataTable dt = DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
            if (dt != null && dt.Rows.Count > 0)
            {
                int count = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnValInt(dt.Rows[0], "count");
                if (count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public override bool IsIdentityColumn(string tableName, string columnName, string connName, string connString)
        {
            if (string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(columnName))
            {
                return false;
            }

            // COLUMNPROPERTY with IsIdentity gives 1 for an identity column, 0 for another column
            // and NULL when the table or column cannot be resolved.
            string sql = string.Format("select columnproperty(OBJECT_ID('{0}'),'{1}','IsIdentity') as 'IsIdentity'",
                tableName.Replace("'", "''"), columnName.Replace("'", "''"));
            // This query goes through DbEntry rather than DbHelperService; a null or empty table
            // is treated as not identity.
            DataTable dt = DbEntry.GetDataTable(sql, connName, connString);
            if (dt == null || dt.Rows.Count == 0)
            {
                return false;
            }

            string isIdentity = RENBEDOR.Service.CommonUtil.UtilForDataTable.GetColumnVal(dt.Rows[0], "IsIdentity");
            // Only an empty value or exactly "0" counts as false; any other text, such as "1",
            // returns true.
            if (string.IsNullOrEmpty(isIdentity) || isIdentity.Equals("0"))
            {
                return false;
            }

            return true;
        }
    }
}
