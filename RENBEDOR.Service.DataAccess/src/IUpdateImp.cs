/*
 * Runs UPDATE statements through DbHelperService in several forms: as raw SQL, as a column-value
 * dictionary with a where string, as a dictionary with one key column and value, or as a generic
 * object. Each path returns 0 without touching the database when a required input is missing, or
 * when the generated set, where or full SQL text comes out empty. Otherwise it returns
 * ExecuteNonQuery's result. UpdateByKey only builds a where string and then hands everything to
 * UpdateByDic, so it inherits all of UpdateByDic's checks.
 */
using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Core.Common;
namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 操作数据表的修改
    /// </summary>
    internal class IUpdateImp : IUpdate
    {

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static IUpdateImp GetInstance()
        {
            return UtilForSingletonT<IUpdateImp>.Instance;
        }
        /// <summary>
        /// 更新表
        /// --
        /// 可以传入带参数的sql语句
        /// 例如：Update xxx set xxxxx=@xxx（注：@xxx是Sqlserver的模式写法，其他数据库模式不一定）
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public int Update(string sql, string connName, string connString)
        {

            // A null or empty statement returns 0 instead of reaching the database.
            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }

            return DbHelperService.GetInstance().ExecuteNonQuery(sql, connName, connString);
        }

        //###############################

        /// <summary>
        /// 更新一个对象
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="dic">要更新的列名和值的字典</param>
        /// <param name="whereStr">拼接whereStr的语句（传入null则表示拼接空）</param>
        /// <param name="skipColumnNameList">跳过的字段名称（为null则不跳过）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public int UpdateByDic(string tableName, Dictionary<string, string> dic, string whereStr, List<string> skipColumnNameList, string connName, string connString)
        {
            // An empty where string is refused. This path never issues an update without a
            // condition, which would touch every row.
            if (dic == null || dic.Count == 0 || string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(whereStr))
            {
                return 0;
            }
            // skipNullValue is fixed to false here, so dictionary entries with null values are
            // still placed in the set clause. Only columns named in skipColumnNameList are left
            // out.
            string setStr = UtilForUpdateSQL.GetUpdateSetStrByDic(dic, false, skipColumnNameList);
            if (string.IsNullOrEmpty(setStr))
            {
                return 0;
            }

            // Normalizes the condition without a leading "and", so it can follow "where" directly.
            string realWhereStr = UtilForWhereStr.GetWhereStr(whereStr, false);
            // If normalization leaves no real condition, the update is dropped, even though the
            // raw whereStr passed the earlier empty check.
            if (UtilForWhereStr.IsNullWhereStr(realWhereStr))
            {
                return 0;
            }
            //更新语句
            string updateSql = string.Format(@"update {0} set {1} where {2}", tableName, setStr, realWhereStr);

            // Example: tableName "T_USER" with realWhereStr "id=1" sends "update T_USER set
            // <setStr> where id=1". The table name is inserted unquoted.
            return DbHelperService.GetInstance().ExecuteNonQuery(updateSql, connName, connString);
        }

        /// <summary>
        /// 更新对象（传入键名称和键对应的字）
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="dic">要更新的列名和值的字典</param>
        /// <param name="keyColumnName">
        /// 如果传入的key对应的值为数字，则会以=来拼接whereStr，比如{ id = 2}，则得到whereStr语句为:id=2
        /// 如果传入的key对应的值为字符串，则会以like来拼接whereStr，比如{ userName = 'test'}，则得到whereStr语句为:userName like '%test%'（仅限于sqlserver数据库会加上%？）
        /// </param>
        /// <param name="keyColumnVal">与keyColumnName希望组成的值</param>
        /// <param name="skipColumnNameList">跳过的字段名称（为null则不跳过）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public int UpdateByKey(string tableName, Dictionary<string, string> dic, string keyColumnName, string keyColumnVal, List<string> skipColumnNameList, string connName, string connString)
        {

            // tableName and keyColumnVal are not checked here. UpdateByDic rejects an empty table
            // name, and its where-string checks then apply to whatever this builds.
            if (dic == null || dic.Count == 0 || string.IsNullOrEmpty(keyColumnName))
            {
                return 0;
            }


            // Built without a leading "and" so it can be passed to UpdateByDic as a plain
            // condition.
            string whereStr = UtilForWhereStr.GetWhereStrByKey(keyColumnName, keyColumnVal, false);
            return this.UpdateByDic(tableName, dic, whereStr, skipColumnNameList, connName, connString);
        }

        //###############################

        /// <summary>
        /// 更新对象（传入泛型对象）
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">类型genetic</param>
        /// <param name="keyColumnName">用来组装whereStr的键名称</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="skipColumnNameList">跳过的属性名称（为null则不跳过）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public int Update<T>(T t, string keyColumnName, bool skipNullValue, List<string> skipColumnNameList, string connName, string connString) where T : class, new()
        {
            // Without a key column no where clause can be formed from the object, so nothing is
            // run.
            if (string.IsNullOrEmpty(keyColumnName))
            {
                return 0;
            }
            // The table name, set clause and where clause all come from the object and the key
            // column. No table name is passed in.
            string sql = UtilForUpdateSQL.GetUpdateSQLByObj<T>(t, keyColumnName, skipNullValue, skipColumnNameList);

            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }

            return DbHelperService.GetInstance().ExecuteNonQuery(sql, connName, connString);
        }

        /// <summary>
        /// 更新对象（传入泛型对象和whereStr）
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">类型genetic</param>
        /// <param name="whereStr">where条件（传入null则表示不拼接whereStr语句）</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="skipColumnNameList">跳过的属性名称（为null则不跳过）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public int Update<T>(T t, bool skipNullValue, string whereStr, List<string> skipColumnNameList, string connName, string connString) where T : class, new()
        {
            // This overload puts bool before string, which separates it from the key-column
            // overload with the same parameter count. An empty whereStr returns 0 here, so no
            // unconditioned update is run.
            if (string.IsNullOrEmpty(whereStr))
            {
                return 0;
            }
            // The caller's whereStr goes to UtilForUpdateSQL as given. An empty generated
            // statement is caught by the next check.
            string sql = UtilForUpdateSQL.GetUpdateSQLByObj<T>(t, skipNullValue, whereStr, skipColumnNameList);

            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }

            return DbHelperService.GetInstance().ExecuteNonQuery(sql, connName, connString);
        }
    }
}
