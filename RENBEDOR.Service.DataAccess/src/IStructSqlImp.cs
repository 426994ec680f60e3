/*
 * Returns a table's structure by asking GetTableStructSql for database-specific SQL and running
 * that text through DbHelperService. Here the SQL method returns null, so an override of it
 * supplies the actual query.
 */
using RENBEDOR.Core.Common;
using System.Data;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 操作表结构的sql
    /// </summary>
    internal class IStructSqlImp : IStructSql
    {
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static IStructSqlImp GetInstance()
        {
            return UtilForSingletonT<IStructSqlImp>.Instance;
        }



        /// <summary>
        /// 获取表的sql
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public virtual string GetTableStructSql(string tableName,string connName, string connString)
        {
            // Null in this class. GetTableStruct passes whatever this returns to GetDataTable
            // unchecked.
            return null;
        }

        /// <summary>
        /// 获取表
        ///     不同的数据库效果有点区别
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public virtual DataTable GetTableStruct(string tableName, string connName, string connString)
        {
            // tableName is used only to build the SQL; the query itself comes entirely from
            // GetTableStructSql.
            string sql = GetTableStructSql(tableName, connName, connString);
            return DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
        }
    }
}
