/*
 * Builds a SQLite query that returns at most a given number of rows, using LIMIT with an offset.
 */
using System.Linq;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// Top查询对象
    /// <para>日期：2021-04-30</para>
    /// </summary>
    internal class SQLiteTop : ITopImp
    {
        public override string GetTopSqlBy(string tableName, int topCount, string showColNameStr,
             string whereStr, string orderByStr, string connName, string connString)
        {
            if (string.IsNullOrEmpty(whereStr)) { whereStr = "1=1"; }
            showColNameStr = string.IsNullOrEmpty(showColNameStr) ? "*" : showColNameStr;

            // "limit 0,n" means skip 0 rows and take n; for table t with 10 rows and no filter
            // this gives "select * from t where 1=1  limit 0,10".
            return string.Format("select {4} from {0} where {2} {3} limit 0,{1}", tableName, topCount, whereStr, orderByStr, showColNameStr);
        }
    }
}
