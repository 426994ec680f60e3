/*
 * Reads Oracle's user_tables, the tables owned by the connected user, filtered by a caller
 * condition and sorted by table_name. The condition passes through UtilForWhereStr.GetWhereStr and
 * the query runs through DbHelperService.
 */
using RENBEDOR.Service.CommonUtil;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 获取OracleDB建表语句
    /// </summary>
    internal class OracleCreateTableSql : ICreateTableSqlImp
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

            // The filter is inserted without surrounding parentheses, so it becomes the whole
            // WHERE clause.
            string sql = string.Format(@"select * from user_tables where {0} order by table_name", whereStr);
            return DbHelperService.GetInstance().GetDataTable(sql, connName);
        }
    }
}
