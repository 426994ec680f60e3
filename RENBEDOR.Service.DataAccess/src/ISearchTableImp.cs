using RENBEDOR.Service.CommonUtil;
using System.Collections.Generic;
using System.Data;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 操作数据表或视图的查操作
    /// </summary>
    internal class ISearchTableImp : ISearchTable
    {
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static ISearchTableImp GetInstance()
        {
            // Shared instance from UtilForSingletonT, so there is no per-call state in fields.
            return UtilForSingletonT<ISearchTableImp>.Instance;
        }

        /// <summary>
        /// 传入sql语句查询（获取dataTable）
        ///     例如：查询没个数据库的表。mysql的sql为：select table_name from information_schema.TABLES where table_schema='{0}' || select database() …………………………………………等等，每个数据库的查询表的sql语句都不一样
        /// --
        /// 
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string sql, string connName, string connString = "")
        {

            // The sql is not checked here; it goes straight to the helper. connString defaults to
            // "", which leaves the choice to connName inside the helper.
            return DbHelperService.GetInstance().GetDataTable(sql, connName, connString);

        }

        /// <summary>
        /// 根据表名或视图名查询（获取DataTable）
        /// --
        /// 
        /// </summary>
        /// <param name="tableName">表名称或视图名称，比如：select * from (XXXXX) where ROWNUM=1，那么传入：(XXXXX)即可</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public DataTable GetDataTableByName(string tableName, string whereStr = "", string orderByStr = "", string connName = "", string connString = "")
        {

            // tableName can be a parenthesised subquery, per the parameter docs, because it is
            // placed where a table name would go.
            string sql = ISelectImp.GetInstance().GetSelectSQL(tableName, whereStr, orderByStr);
            return GetDataTable(sql, connName, connString);
        }


        /// <summary>
        /// 传入sql得到dataSet
        ///     例如：传：select * from table1;select * from table2; … 得到dataSet[0]为table1的数据，dataSet[1]为table2的数据
        ///     注！最后必须带：分号
        ///     例如：select * from table1;select * from table2;
        /// --
        /// 
        /// </summary>
        /// <param name="sqls">
        /// 将多个sql组合成的字符串，比如：select * from T_Order;select * from T_Dealer;……
        /// 结果返回的dataSet[0]为第1个表查询结果，dataSet[1]为第2个表查询结果，………………
        /// 注：最后一个必须带上分号
        /// </param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string sqls, string connName, string connString = "")
        {
            return DbHelperService.GetInstance().GetDataSet(sqls, connName, connString);
        }

        /// <summary>
        /// 传入查询列表，得到dataSet
        ///     例如：传入：select * from table1;select * from table2; … 得到dataSet[0]为table1的数据，dataSet[1]为table2的数据
        /// </summary>
        /// <param name="sqlList"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public DataSet GetDataSet(List<string> sqlList, string connName, string connString = "")
        {

            // Returns null, not an empty DataSet, for a null or empty list, so callers must check
            // for null.
            if (sqlList == null || sqlList.Count == 0)
            {
                return null;
            }

            // Items are joined with ";" between them, which leaves no semicolon after the last
            // one.
            string sqls = UtilForList.ToString(sqlList, ";");
            // The extra ";" makes the text end with a semicolon, as the string overload requires.
            // Example: two statements become "s1;s2;".
            return GetDataSet(sqls + ";", connName, connString);//记得加多一个分号
        }


        /// <summary>
        /// 获取一个对象的List（传入条件）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public List<T> GetList<T>(string whereStr = "", string orderByStr = "", string connName = "", string connString = "") where T : class, new()
        {

            // The table name comes from T's mapping, so T must map to a table or view for this to
            // run.
            string tableName = UtilForDbMapper.GetDbTableName<T>();
            return GetListByName<T>(tableName, whereStr, orderByStr, connName, connString);
        }

        /// <summary>
        /// 根据表名或视图名查询（获取List）
        /// --
        /// 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableName"></param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public List<T> GetListByName<T>(string tableName, string whereStr = "", string orderByStr = "", string connName = "", string connString = "") where T : class, new()
        {

            DataTable table = GetDataTableByName(tableName, whereStr, orderByStr, connName, connString);

            // Columns are matched to T's properties by name, so result column names must line up
            // with the property names.
            return UtilForT.ToList<T>(table, true);//对字段名称strip之后再转换
        }


        /// <summary>
        /// 获取一个（传入条件）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public T GetInfo<T>(string whereStr, string orderByStr, string connName, string connString = "") where T : class, new()
        {

            // The full matching result is fetched and only the first row is kept. orderByStr
            // decides which row that is, and without a tight whereStr every row is loaded.
            List<T> list = GetList<T>(whereStr, orderByStr,connName, connString);
            // No rows gives default(T), which is null because T is a class.
            if (list == null || list.Count == 0)
            {
                return default(T);
            }
            return list[0];
        }

        /// <summary>
        /// 根据表名或视图名查询（获取一个）
        /// --
        /// 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableName"></param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public T GetInfoByName<T>(string tableName, string whereStr, string orderByStr, string connName, string connString = "") where T : class, new()
        {

            // Same first-row rule as GetInfo, but against the given table or view name.
            List<T> list = GetListByName<T>(tableName, whereStr, orderByStr, connName, connString);
            // No rows gives null, because T is a class.
            if (list == null || list.Count == 0)
            {
                return default(T);
            }
            return list[0];
        }
    }
}
