/*
 * Lists the table names of one MySQL schema, sorted by name. The schema comes from
 * DbEntry.GetDatabaseName for the connection name, and the query runs through DbHelperService.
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
    internal class MysqlStruct : IStructImp
    {
        /// <summary>
        /// 获取表信息集合
        /// </summary>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public override DataTable GetTableList(string connName, string connString)
        {
            string filedStr = "table_name";
            string dbName = DbEntry.GetDatabaseName(connName, "");
            // table_name is aliased to name, so the single result column has the same name as the
            // name column in SQLiteStruct's sqlite_master rows.
            string sql = string.Format(@"select {0} as name from information_schema.tables where table_schema = '{1}' order by {0}", filedStr, dbName);
            return DbHelperService.GetInstance().GetDataTable(sql, connName);
        }
    }
}
