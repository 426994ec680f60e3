/*
 * Lists the names of tables owned by the current Oracle user from user_tables, filtered by a
 * caller condition and sorted. The condition goes through UtilForWhereStr.GetWhereStr first, and
 * the query runs through DbHelperService.
 */
using RENBEDOR.Service.CommonUtil;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 结构操作实现对象
    /// <para>日期：2021-04-30</para>
    /// </summary>
    internal class OracleStruct : IStructImp
    {
        /// <summary>
        /// 获取表名列表
        /// </summary>
        /// <returns></returns>
        private DataTable GetTableNameList(string whereStr, string connName)
        {
            whereStr = UtilForWhereStr.GetWhereStr(whereStr, false);
            string filedStr = "table_name";
            // The single result column is aliased tableName; the condition becomes the entire
            // WHERE clause.
            string sql = string.Format(@"select {0} as tableName from user_tables where {1} order by {0}", filedStr, whereStr);
            return DbHelperService.GetInstance().GetDataTable(sql, connName);
        }
    }
}
