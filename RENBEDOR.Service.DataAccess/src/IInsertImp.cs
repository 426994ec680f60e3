using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 操作数据表的增——插入
    /// </summary>
    internal class IInsertImp : IInsert
    {

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static IInsertImp GetInstance()
        {
            // Every call returns the one shared instance held by UtilForSingletonT, so this class
            // must not keep per-call state in fields.
            return UtilForSingletonT<IInsertImp>.Instance;
        }
        /// <summary>
        /// 插入
        /// --
        /// 可以传入带参数的sql语句
        /// 例如：Update xxx set xxxxx=@xxx（注：@xxx是Sqlserver的模式写法，其他数据库模式不一定）
        /// 
        /// 
        /// 
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public int Insert(string sql, string connName, string connString)
        {
            // A null or empty statement returns 0 without calling the database helper. Callers
            // cannot tell this apart from a statement that matched no rows.
            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }
            // The statement is sent as given. connName and connString are passed through unchanged
            // to choose the connection.
            return DbHelperService.GetInstance().ExecuteNonQuery(sql, connName, connString);
        }

        /// <summary>
        /// 传入字典插入
        ///     会按照字典中的数据进行插入，数据库表中的每个字段必须存在对应的值（可以为空，不可省略）
        /// --
        /// 例如：
        ///         插入一个 T_USER 表中id为1的数据。name为test，age为15岁
        ///         Dictionary<string, string> dic = new Dictionary<string, string>();
        ///         dic.Add("id", "1");
        ///         dic.Add("name", "test");
        ///         dic.Add("age", "15");
        ///         dic.Add("xxxx","");
        ///         dic.Add("xxxx",null);
        ///     则插入数据库中的test是15岁
        /// 
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="dic"></param>
        /// <param name="skipColumnNameList">跳过的字段名称（为null则不跳过）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public int InsertByDic(string tableName, Dictionary<string, string> dic, List<string> skipColumnNameList, string connName, string connString)
        {
            // A null dictionary, an empty dictionary or an empty table name each return 0 before
            // any SQL is built.
            if (dic == null || dic.Count == 0 || string.IsNullOrEmpty(tableName))
            {
                return 0;
            }

            // The third argument is fixed to true here. A null skipColumnNameList means no column
            // is skipped, per the parameter docs.
            string sql = UtilForInsertSQL.GetInsertSQLByDic(dic, tableName, true, skipColumnNameList);

            // An empty statement from the builder returns 0 instead of being executed.
            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }
            return DbHelperService.GetInstance().ExecuteNonQuery(sql, connName, connString);
        }

        /// <summary>
        /// 传入对象插入（对象的属性名称必须和数据库的字段名称一致）
        /// T：类型
        /// --
        /// 1、会按照序列化之后的字典中的数据进行插入，数据库表中的每个字段必须存在对应的值（可以为空，不可省略）。可在skipNullValue中跳过对空值的插入
        /// 
        /// 
        /// 2、支持在t中写入下划线，写入下划线后，会修改真正传入的表名。例如传入的表名为：T_XXX_1和T_XXX_2，那么泛型类型为XXX：
        ///     情况1、skipPostfix = true，也就是跳过后缀的话：传入的表名则要写为T_XXX，其中后缀T_1和T_2会跳过
        ///     情况2、skipPostfix = false，也就是不跳过后缀的话：传入的表名仍然要写为T_XXX。此时注意，因为T_1和T_2是数字，那么泛型类型XXX8必须写为XXX_1或者XXX_2才行(即后缀不跳过，此时泛型类型的必须也要带这个后缀才行)。
        /// 
        /// 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t">要插入的对象（注：值为0的类型会被自动跳过插入）</param>
        /// <param name="skipNullValue">
        /// 会自动跳过值为null的属性或字段（为true则跳过不插入，为false则插入）。如果改为false，则进行插入时，则属于null的话，则插入为空值（允许为空的情况下，插入为空值。不允许为空的，插入会报错）
        /// </param>
        /// <param name="skipColumnNameList">跳过的属性名称（为null则不跳过）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public int Insert<T>(T t, bool skipNullValue, List<string> skipColumnNameList, string connName, string connString) where T : class, new()
        {

            // No table name is passed, so the builder works it out from T. t is not checked here,
            // so a null t is handled by the builder.
            string sql = UtilForInsertSQL.GetInsertSQLByObj<T>(t, skipNullValue, skipColumnNameList);

            // An empty statement from the builder returns 0 instead of being executed.
            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }
            return DbHelperService.GetInstance().ExecuteNonQuery(sql, connName, connString);


        }
        /// <summary>
        /// 传入对象插入（对象的属性名称必须和数据库的字段名称一致）
        /// --
        /// 1、会按照序列化之后的字典中的数据进行插入，数据库表中的每个字段必须存在对应的值（可以为空，不可省略）。可在skipNullValue中跳过对空值的插入
        /// 
        /// 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="tableName"></param>
        /// <param name="skipNullValue">
        /// 会自动跳过值为null的属性或字段（为true则跳过不插入，为false则插入）。如果改为false，则进行插入时，则属于null的话，则插入为空值（允许为空的情况下，插入为空值。不允许为空的，插入会报错）
        /// </param>
        /// <param name="skipColumnNameList">跳过的属性名称（为null则不跳过）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public int Insert<T>(T t, string tableName, bool skipNullValue, List<string> skipColumnNameList, string connName, string connString) where T : class, new()
        {
            // Same as the overload above, except the caller supplies the table name instead of it
            // coming from T.
            string sql = UtilForInsertSQL.GetInsertSQLByObj<T>(t, tableName, skipNullValue, skipColumnNameList);

            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }
            return DbHelperService.GetInstance().ExecuteNonQuery(sql, connName, connString);
        }

        /// <summary>
        /// 批量插入SQL
        ///     将多条sql配成一条sql去执行
        /// </summary>
        /// <param name="sqlList"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public int BulkInsertSql(List<string> sqlList, string connName, string connString)
        {
            // A null or empty list returns 0 without calling the database helper.
            if (sqlList == null || sqlList.Count == 0)
            {
                return 0;
            }

            // The whole list goes to ExecuteNonQueryBulk in one call. The returned count is
            // whatever that helper reports for the batch; nothing is summed here.
            return DbHelperService.GetInstance().ExecuteNonQueryBulk(sqlList, connName, connString);
        }


        /// <summary>
        /// 批量插入（传入一个泛型类型List对象）
        ///     会将T泛型类型List对象序列化为SQL进行组合，也就是将T替换为了插入SQL。T对象的属性名称必须和数据库的字段名称一致
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipNullValue">
        /// 会自动跳过值为null的属性或字段（为true则跳过不插入，为false则插入）。如果改为false，则进行插入时，则属于null的话，则插入为空值（允许为空的情况下，插入为空值。不允许为空的，插入会报错）
        /// </param>
        /// <param name="skipColumnNameList">跳过的属性名称（为null则不跳过）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns>受影响的行数。注：此时是直接把List批量执行，而不是一条一条循环执行。</returns>
        public int BulkInsert<T>(List<T> t, bool skipNullValue, List<string> skipColumnNameList, string connName, string connString) where T : class, new()
        {
            // The builder turns each element of t into an insert statement. Its output is checked
            // below before anything runs.
            List<string> sqlList = UtilForInsertSQL.GetInsertSQLListByObjs<T>(t, skipNullValue, skipColumnNameList);
            // A null or empty result covers both an empty input list and objects that produced no
            // statements. Either way 0 is returned and nothing runs.
            if (sqlList == null || sqlList.Count == 0)
            {
                return 0;
            }

            return DbHelperService.GetInstance().ExecuteNonQueryBulk(sqlList, connName, connString);
        }

        /// <summary>
        /// 
        ///批量插入（传入一个泛型类型List对象）
        ///    会将T泛型类型List对象序列化为SQL进行组合，也就是将T替换为了插入SQL 。T对象的属性名称必须和数据库的字段名称一致
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="tableName"></param>
        /// <param name="skipNullValue">
        /// 会自动跳过值为null的属性或字段（为true则跳过不插入，为false则插入）。如果改为false，则进行插入时，则属于null的话，则插入为空值（允许为空的情况下，插入为空值。不允许为空的，插入会报错）
        /// </param>
        /// <param name="skipColumnNameList">跳过的属性名称（为null则不跳过）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns>受影响的行数。注：此时是直接把List批量执行，而不是一条一条循环执行。</returns>
        public int BulkInsert<T>(List<T> t, string tableName, bool skipNullValue, List<string> skipColumnNameList, string connName, string connString) where T : class, new()
        {
            // Same as the overload above, but with a caller-supplied table name.
            List<string> sqlList = UtilForInsertSQL.GetInsertSQLListByObjs<T>(t, tableName, skipNullValue, skipColumnNameList);

            // A null or empty result returns 0 and nothing is executed.
            if (sqlList == null || sqlList.Count == 0)
            {
                return 0;
            }

            return DbHelperService.GetInstance().ExecuteNonQueryBulk(sqlList, connName, connString);
        }
    }
}
