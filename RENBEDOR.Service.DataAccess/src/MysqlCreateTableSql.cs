/*
 * Lists rows from information_schema.tables in the current schema, database(), that match a
 * caller-supplied filter. The filter first goes through UtilForWhereStr.GetWhereStr, and the query
 * runs through the shared DbHelperService instance.
 */
using RENBEDOR.Service.CommonUtil;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 获取Mysql建表语句
    /// </summary>
    internal class MysqlCreateTableSql : ICreateTableSqlImp
    {
        /// <summary>
        /// 查询建表语句
        /// </summary>
        /// <param name="whereStr"></param>
        /// <param name="connName"></param>
        /// <returns></returns>
        private DataTable GetCreateTableSQL(string whereStr, string connName)
        {
            whereStr = UtilForWhereStr.GetWhereStr(whereStr, false);

            // The parentheses keep a filter such as "a or b" from escaping the schema test, which
            // would otherwise read "schema and a or b".
            string sql = string.Format(@"select * from information_schema.tables where table_schema = database() and ({0})", whereStr);
            return DbHelperService.GetInstance().GetDataTable(sql, connName);
        }
    }
}
