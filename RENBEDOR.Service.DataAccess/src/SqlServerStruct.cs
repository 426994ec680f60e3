/*
 * Lists the user tables, views, functions and stored procedures of a SQL Server database by
 * reading sysobjects, each list sorted by name, through DbHelperService, so a failed query returns
 * null.
 */
using System.Data;

namespace RENBEDOR.Service.DataAccess
{
    internal class SqlServerStruct: IStructImp
    {
        public override DataTable GetTableList(string connName, string connString)
        {
            // OBJECTPROPERTY IsUserTable = 1 leaves out system tables and views.
            string sql = string.Format("select * from sysobjects where OBJECTPROPERTY(id, N'IsUserTable') = 1 order by name");
            return DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
        }

        public override DataTable GetViewList(string connName, string connString)
        {
            string sql = string.Format("select * from sysobjects where OBJECTPROPERTY(id, N'IsView') = 1 order by name");
            return DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
        }

        public override DataTable GetFunctionList(string connName, string connString)
        {
            // FN, IF and TF select scalar, inline table-valued and multi-statement table-valued
            // functions.
            string sql = string.Format("select * from sysobjects where xtype in (N'FN', N'IF', N'TF') order by name");
            return DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
        }

        public override DataTable GetProcedureList(string connName, string connString)
        {
            // xtype P selects T-SQL stored procedures only.
            string sql = string.Format("select * from sysobjects where xtype = 'P' order by name");
            return DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
        }
    }
}
