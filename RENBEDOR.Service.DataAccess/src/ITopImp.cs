using RENBEDOR.Service.CommonUtil;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 
    /// TOP 查询
    /// </summary>
    internal class ITopImp : ITop
    {
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static ITopImp GetInstance()
        {
            // Shared instance from UtilForSingletonT.
            return UtilForSingletonT<ITopImp>.Instance;
        }


        /// <summary>
        /// 查询最上面的xx行所对应的sql
        ///     不同数据库有点区别
        /// --
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount">行数</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public virtual string GetTopSql(string tableName, int topCount, string whereStr, string orderByStr,string connName, string connString)
        {
            // "*" selects every column. Routing through the string overload keeps one statement
            // format for all callers.
            return GetTopSqlBy(tableName, topCount, "*", whereStr, orderByStr, connName, connString);
        }

        /// <summary>
        /// 查询最上面的xx行所对应的sql
        ///     不同数据库有点区别
        /// --
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount">行数</param>
        /// <param name="showColNameList">要显示的字段名称列表（为null则全部显示）</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public virtual string GetTopSqlBy(string tableName, int topCount, List<string> showColNameList, string whereStr, string orderByStr, string connName, string connString)
        {
            string ctnStr = "*";
            // A null or empty list keeps "*". Otherwise the names are comma-joined, e.g.
            // ["id","name"] gives "id,name".
            if (showColNameList!=null && showColNameList.Count>0)
            {
                ctnStr = string.Join(",", showColNameList);
            }
            return GetTopSqlBy(tableName, topCount, ctnStr, whereStr, orderByStr, connName, connString);
        }

        /// <summary>
        /// 查询最上面的xx行所对应的sql
        ///     不同数据库有点区别
        /// --
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount">行数</param>
        /// <param name="showColNameStr">要显示的字段名称字符串</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public virtual string GetTopSqlBy(string tableName, int topCount, string showColNameStr, string whereStr, string orderByStr, string connName, string connString)
        {
            // An empty condition becomes "1=1" so the fixed "where" keyword in the template still
            // forms a valid statement.
            if (string.IsNullOrEmpty(whereStr))
            {
                whereStr = "1=1";
            }

            // An empty column string falls back to "*", the same default as a null list.
            showColNameStr = string.IsNullOrEmpty(showColNameStr) ? "*" : showColNameStr;

            // Example: ("T_User", 10, "id,name", "", "order by id desc") gives "select top 10
            // id,name from T_User where 1=1 order by id desc". orderByStr and topCount are
            // inserted as given, and a null orderByStr adds nothing.
            return $"select top {topCount} {showColNameStr} from {tableName} where {whereStr} {orderByStr}";

        }

        /// <summary>
        /// 查询最上面的xx行
        ///     Oracle可能会失效
        /// --
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount">行数</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public virtual DataTable GetTop(string tableName, int topCount, string whereStr, string orderByStr, string connName, string connString)
        {
            // GetTopSql is virtual, so a subclass override changes the statement run here.
            string sql = GetTopSql(tableName, topCount, whereStr, orderByStr, connName, connString);
            return DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
        }


        /// <summary>
        /// 查询最上面的xx行
        ///     Oracle可能会失效
        /// --
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount">行数</param>
        /// <param name="showColNameList">要显示的字段名称列表（为null则全部显示）</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public virtual DataTable GetTopBy(string tableName, int topCount, List<string> showColNameList, string whereStr, string orderByStr, string connName, string connString)
        {
            // Builds through the virtual list overload, so column defaults and overrides apply
            // before execution.
            string sql = GetTopSqlBy(tableName, topCount, showColNameList, whereStr, orderByStr, connName, connString);
            return DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
        }


        /// <summary>
        /// 查询最上面的xx行
        ///     Oracle可能会失效
        /// --
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount">行数</param>
        /// <param name="showColNameStr">要显示的字段名称字符串</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public virtual DataTable GetTopBy(string tableName, int topCount, string showColNameStr, string whereStr, string orderByStr, string connName, string connString)
        {
            // Builds through the virtual string overload, then runs the result on the chosen
            // connection.
            string sql = GetTopSqlBy(tableName, topCount, showColNameStr, whereStr, orderByStr, connName, connString);
            return DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
        }

    }
}
