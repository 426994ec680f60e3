/*
 * Reads table and view definitions from sqlite_master, one row per object with columns such as
 * name and sql, sorted by name. SQLiteCreateTableSql reads the name and sql columns of the table
 * rows to rebuild CREATE TABLE statements.
 */
using System.Data;
using System.Data.Common;
using System.Linq;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 结构操作实现对象
    /// <para>日期：2021-04-30</para>
    /// </summary>
    internal class SQLiteStruct : IStructImp
    {
        /// <summary>
        /// 获取表信息集合
        /// </summary>
        public override DataTable GetTableList(string connName, string connString)
        {
            // The type = 'table' filter leaves out views, indexes and triggers, which share
            // sqlite_master.
            string sql = string.Format("select * from sqlite_master where type = 'table' order by name");
            return DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
        }

        /// <summary>
        /// 获取视图信息集合
        /// </summary>
        public override DataTable GetViewList(string connName, string connString)
        {
            // Same query as GetTableList but keeps view rows, whose sql column holds the CREATE
            // VIEW text.
            string sql = string.Format("select * from sqlite_master where type = 'view' order by name");
            return DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
        }
    }
}
