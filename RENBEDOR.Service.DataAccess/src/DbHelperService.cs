/*
 * Runs SQL against whichever provider DbFactory picks for the connection name. Each method returns
 * early on empty input without touching the database. Otherwise it resolves the connection name
 * once and forwards to the provider's DB helper, along with the optional explicit connection
 * string.
 */
using System.Collections.Generic;
using System.Data;
using RENBEDOR.Service.CommonUtil;


namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// Callers get the instance through GetInstance. The class has no fields, so that instance
    /// carries no state between calls.
    /// </summary>
    internal class DbHelperService
    {
        public static DbHelperService GetInstance()
        {
            return UtilForSingletonT<DbHelperService>.Instance;
        }
        /// <summary>
        /// 执行parm.SQL 
        /// </summary>
        /// <returns></returns>
       
        public int ExecuteNonQuery(string sql, string connName = "", string connString = null)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }
            connName = DbFactory.GetConnName(connName);
            // The resolved name is passed on, not the caller's possibly empty one, so the helper
            // works with the same connection that selected it.
            return DbFactory.GetDBHelper(connName).ExecuteNonQuery(sql, connName, connString);
        }
        /// <summary>
        /// 批量执行parm.SQL 
        /// </summary>
        /// <returns></returns>
       
        public int ExecuteNonQueryBulk(List<string> sqlList, string connName = "", string connString = null)
        {
            // A null or empty list returns 0 affected rows rather than running an empty batch.
            if (sqlList == null || sqlList.Count == 0)
            {
                return 0;
            }
            connName = DbFactory.GetConnName(connName);
            return DbFactory.GetDBHelper(connName).ExecuteNonQueryBulk(sqlList, connName, connString);
        }

        /// <summary>
        /// 获取DataTable结果集
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataTable(string sql, string connName = "", string connString = null)
        {
            if (string.IsNullOrEmpty(sql))
            {
                // Returns null rather than an empty table; ICountImp and IExistImp both check for
                // this null.
                return null;
            }
            connName = DbFactory.GetConnName(connName);
            return DbFactory.GetDBHelper(connName).GetDataTable(sql, connName, connString);
        }

        /// <summary>
        /// 获取DataSet结果集
        /// </summary>
        /// <returns></returns>
        public DataSet GetDataSet(string sqls, string connName = "", string connString = null)
        {
            // The sqls string is passed whole, as a single string, to the helper's GetDataSet.
            if (string.IsNullOrEmpty(sqls))
            {
                return null;
            }
            connName = DbFactory.GetConnName(connName);
            return DbFactory.GetDBHelper(connName).GetDataSet(sqls, connName, connString);
        }
    }
}
