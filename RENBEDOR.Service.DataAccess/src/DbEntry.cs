using System;
using System.Data;
using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 说明：数据库访问入口类，为方便操作提供的
    /// </summary>
    public static class DbEntry
    {
        #region 获取配置属性、函数
        /// <summary>
        /// 获取连接池名称
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public static string GetConnName(string connName = "")
        {
            // Every method in this class that takes connName passes it through here first. The
            // empty-string default stands for the configured default pool, so this is the one
            // place that rule lives.
            return DbFactory.GetConnName(connName);
        }

        /// <summary>
        /// 获取连接字符串
        /// </summary>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string GetConnString(string connName = "", string connString = "")
        {
            // The name is resolved first, so an empty connName picks the default pool. Both the
            // helper lookup and the connection-string lookup then use that same resolved key.
            connName = DbFactory.GetConnName(connName);
            // The helper instance is chosen by the resolved name. GetConnStr then gets both the
            // name and the optional explicit connString.
            return DbFactory.GetDBHelper(connName).GetConnStr(connName, connString);
        }

        /// <summary>
        /// 获取配置的指定连接池数据库类型
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public static DatabaseType GetDatabaseType(string connName = "")
        {
            // GetDatabaseType receives an already resolved name, so "" and the default pool's own
            // name give the same type.
            connName = DbFactory.GetConnName(connName);
            return DbFactory.GetDatabaseType(connName);
        }

        /// <summary>
        /// 获取当前数据库名称
        /// </summary>
        /// <param name="connName">连接池名称key</param>
        /// <returns></returns>
        public static string GetDatabaseName(string connName = "", string connString = "")
        {
            // This goes through this class's GetConnName, so the empty-name default is handled the
            // same way here as in every other entry point.
            connName = GetConnName(connName);
            // The optional connString is passed alongside the resolved name, and the database name
            // is read through it.
            return IConnStringImp.GetInstance().GetDatabaseName(connName, connString);
        }
        #endregion

        #region  执行SQL方法集合
        /// <summary>
        /// 执行SQL (insert,update,delete等操作都支持)
        /// </summary>  
        public static int ExecuteNonQuery(string sql, string connName = "", string connString = "")
        {
            // The name must be resolved before the call, because DbHelperService gets the key
            // exactly as given.
            connName = GetConnName(connName);
            return DbHelperService.GetInstance().ExecuteNonQuery(sql, connName, connString);
        }

        /// <summary>
        /// 执行SQL (insert,update,delete等操作都支持，数组默认开启事务)
        /// </summary>  
        /// <param name="sqlList">批量sql语句集合</param> 
        public static int ExecuteNonQueryBulk(List<string> sqlList, string connName = "", string connString = "")
        {
            // The whole list goes to the service in one call. The summary says arrays run in a
            // transaction by default, so the statements succeed or fail together there.
            connName = GetConnName(connName);
            return DbHelperService.GetInstance().ExecuteNonQueryBulk(sqlList, connName, connString);
        }

        /// <summary>
        /// 执行SQL且取得返回值 返回字符串
        /// </summary> 
        public static string ExecuteScalar(string sql, string connName = "", string connString = "")
        {
            // The scalar value is read as the first cell of a full DataTable query. Every row the
            // SQL selects is still loaded into memory, so queries should return a single value.
            DataTable dt = GetDataTable(sql, connName, connString);
            // A null table or a table with no rows gives "" here. An empty string can therefore
            // mean no row, or a first cell that UtilForParse turns into "". Callers cannot tell
            // these apart.
            if (dt == null || dt.Rows.Count == 0)
            {
                return "";
            }

            // Only row 0, column 0 is read; any other columns and rows are ignored. The second
            // argument, "", is the fallback UtilForParse uses.
            return UtilForParse.ToString(dt.Rows[0][0], "");
        }

        /// <summary>
        /// 执行SQL且取得返回值 返回int
        /// </summary> 
        public static int ExecuteScalarInt(string sql, string connName = "", string connString = "")
        {
            // This uses the same full-table read as ExecuteScalar, so a COUNT or MAX query gives
            // one row and one column, as needed here.
            DataTable dt = GetDataTable(sql, connName, connString);

            // No row, or a null table, gives 0. Callers cannot tell this apart from a real count
            // of 0 or a cell that cannot be parsed.
            if (dt == null || dt.Rows.Count == 0)
            {
                return 0;
            }

            // 0 is the fallback when the first cell cannot be turned into an int. For example, a
            // COUNT over an empty table returns 0 either way.
            return UtilForParse.ToInt(dt.Rows[0][0], 0);
        }
        #endregion

        #region  拼装SQL方法集合
        /// <summary>
        /// 获取查询sql语句
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是包含GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param>
        /// <returns></returns>
        public static string GetSelectSQL(string tableName, string whereStr = "", string orderByStr = "")
        {
            // Only builds the SQL text and does not touch a connection, so no connName is needed.
            // The where and order-by strings are added as given.
            return ISelectImp.GetInstance().GetSelectSQL(tableName, whereStr, orderByStr);
        }

        /// <summary>
        /// 获取查询sql语句，指定字段列表查找
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是包含GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param>
        /// <param name="showColNameList">要显示查询的列的集合</param>
        /// <returns></returns>
        public static string GetSelectSQL(string tableName, List<string> showColNameList, string whereStr = "", string orderByStr = "")
        {
            // The selected columns follow showColNameList, so their order decides the column order
            // in the result.
            return ISelectImp.GetInstance().GetSelectSQL(tableName, showColNameList, whereStr, orderByStr);
        }

        /// <summary>
        /// 通过制定字符串和colValStr，生成SQL
        /// 例如：insert into t1[0] value[1]
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <param name="tableName">要插入的表</param>
        /// <param name="colNameStr">列名,需权handle str:字段值，包含括号，逗号，需预先处理好</param>
        /// <param name="colValStr">列值,需权handle str:字段值，包含括号，逗号，需预先处理好</param>
        /// <returns></returns>
        public static string GetInsertSQLByStr(string tableName, string colNameStr, string colValStr)
        {
            // colNameStr and colValStr go into the statement as given. The caller must already
            // have added the parentheses, commas and any needed quoting.
            return IInsertSqlImp.GetInstance().GetInsertSQLByStr(tableName, colNameStr, colValStr);
        }

        /// <summary>
        ///通过字典获取insert语句并指定要插入的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="tableName">表名</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要插入的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetInsertSQLByDicTarget(Dictionary<string, string> dic, string tableName,
         bool skipNullValue = true, List<string> targetColumnNameList = null)
        {
            // The Target overloads list the columns to include. A null list means all keys in dic
            // are used.
            return IInsertSqlImp.GetInstance().GetInsertSQLByDicTarget(dic, tableName,
                skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 通过字典获取insert语句并指定要跳过的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="tableName">表名</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，默认不传入为不跳过，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetInsertSQLByDic(Dictionary<string, string> dic, string tableName,
         bool skipNullValue = true, List<string> skipColumnNameList = null)
        {
            // The non-Target overloads list the columns to leave out. A null list means no column
            // is left out.
            return IInsertSqlImp.GetInstance().GetInsertSQLByDic(dic, tableName,
             skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 通过DataTable Row获取insert语句并指定要插入的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tableName">表名</param>
        /// <param name="rowIndex">指定行号，默认0</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要插入的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetInsertSQLByDataTableTarget(DataTable dt, string tableName, int rowIndex = 0,
            bool skipNullValue = true, List<string> targetColumnNameList = null)
        {
            // rowIndex picks one row of dt. The default 0 means the table must have at least one
            // row.
            return IInsertSqlImp.GetInstance().GetInsertSQLByDataTableTarget(dt, tableName, rowIndex,
                     skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 通过DataTable Row获取insert语句并指定要跳过的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tableName">表名</param>
        /// <param name="rowIndex">指定行号，默认0</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，默认不传入为不跳过，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetInsertSQLByDataTable(DataTable dt, string tableName, int rowIndex = 0,
            bool skipNullValue = true, List<string> skipColumnNameList = null)
        {
            // This is the same row choice as the Target version above, except the list names
            // columns to leave out.
            return IInsertSqlImp.GetInstance().GetInsertSQLByDataTable(dt, tableName, rowIndex,
                skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 通过DataTable获取所有行的insertSql（集合），并指定要插入的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tableName">表名</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要插入的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static List<string> GetInsertSQLListByDataTableTarget(DataTable dt, string tableName,
                bool skipNullValue = true, List<string> targetColumnNameList = null)
        {
            // Gives one statement per row of dt, in row order. Each statement can be passed to
            // ExecuteNonQueryBulk or BulkInsertSql.
            return IInsertSqlImp.GetInstance().GetInsertSQLListByDataTableTarget(dt, tableName,
                 skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 通过DataTable获取所有行的insertSql（集合），并指定要跳过的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tableName">表名</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列，默认不传入为不跳过，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static List<string> GetInsertSQLListByDataTable(DataTable dt, string tableName,
            bool skipNullValue = true, List<string> skipColumnNameList = null)
        {
            // This gives one statement per row, like the Target list above, except the named
            // columns are left out.
            return IInsertSqlImp.GetInstance().GetInsertSQLListByDataTable(dt, tableName,
                skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 通过object获取insert语句并指定要插入的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要插入的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetInsertSQLByObjTarget<T>(T t, bool skipNullValue = true,
                List<string> targetColumnNameList = null) where T : class, new()
        {
            // This overload has no tableName, so the table name comes from the type T, as the
            // wording of the other overloads describes.
            return IInsertSqlImp.GetInstance().GetInsertSQLByObjTarget<T>(t, skipNullValue,
                targetColumnNameList);
        }

        /// <summary>
        /// 通过object获取insert语句并指定要跳过的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，默认不传入为不跳过，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetInsertSQLByObj<T>(T t, bool skipNullValue = true,
                List<string> skipColumnNameList = null) where T : class, new()
        {
            // Like the overload above, this takes the table name from T. The list names columns to
            // leave out.
            return IInsertSqlImp.GetInstance().GetInsertSQLByObj<T>(t, skipNullValue,
                skipColumnNameList);
        }

        /// <summary>
        /// 通过object获取insert语句并指定要插入的表（不用Model类名作为表名）和列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="tableName">要插入的表（不用Model类名作为表名）</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要插入的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetInsertSQLByObjTarget<T>(T t, string tableName, bool skipNullValue = true,
               List<string> targetColumnNameList = null) where T : class, new()
        {
            // The given tableName is used in place of the name taken from the type.
            return IInsertSqlImp.GetInstance().GetInsertSQLByObjTarget<T>(t, tableName, skipNullValue,
                 targetColumnNameList);
        }

        /// <summary>
        /// 通过object获取insert语句并指定要插入的表（不用Model类名作为表名）和要跳过的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="tableName">要插入的表（不用Model类名作为表名）</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，默认不传入为不跳过，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetInsertSQLByObj<T>(T t, string tableName, bool skipNullValue = true,
              List<string> skipColumnNameList = null) where T : class, new()
        {
            // This uses the explicit tableName, and the list names columns to skip.
            return IInsertSqlImp.GetInstance().GetInsertSQLByObj<T>(t, tableName, skipNullValue,
                skipColumnNameList);
        }

        /// <summary>
        /// 通过object获取所有行的insertSql（集合），并指定要插入的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要插入的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static List<string> GetInsertSQLListByObjsTarget<T>(List<T> objs, bool skipNullValue = true,
                List<string> targetColumnNameList = null) where T : class, new()
        {
            // Gives one statement for each object in objs, with the table taken from T.
            return IInsertSqlImp.GetInstance().GetInsertSQLListByObjsTarget<T>(objs, skipNullValue,
                targetColumnNameList);
        }

        /// <summary>
        /// 通过object获取所有行的insertSql（集合），并指定要跳过的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列，默认不传入为不跳过，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static List<string> GetInsertSQLListByObjs<T>(List<T> objs, bool skipNullValue = true,
                List<string> skipColumnNameList = null) where T : class, new()
        {
            // Gives one statement for each object, and skips the named columns.
            return IInsertSqlImp.GetInstance().GetInsertSQLListByObjs<T>(objs, skipNullValue,
             skipColumnNameList);
        }

        /// <summary>
        /// 通过object获取所有行的insertSql（集合），并指定要插入的表（不用Model类名作为表名）和列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="tableName">要插入的表（不用Model类名作为表名）</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要插入的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static List<string> GetInsertSQLListByObjsTarget<T>(List<T> objs, string tableName,
              bool skipNullValue = true, List<string> targetColumnNameList = null) where T : class, new()
        {
            // Gives one statement for each object, using the given tableName.
            return IInsertSqlImp.GetInstance().GetInsertSQLListByObjsTarget<T>(objs, tableName, skipNullValue,
                targetColumnNameList);
        }

        /// <summary>
        /// 通过object获取所有行的insertSql（集合），并指定要插入的表（不用Model类名作为表名）和要跳过的列
        /// 返回结果：insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="tableName">要插入的表（不用Model类名作为表名）</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，默认不传入为不跳过，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static List<string> GetInsertSQLListByObjs<T>(List<T> objs, string tableName,
            bool skipNullValue = true, List<string> skipColumnNameList = null) where T : class, new()
        {
            // Gives one statement for each object, using the given tableName and skipping the
            // named columns.
            return IInsertSqlImp.GetInstance().GetInsertSQLListByObjs<T>(objs, tableName, skipNullValue,
                skipColumnNameList);
        }

        /// <summary>
        /// 获取UpdateSetSql 
        /// 返回结果：a=1,b='b',c=NULL ,不指定列，默认更新所有列（数值类型存NULL）
        /// </summary>
        /// <param name="dic">key:列名,value:列值</param>
        /// <param name="skipNullValue">是否跳过空值(类型不是string类型)，为是则设为默认值，为否，则存NULL （开启时，有些列怎么存都不会存NULL，详细看实现类）</param>
        /// <param name="targetColumnNameList">要修改的列集合，默认不传入为所有列</param>
        /// <returns></returns>
        public static string GetUpdateSetStrByDicTarget(Dictionary<string, string> dic, bool skipNullValue,
            List<string> targetColumnNameList = null)
        {
            // Only the SET list is returned, with no "update" or "where"; for example
            // a=1,b='b',c=NULL. Combine it with GetUpdateSQLBy.
            return IUpdateSqlImp.GetInstance().GetUpdateSetStrByDicTarget(dic, skipNullValue,
             targetColumnNameList);
        }

        /// <summary>
        /// 获取UpdateSetSql
        /// 返回结果：a=1,b='b',c=NULL ,不指定列，默认更新所有列（数值类型存NULL）
        /// </summary>
        /// <param name="dic">key:列名,value:列值</param>
        /// <param name="skipNullValue">是否跳过空值(类型不是string类型)，为是则设为默认值，为否，则存NULL （开启时，有些列怎么存都不会存NULL，详细看实现类）</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <returns></returns>
        public static string GetUpdateSetStrByDic(Dictionary<string, string> dic, bool skipNullValue,
                List<string> skipColumnNameList = null)
        {
            // Builds the SET list alone, like the method above, but leaves out the named columns.
            return IUpdateSqlImp.GetInstance().GetUpdateSetStrByDic(dic, skipNullValue,
                 skipColumnNameList);
        }

        /// <summary>
        /// 获取Update语句
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="setStr">SetSql语句 </param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <returns></returns>
        public static string GetUpdateSQLBy(string tableName, string setStr, string whereStr)
        {
            // tableName, setStr and whereStr are put together as given. whereStr is expected to
            // bring its own "where" keyword, as in the examples.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLBy(tableName, setStr, whereStr);
        }

        /// <summary>
        /// 通过字典和指定列，获取update语句
        /// 返回结果：update userlist set a=1,b='b',c=NULL where id=1
        /// </summary>
        /// <param name="dic">key:列名,value:列值</param>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要修改的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetUpdateSQLByDicTarget(Dictionary<string, string> dic, string tableName, string whereStr,
              bool skipNullValue, List<string> targetColumnNameList = null)
        {
            // whereStr is passed through unchanged. Whether an empty whereStr would update every
            // row depends on IUpdateSqlImp.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByDicTarget(dic, tableName, whereStr,
                skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 通过字典和指定要跳过的列，获取update语句
        /// 返回结果：update userlist set a=1,b='b' where id=1
        /// </summary>
        /// <param name="dic">key:列名,value:列值</param>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <returns></returns>
        public static string GetUpdateSQLByDic(Dictionary<string, string> dic, string tableName, string whereStr,
           bool skipNullValue, List<string> skipColumnNameList = null)
        {
            // This uses the same whereStr rules as the Target overload above, and the named
            // columns are skipped.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByDic(dic, tableName, whereStr,
               skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 通过字典及key列名和指定列，获取update语句
        /// 返回结果：update userlist set a=1,b='b',c=NULL where id=1
        /// </summary>
        /// <param name="dic">key:列名,value:列值</param>
        /// <param name="tableName">表名</param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnValue">keyColumn列值，主键列等组合，不包括where</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要修改的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetUpdateSQLByDicTarget(Dictionary<string, string> dic, string tableName,
            string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> targetColumnNameList = null)
        {
            // keyColumnName and keyColumnValue form the condition. Neither one should contain
            // "where".
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByDicTarget(dic, tableName,
                 keyColumnName, keyColumnValue, skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 通过字典及key列名和指定要跳过的列，获取update语句
        /// 返回结果：update userlist set a=1,b='b' where id=1
        /// </summary>
        /// <param name="dic">key:列名,value:列值</param>
        /// <param name="tableName">表名</param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnValue">keyColumn列值，主键列等组合，不包括where</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <returns></returns>
        public static string GetUpdateSQLByDic(Dictionary<string, string> dic, string tableName,
         string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> skipColumnNameList = null)
        {
            // Uses the key condition like the overload above, and the listed columns are skipped.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByDic(dic, tableName, keyColumnName,
                 keyColumnValue, skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 通过字典及key集合列名和指定列，获取update语句
        /// 返回结果：update userlist set a=1,b='b',c=NULL where id=1
        /// </summary>
        /// <param name="dic">key:列名,value:列值</param>
        /// <param name="tableName">表名</param>
        /// <param name="keyColumnNameList">keyColumn列名集合，主键列等组合，不包括where（支持组合列）</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要修改的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetUpdateSQLByDicAndKeysTarget(Dictionary<string, string> dic, string tableName,
                 List<string> keyColumnNameList, bool skipNullValue, List<string> targetColumnNameList = null)
        {
            // The key values come from dic, one for each name in keyColumnNameList, so every key
            // name must be present in dic.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByDicAndKeysTarget(dic, tableName,
             keyColumnNameList, skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 通过字典及key集合列名和指定要跳过的列，获取update语句
        /// 返回结果：update userlist set a=1,b='b' where id=1
        /// </summary>
        /// <param name="dic">key:列名,value:列值</param>
        /// <param name="tableName">表名</param>
        /// <param name="keyColumnNameList">keyColumn列名集合，主键列等组合，不包括where（支持组合列）</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <returns></returns>
        public static string GetUpdateSQLByDicAndKeys(Dictionary<string, string> dic, string tableName,
                 List<string> keyColumnNameList, bool skipNullValue, List<string> skipColumnNameList = null)
        {
            // Uses composite keys like the method above, and skips the named columns.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByDicAndKeys(dic, tableName, keyColumnNameList,
                skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 通过object及key列名获取update语句并指定要修改的列
        /// 返回结果：update userlist set a=1,b='b',c=NULL where id=1
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t">object</param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要修改的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetUpdateSQLByObjTarget<T>(T t, string keyColumnName, bool skipNullValue,
               List<string> targetColumnNameList = null) where T : class, new()
        {
            // The key value is read from t's own property named keyColumnName.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByObjTarget<T>(t, keyColumnName, skipNullValue,
                targetColumnNameList);
        }

        /// <summary>
        /// 通过object及key列名获取update语句并指定要跳过的列
        /// 返回结果：update userlist set a=1,b='b' where id=1
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t">object</param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <returns></returns>
        public static string GetUpdateSQLByObj<T>(T t, string keyColumnName, bool skipNullValue,
                List<string> skipColumnNameList = null) where T : class, new()
        {
            // The key comes from t, and the listed columns are skipped.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByObj<T>(t, keyColumnName, skipNullValue,
                skipColumnNameList);
        }

        /// <summary>
        /// 通过object及key列名及key列值获取update语句并指定要修改的列
        /// 返回结果：update userlist set a=1,b='b',c=NULL where id=1
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnValue">keyColumn列值，主键列等组合，不包括where</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="targetColumnNameList">要修改的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetUpdateSQLByObjTarget<T>(T t, string keyColumnName, string keyColumnValue,
                 bool skipNullValue, List<string> targetColumnNameList = null) where T : class, new()
        {
            // Here the key value is given explicitly instead of being read from t.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByObjTarget<T>(t, keyColumnName,
                 keyColumnValue, skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 通过object及key列名及key列值获取update语句并指定要跳过的列
        /// 返回结果：update userlist set a=1,b='b' where id=1
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnValue">keyColumn列值，主键列等组合，不包括where</param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <returns></returns>
        public static string GetUpdateSQLByObj<T>(T t, string keyColumnName, string keyColumnValue,
        bool skipNullValue, List<string> skipColumnNameList = null) where T : class, new()
        {
            // Uses the explicit key value, and the listed columns are skipped.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByObj<T>(t, keyColumnName, keyColumnValue,
                 skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 通过object及where条件获取update语句并指定要修改的列
        /// 返回结果：update userlist set a=1,b='b' where id=1
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="targetColumnNameList">要修改的列集合，默认不传入为所有列，建议skipNullValue跳过空值</param>
        /// <returns></returns>
        public static string GetUpdateSQLByObjTarget<T>(T t, bool skipNullValue, string whereStr,
                List<string> targetColumnNameList = null) where T : class, new()
        {
            // Note the argument order: skipNullValue comes before whereStr. This keeps the
            // overload apart from the (t, keyColumnName, bool) form.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByObjTarget<T>(t, skipNullValue,
              whereStr, targetColumnNameList);
        }

        /// <summary>
        /// 通过object及where条件获取update语句并指定要跳过的列
        /// 返回结果：update userlist set a=1,b='b' where id=1
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipNullValue">是否跳过空值，true、false</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <returns></returns>
        public static string GetUpdateSQLByObj<T>(T t, bool skipNullValue, string whereStr,
               List<string> skipColumnNameList = null) where T : class, new()
        {
            // Takes the same argument order as the overload above, and the listed columns are
            // skipped.
            return IUpdateSqlImp.GetInstance().GetUpdateSQLByObj<T>(t, skipNullValue, whereStr,
                      skipColumnNameList);
        }


        /// <summary>
        /// 获取Delete语句
        /// 返回结果：delete from user where id=1
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <returns></returns>
        public static string GetDeleteSQL(string tableName, string whereStr)
        {
            // whereStr is passed through unchanged and carries its own "where".
            return IDeleteSqlImp.GetInstance().GetDeleteSQL(tableName, whereStr);
        }

        /// <summary>
        /// 获取Delete语句
        /// 返回结果：delete from user
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public static string GetDeleteSQLAll(string tableName)
        {
            // Builds a delete with no condition, so the statement removes every row.
            return IDeleteSqlImp.GetInstance().GetDeleteSQLAll(tableName);
        }

        /// <summary>
        /// 通过key获取Delete语句
        /// 返回结果：Delete from userlist where id='1'
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="keyColumnName">主键列名</param>
        /// <param name="keyColumnValue">主键列值</param>
        /// <param name="compareType">比较类型</param>
        /// <returns></returns>
        public static string GetDeleteSQLByKey(string tableName, string keyColumnName, string keyColumnValue,
                   SqlCompareType compareType= SqlCompareType.Equal)
        {
            // compareType sets the operator and defaults to Equal, so the condition is
            // keyColumnName=keyColumnValue.
            return IDeleteSqlImp.GetInstance().GetDeleteSQLByKey(tableName, keyColumnName, keyColumnValue, compareType);
        }

        /// <summary>
        /// 通过字典及key列名获取Delete语句
        /// 返回结果：Delete from userlist where id='1'
        /// </summary>
        /// <param name="dic">key:列名,value:列值</param>
        /// <param name="tableName">表名</param>
        /// <param name="keyColumnNameList">key列名集合</param>
        /// <returns></returns>
        public static string GetDeleteSQLByDicAndKeys(Dictionary<string, string> dic, string tableName,
                List<string> keyColumnNameList)
        {
            // The key values are looked up in dic by the names in keyColumnNameList.
            return IDeleteSqlImp.GetInstance().GetDeleteSQLByDicAndKeys(dic, tableName, keyColumnNameList);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// </summary>
        /// <param name="whereStr">where or and连接放外部，这里主要做util工具，主要用来取列比对指定值，传入null，返回空""；传入"or ab=1"，则返回" ab=1"；传入" and ab=1"，则返回"and ab=1"，如果days等于null，则不返回；</param> 
        /// <param name="returnStrStartWithAnd">返回的字符是否以and开头，false则and后置或者or后置；</param> 
        /// <returns></returns>
        public static string GetWhereStr(string whereStr, bool returnStrStartWithAnd = false)
        {
            // As the parameter notes say, a null whereStr gives "". returnStrStartWithAnd decides
            // whether the connector comes first or is moved to the end.
            return IWhereImp.GetInstance().GetWhereStr(whereStr, returnStrStartWithAnd);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// </summary>
        /// <param name="key">key不带and 或 or，默认托出外部and 或 or连接</param> 
        /// <param name="value">值，如果days等于null，则不返回；</param> 
        /// <param name="returnStrStartWithAnd">返回的字符是否以and开头，false则and后置或者or后置；</param> 
        /// <returns></returns>
        public static string GetWhereStr(string key, string value, bool returnStrStartWithAnd = false)
        {
            // key must not include "and" or "or". Per the notes, a null value adds no condition.
            return IWhereImp.GetInstance().GetWhereStrByKey(key, value, returnStrStartWithAnd);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// </summary>
        /// <param name="list">要取比对列数据项集合</param>
        /// <param name="returnStrStartWithAnd">返回的字符是否以and开头，false则and后置或者or后置；</param> 
        /// <returns></returns>
        public static string GetWhereStr(List<string> list, bool returnStrStartWithAnd = false)
        {
            // Each list entry becomes one condition, joined by the implementation.
            return IWhereImp.GetInstance().GetWhereStrByList(list, returnStrStartWithAnd);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// </summary>
        /// <param name="list">要取比对列数据项集合，支持包括：复杂条件筛选（类似A>B等）</param>
        /// <param name="returnStrStartWithAnd">返回的字符是否以and开头，false则and后置或者or后置；</param> 
        /// <returns></returns>
        public static string GetWhereStr(List<SearchInfo>list, bool returnStrStartWithAnd = false)
        {
            // This overload alone is built by UtilForWhereStr rather than IWhereImp. SearchInfo
            // entries can express comparisons such as A>B.
            return UtilForWhereStr.GetWhereStrByList(list, returnStrStartWithAnd);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// </summary>
        /// <param name="dic">key:要比对列名，value:要比对列的值</param>
        /// <param name="returnStrStartWithAnd">返回的字符是否以and开头，false则and后置或者or后置；</param>  
        /// <returns></returns>
        public static string GetWhereStr(Dictionary<string, string> dic, bool returnStrStartWithAnd = false)
        {
            // Each dic entry becomes a column=value condition.
            return IWhereImp.GetInstance().GetWhereStrByDic(dic, returnStrStartWithAnd);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// join连接SQL方法语句
        /// </summary>
        /// <param name="keyColumnValList">要连接的key val集合，支持包括：符合条件(类似1=A>B等)</param>
        /// <returns></returns>
        public static string GetWhereStrJoin(List<string> keyColumnValList)
        {
            // Joins the entries into one condition string, with no added leading connector.
            return IWhereImp.GetInstance().GetWhereStrJoin(keyColumnValList);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// join连接SQL方法语句
        /// </summary>
        /// <param name="keyColumnValList">要连接的key val集合，支持包括：符合条件(类似1=A>B等)</param>
        /// <returns></returns>
        public static string GetWhereStrJoin<T>(List<T> keyColumnValList)
        {
            // The generic overload joins values of any type T. How each value is turned into text
            // is up to IWhereImp.
            return IWhereImp.GetInstance().GetWhereStrJoin<T>(keyColumnValList);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// in SQL方法，类似：字段 in('10','11','12')
        /// </summary>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnValList">要连接的key val集合，支持包括：符合条件(类似1=A>B等)</param>
        /// <param name="returnStrStartWithAnd">返回的字符是否以and开头，false则and后置或者or后置；</param> 
        /// <returns></returns>
        public static string GetWhereStrIn(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd)
        {
            // Produces a condition such as id in('10','11','12'). How an empty list is handled is
            // up to IWhereImp.
            return IWhereImp.GetInstance().GetWhereStrIn(keyColumnName, keyColumnValList, returnStrStartWithAnd);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// notIn SQL方法 ，类似：字段 not in ('10','11','12')
        /// </summary>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnValList">要连接的key val集合，支持包括：符合条件(类似1=A>B等)</param>
        /// <param name="returnStrStartWithAnd">返回的字符是否以and开头，false则and后置或者or后置；</param>
        /// <returns></returns>
        public static string GetWhereStrNotIn(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd)
        {
            // Produces a condition such as id not in ('10','11','12').
            return IWhereImp.GetInstance().GetWhereStrNotIn(keyColumnName, keyColumnValList, returnStrStartWithAnd);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// Like SQL方法 ，类似：字段 Like '%10%' AND 字段 Like '%11%' AND 字段 Like '%12%'
        /// </summary>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnValList">要连接的key val关键字集合，支持包括：符合条件(类似1=A>B等)</param>
        /// <param name="returnStrStartWithAnd">返回的字符是否以and开头，false则and后置或者or后置；</param>
        /// <returns></returns>
        public static string GetWhereStrLike(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd = false)
        {
            // Each keyword becomes its own LIKE '%k%' term, and the terms are joined with AND, so
            // every keyword must match.
            return IWhereImp.GetInstance().GetWhereStrLike(keyColumnName, keyColumnValList, returnStrStartWithAnd);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// NotLike SQL方法 ，类似：字段 not Like '%10%' AND 字段 not Like '%11%' AND 字段 not Like '%12%'
        /// </summary>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnValList">要连接的key val关键字集合，支持包括：符合条件(类似1=A>B等)</param>
        /// <param name="returnStrStartWithAnd">返回的字符是否以and开头，false则and后置或者or后置；</param>
        /// <returns></returns>
        public static string GetWhereStrNotLike(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd = false)
        {
            // Each keyword becomes a NOT LIKE term, joined with AND, so none of the keywords may
            // appear.
            return IWhereImp.GetInstance().GetWhereStrNotLike(keyColumnName, keyColumnValList, returnStrStartWithAnd);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// 判断where查询条件
        /// </summary>
        /// <param name="whereStr">where查询条件，除去where关键字，类似like，只要包含最基本的空白字符串，都视为空字符串</param>
        /// <returns></returns>
        public static bool IsNullWhereStr(string whereStr)
        {
           // Per the notes, a string holding only whitespace counts as empty, the same as "".
           return IWhereImp.GetInstance().IsNullWhereStr(whereStr);
        }

        /// <summary>
        /// 外部调用where拼装方法
        /// 获取条件：如果该列值为空则返回true
        /// </summary>
        /// <param name="keyColumnName">列名</param>
        /// <param name="returnStrStartWithAnd">返回的字符是否以and开头，false则and后置或者or后置；</param> 
        /// <returns></returns>
        public static string GetWhereStrIfValIsNull(string keyColumnName, bool returnStrStartWithAnd = false)
        {
            // Builds a condition that is true when the column value is empty.
            return IWhereImp.GetInstance().GetWhereStrIfValIsNull(keyColumnName, returnStrStartWithAnd);
        }

        #endregion

        #region  数据操作方法集合
        /// <summary>
        /// 通过SQL，插入数据
        /// insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <param name="sql">sql，建议用GetInsertSQL拼装字符串，服务于任何参数的方法进行拼接，如时间、字符串等，包含单引号</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int Insert(string sql, string connName = "", string connString = "")
        {
            // Every write method below resolves the pool name first. The return value follows the
            // summary: -1 means failure, and 0 or more is the number of affected rows.
            connName = GetConnName(connName);
            return IInsertImp.GetInstance().Insert(sql, connName, connString);
        }

        /// <summary>
        /// 通过字典，插入数据
        ///注意：由于字典情况较多，为避免单引号，建议自行处理
        /// insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="dic">key=列名，value=列值</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int InsertByDic(string tableName, Dictionary<string, string> dic,
            List<string> skipColumnNameList = null, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The dic values go into the SQL text. As the summary warns, single quotes inside
            // values are the caller's to handle.
            return IInsertImp.GetInstance().InsertByDic(tableName, dic,
                skipColumnNameList, connName, connString);
        }

        /// <summary>
        /// 通过实例化对象，插入数据
        /// insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">对象，防止空指针</param>
        /// <param name="skipNullValue">是否跳过空值，避免字典值为null，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int Insert<T>(T t, bool skipNullValue = true, List<string> skipColumnNameList = null,
            string connName = "", string connString = "") where T : class, new()
        {
            connName = GetConnName(connName);
            // The table name comes from T. skipNullValue controls whether null properties are left
            // out.
            return IInsertImp.GetInstance().Insert<T>(t, skipNullValue,
                skipColumnNameList, connName, connString);
        }

        /// <summary>
        /// 通过实例化对象，插入数据，可指定表名
        /// insert into userlist(id,name,remark) values(1,'admin','管理员')
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">对象，防止空指针</param>
        /// <param name="tableName"></param>
        /// <param name="skipNullValue">是否跳过空值，避免字典值为null，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int Insert<T>(T t, string tableName, bool skipNullValue = true, List<string> skipColumnNameList = null,
            string connName = "", string connString = "") where T : class, new()
        {
            connName = GetConnName(connName);
            // Same as above, but tableName is used in place of the type name.
            return IInsertImp.GetInstance().Insert<T>(t, tableName, skipNullValue,
                skipColumnNameList, connName, connString);
        }

        /// <summary>
        /// 通过sql语句集合批量插入数据
        /// </summary>
        /// <param name="sqlList">批量sql语句集合</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int BulkInsertSql(List<string> sqlList, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The whole list goes to the implementation in one call.
            return IInsertImp.GetInstance().BulkInsertSql(sqlList, connName, connString);
        }

        /// <summary>
        /// 通过list（object）批量插入数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipNullValue">是否跳过空值，避免字典值为null，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int BulkInsert<T>(List<T> t, bool skipNullValue = true, List<string> skipColumnNameList = null,
            string connName = "", string connString = "") where T : class, new()
        {
            connName = GetConnName(connName);
            // Builds one insert for each element of the list and runs them in one call.
            return IInsertImp.GetInstance().BulkInsert<T>(t, skipNullValue,
                skipColumnNameList, connName, connString);
        }

        /// <summary>
        /// 通过list（object）批量插入数据，可指定表名
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="tableName">表名</param>
        /// <param name="skipNullValue">是否跳过空值，避免字典值为null，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int BulkInsert<T>(List<T> t, string tableName, bool skipNullValue = true, List<string> skipColumnNameList = null,
            string connName = "", string connString = "") where T : class, new()
        {
            connName = GetConnName(connName);
            // Same as above, but with an explicit tableName.
            return IInsertImp.GetInstance().BulkInsert<T>(t, tableName, skipNullValue,
                skipColumnNameList, connName, connString);
        }

        /// <summary>
        /// 通过SQL更新数据，
        ///建议用GetUpdateSQL拼装
        /// </summary>
        /// <param name="sql">update设置列值SQL语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int Update(string sql, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The sql runs as given. The summary suggests building it with GetUpdateSQL*.
            return IUpdateImp.GetInstance().Update(sql, connName, connString);
        }

        /// <summary>
        /// 根据字典，更新数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="dic">key=列名，value=列值</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int UpdateByDic(string tableName, Dictionary<string, string> dic, string whereStr,
            List<string> skipColumnNameList = null, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // whereStr is passed through, so it decides which rows are changed.
            return IUpdateImp.GetInstance().UpdateByDic(tableName, dic, whereStr, skipColumnNameList, connName, connString);
        }

        /// <summary>
        /// 根据字典，更新数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="dic">key=列名，value=列值</param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnVal">keyColumn列值，主键列等组合，不包括where</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int UpdateByKey(string tableName, Dictionary<string, string> dic, string keyColumnName,
            string keyColumnVal, List<string> skipColumnNameList = null, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The condition is keyColumnName equal to keyColumnVal, without "where".
            return IUpdateImp.GetInstance().UpdateByKey(tableName, dic, keyColumnName, keyColumnVal, skipColumnNameList, connName, connString);
        }

        /// <summary>
        /// 通过实例化对象，更新数据
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">对象，防止空指针</param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="skipNullValue">是否跳过空值，避免字典值为null，true、false</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>  
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int Update<T>(T t, string keyColumnName, bool skipNullValue, List<string> skipColumnNameList = null,
                 string connName = "", string connString = "") where T : class, new()
        {
            connName = GetConnName(connName);
            // The key value is read from t's property named keyColumnName.
            return IUpdateImp.GetInstance().Update<T>(t, keyColumnName, skipNullValue,
                skipColumnNameList, connName, connString);
        }

        /// <summary>
        /// 通过实例化对象，更新数据
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">对象，防止空指针</param>
        /// <param name="skipNullValue">是否跳过空值，避免字典值为null，true、false</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="skipColumnNameList">要跳过的列集合，推荐</param>  
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int Update<T>(T t, bool skipNullValue, string whereStr, List<string> skipColumnNameList = null,
                 string connName = "", string connString = "") where T : class, new()
        {
            connName = GetConnName(connName);
            // skipNullValue comes before whereStr, the same order as GetUpdateSQLByObj.
            return IUpdateImp.GetInstance().Update<T>(t, skipNullValue, whereStr, skipColumnNameList, connName, connString);
        }

        /// <summary>
        /// 通过SQL删除数据
        /// </summary>
        /// <param name="sql">delete sql</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int Delete(string sql, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The sql runs as given.
            return IDeleteImp.GetInstance().Delete(sql, connName, connString);
        }

        /// <summary>
        /// 通过表名，
        /// where条件删除数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>  
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int DeleteByName(string tableName, string whereStr, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // whereStr decides which rows are removed.
            return IDeleteImp.GetInstance().DeleteByName(tableName, whereStr, connName, connString);
        }

        /// <summary>
        /// 通过keyname（列名)
        ///keyVal（列值）；删除数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnVal">keyColumn列值，主键列等组合，不包括where</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int DeleteByKey(string tableName, string keyColumnName, string keyColumnVal,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Removes the rows whose key column equals keyColumnVal.
            return IDeleteImp.GetInstance().DeleteByKey(tableName, keyColumnName, keyColumnVal, connName, connString);
        }

        /// <summary>
        ///  通过keyname（列名)
        /// keyvalList（列值）集合；删除数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnValList">key列值集合</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int DeleteManyByKey(string tableName, string keyColumnName, List<string> keyColumnValList,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Removes every row whose key is in keyColumnValList.
            return IDeleteImp.GetInstance().DeleteManyByKey(tableName, keyColumnName, keyColumnValList, connName, connString);
        }

        /// <summary>
        /// 通过实例化对象
        /// 获取对象所有属性值
        /// 判断主键keyColumnName是否存在
        /// 不存在，获取keyColumnName列vallue
        /// 删除数据
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">实例化对象</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int DeleteBy<T>(T t, string connName, string connString = "") where T : class, new()
        {
            // connName has no default in the DeleteBy overloads, so it must always be passed. An
            // empty value still resolves to the default pool here.
            connName = GetConnName(connName);
            return IDeleteImp.GetInstance().DeleteBy<T>(t, connName, connString);
        }

        /// <summary>
        /// 通过实例化对象及
        /// 指定的列名
        /// 获取对象指定属性值
        /// 判断主键keyColumnName是否存在
        /// 不存在，获取keyColumnName列vallue
        /// 进行删除数据
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">要删除数据的类对象</param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        ///<param name="connName">连接池名称key</param>
        ///<param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int DeleteBy<T>(T t, string keyColumnName, string connName, string connString = "") where T : class, new()
        {
            connName = GetConnName(connName);
            // The key value is taken from t's property named keyColumnName.
            return IDeleteImp.GetInstance().DeleteBy<T>(t, keyColumnName, connName, connString);
        }

        /// <summary>
        /// 通过实例化对象
        /// 指定的列名，值
        /// 进行删除数据
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">要删除数据的类对象（通过t.GetType().Name获取类名，作为表名，通过t.GetType().GetProperties()获取属性和属性值）</param>
        /// <param name="keyColumnName">keyColumn列名，主键列等组合，不包括where</param>
        /// <param name="keyColumnVal">keyColumn列值，主键列等组合，不包括where</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int DeleteBy<T>(T t, string keyColumnName, string keyColumnVal, string connName, string connString = "")
            where T : class
        {
            connName = GetConnName(connName);
            // This overload only requires T : class, without new(). The key value is given
            // explicitly.
            return IDeleteImp.GetInstance().DeleteBy<T>(t, keyColumnName, keyColumnVal, connName, connString);
        }

        /// <summary>
        /// 删除全部数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns>返回行号：-1：执行失败，0：无影响（但数量大于0为成功），大于0，影响了N行</returns>
        public static int DeleteAll(string tableName, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Removes every row in the table.
            return IDeleteImp.GetInstance().DeleteAll(tableName, connName, connString);
        }


        /// <summary>
        /// 查询DataTable
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataTable GetDataTable(string sql, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The query is read into a DataTable. ExecuteScalar and ExecuteScalarInt above depend
            // on this method.
            return ISearchTableImp.GetInstance().GetDataTable(sql, connName, connString);
        }

        /// <summary>
        /// 获取DataTable
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataTable GetDataTableByName(string tableName, string whereStr = "", string orderByStr = "",
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The select is built from tableName, whereStr and orderByStr, then run.
            return ISearchTableImp.GetInstance().GetDataTableByName(tableName, whereStr, orderByStr, connName, connString);
        }

        /// <summary>
        /// 查询dataset
        ///  
        /// </summary>
        /// <param name="sqls">两个sql语句都用分号";"隔开即可</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataSet GetDataSet(string sqls, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Several statements separated by ";" fill one DataSet, one table per statement.
            return ISearchTableImp.GetInstance().GetDataSet(sqls, connName, connString);
        }

        /// <summary>
        /// 查询dataset
        /// </summary>
        /// <param name="sqlList">sql语句集合</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataSet GetDataSet(List<string> sqlList, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // One table per statement in sqlList, following the list order.
            return ISearchTableImp.GetInstance().GetDataSet(sqlList, connName, connString);
        }

        /// <summary>
        /// 获取多个object值list
        /// </summary>
        /// <typeparam name="T">类型（已约束实例化）</typeparam>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static List<T> GetList<T>(string whereStr = "", string orderByStr = "",
            string connName = "", string connString = "") where T : class, new()
        {
            connName = GetConnName(connName);
            // The table comes from T. The rows are mapped onto new T instances.
            return ISearchTableImp.GetInstance().GetList<T>(whereStr, orderByStr, connName, connString);
        }

        /// <summary>
        /// 获取多个object值List
        /// </summary>
        /// <typeparam name="T">类型（已约束实例化）</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static List<T> GetListByName<T>(string tableName, string whereStr = "", string orderByStr = "",
            string connName = "", string connString = "") where T : class, new()
        {
            connName = GetConnName(connName);
            // Same as GetList, but reads tableName in place of the name of T.
            return ISearchTableImp.GetInstance().GetListByName<T>(tableName, whereStr, orderByStr, connName, connString);
        }

        /// <summary>
        /// 获取单个object值
        /// 
        /// </summary>
        /// <typeparam name="T">类型（已约束实例化）</typeparam>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param> 
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static T GetInfo<T>(string whereStr = "", string orderByStr = "",
            string connName = "", string connString = "") where T : class, new()
        {
            connName = GetConnName(connName);
            // Returns one T. orderByStr decides which row comes first when the where clause
            // matches several.
            return ISearchTableImp.GetInstance().GetInfo<T>(whereStr, orderByStr, connName, connString);
        }

        /// <summary>
        /// 获取单个object值
        /// 有名字表名
        /// </summary>
        /// <typeparam name="T">类型（已约束实例化）</typeparam>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param> 
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static T GetInfoByName<T>(string tableName, string whereStr = "", string orderByStr = "",
            string connName = "", string connString = "") where T : class, new()
        {
            connName = GetConnName(connName);
            // Reads one row from tableName as a T.
            return ISearchTableImp.GetInstance().GetInfoByName<T>(tableName, whereStr, orderByStr, connName, connString);
        }
        #endregion

        #region 结构、信息分析方法集合

        /// <summary>
        /// 获取列名
        /// </summary>
        /// <param name="tableOrViewName">表或者视图名称</param>
        /// <param name="filterColumnName">过滤匹配的列名,可以为空</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static List<string> GetColumnNameList(string tableOrViewName, string filterColumnName = "",
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Each structure and metadata method below gets its instance from DbFactory using the
            // resolved name, so the SQL follows that database type.
            return DbFactory.GetStructInstance(connName).GetColumnNameList(tableOrViewName, filterColumnName, connName, connString);
        }

        /// <summary>
        /// 获取表信息
        /// </summary>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataTable GetTableList(string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Returns a DataTable of tables for the resolved connection.
            return DbFactory.GetStructInstance(connName).GetTableList(connName, connString);
        }

        /// <summary>
        /// 获取表名
        /// </summary>
        /// <param name="filterTableName">匹配的过滤表名，可以模糊包含拼写，也可以为空</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static List<string> GetTableNameList(string filterTableName = "", string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The filter can match part of a name. An empty filter lists all tables.
            return DbFactory.GetStructInstance(connName).GetTableNameList(filterTableName, connName, connString);
        }

        /// <summary>
        /// 获取视图信息
        /// </summary>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataTable GetViewList(string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Returns a DataTable of views for the resolved connection.
            return DbFactory.GetStructInstance(connName).GetViewList(connName, connString);
        }

        /// <summary>
        /// 获取视图名
        /// </summary>
        /// <param name="filterViewName">匹配的过滤视图名，可以模糊包含拼写，也可以为空</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static List<string> GetViewNameList(string filterViewName = "", string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The filter can match part of a view name. An empty filter lists all views.
            return DbFactory.GetStructInstance(connName).GetViewNameList(filterViewName, connName, connString);
        }

        /// <summary>
        /// 获取函数和存储过程函数信息
        /// </summary>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataTable GetFunctionList(string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Returns functions and stored procedures together.
            return DbFactory.GetStructInstance(connName).GetFunctionList(connName, connString);
        }

        /// <summary>
        /// 获取函数和存储过程函数名
        /// </summary>
        /// <param name="filterFunctionName">匹配的过滤函数和存储过程函数名，可以模糊包含拼写，也可以为空</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static List<string> GetFunctionNameList(string filterFunctionName = "",
                     string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The filter can match part of a name across both functions and procedures.
            return DbFactory.GetStructInstance(connName).GetFunctionNameList(filterFunctionName, connName, connString);
        }

        /// <summary>
        ///  获取存储过程信息
        /// </summary>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataTable GetProcedureList(string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Returns stored procedures only.
            return DbFactory.GetStructInstance(connName).GetProcedureList(connName, connString);
        }

        /// <summary>
        /// 获取存储过程名
        /// </summary>
        /// <param name="filterProcedureName">匹配的过滤存储过程名，可以模糊包含拼写，也可以为空</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static List<string> GetProcedureNameList(string filterProcedureName = "",
                    string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The filter can match part of a procedure name.
            return DbFactory.GetStructInstance(connName).GetProcedureNameList(filterProcedureName, connName, connString);
        }

        /// <summary>
        /// 获取表结构SQL语句
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string GetTableStructSql(string tableName, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Returns the SQL text that reads the structure, without running it.
            return DbFactory.GetStructSqlInstance(connName).GetTableStructSql(tableName, connName, connString);
        }

        /// <summary>
        /// 获取表结构
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="columnNameLike">过滤关键词，为空则默认全部</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataTable GetTableStruct(string tableName, string columnNameLike = "",
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The structure reader is chosen from the resolved connection name, so each configured
            // database type supplies its own SQL.
            DataTable dt = DbFactory.GetStructSqlInstance(connName).GetTableStruct(tableName, connName, connString);
            // A null or empty columnNameLike returns the structure table unfiltered. Any other
            // value filters on a column named ColumnName, so the table returned by GetTableStruct
            // must have that column or the RowFilter assignment throws.
            if (!string.IsNullOrEmpty(columnNameLike))
            {
                // DefaultView belongs to dt, so setting RowFilter also changes what any control
                // bound to dt's default view shows.
                DataView dv = dt.DefaultView;
                // The filter text is placed inside a quoted DataView expression, so each single
                // quote is doubled to keep it a literal; "a'b" becomes "ColumnName like '%a''b%'".
                // The % and * wildcard characters in the input are not escaped, so they still act
                // as wildcards inside the pattern.
                dv.RowFilter = string.Format("ColumnName like '%{0}%'", columnNameLike.Replace("'", "''"));
                // ToTable copies only the rows that pass the filter into a new table. The caller
                // gets a separate DataTable, while dt keeps all of its rows.
                return dv.ToTable();
            }
            // With no filter, the table from the structure reader is handed back as is, not
            // copied.
            return dt;
        }

        /// <summary>
        /// 获取表结构sql语句集合
        /// </summary>
        /// <param name="tableNameList">表名结合</param>
        /// <param name="appendExistStr">是否附加存在的sql语句字符串</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string GetCreateTableSql(List<string> tableNameList, bool appendExistStr = false,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // appendExistStr controls whether the existence-check text is added to the generated
            // script.
            return DbFactory.GetCreateTableSqlInstance(connName).GetCreateTableSql(tableNameList, appendExistStr,
                   connName, connString);
        }

        /// <summary>
        /// 获取所有表结构sql语句集合
        /// </summary>
        /// <param name="appendExistStr">是否附加存在的sql语句字符串</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string GetCreateTableSqlAll(bool appendExistStr = false,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Builds a create script for every table on the connection.
            return DbFactory.GetCreateTableSqlInstance(connName).GetCreateTableSqlAll(appendExistStr, connName, connString);
        }

        /// <summary>
        /// 获取完全等于指定表名的指定表结构sql语句集合
        /// </summary>
        /// <param name="tableName">要获取的表名 </param>
        /// <param name="appendExistStr">是否附加存在的sql语句字符串</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string GetCreateTableSqlEqual(string tableName, bool appendExistStr = false,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Only matches a table whose name is exactly tableName.
            return DbFactory.GetCreateTableSqlInstance(connName).GetCreateTableSqlEqual(tableName, appendExistStr, connName, connString);
        }

        /// <summary>
        /// 获取搜索模糊包含指定表名的指定表结构sql语句集合
        /// </summary>
        /// <param name="tableName">要获取的表名 </param>
        /// <param name="appendExistStr">是否附加存在的sql语句字符串</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string GetCreateTableSqlLike(string tableName, bool appendExistStr = false,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Matches every table whose name contains tableName.
            return DbFactory.GetCreateTableSqlInstance(connName).GetCreateTableSqlLike(tableName, appendExistStr, connName, connString);
        }

        /// <summary>
        /// 获取添加列sql
        /// </summary>
        /// <param name="tableName">要添加到的表名</param>
        /// <param name="columnName">要添加的列名</param>
        /// <param name="appendExistStr">是否附加存在的sql语句字符串</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string AddColumn(string tableName, string columnName, bool appendExistStr = false,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Returns ALTER text only and does not run it.
            return DbFactory.GetAlterColumnInstance(connName).AddColumn(tableName, columnName, appendExistStr, connName, connString);
        }

        /// <summary>
        /// 获取添加列sql
        /// </summary>
        /// <param name="tableName">要添加到的表名</param>
        /// <param name="columnNameList">要添加的列名集合</param>
        /// <param name="appendExistStr">是否附加存在的sql语句字符串</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string AddColumn(string tableName, List<string> columnNameList, bool appendExistStr = false,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Builds add-column text for every name in the list.
            return DbFactory.GetAlterColumnInstance(connName).AddColumn(tableName, columnNameList, appendExistStr, connName, connString);
        }

        /// <summary>
        /// 获取修改列sql
        /// </summary>
        /// <param name="tableName">要修改到的表名</param>
        /// <param name="columnName">要修改的列名</param>
        /// <param name="appendExistStr">是否附加存在的sql语句字符串</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string UpdateColumn(string tableName, string columnName, bool appendExistStr = false,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Returns modify-column text only.
            return DbFactory.GetAlterColumnInstance(connName).UpdateColumn(tableName, columnName, appendExistStr, connName, connString);
        }

        /// <summary>
        /// 获取修改列sql
        /// </summary>
        /// <param name="tableName">要修改到的表名</param>
        /// <param name="columnNameList">要修改的列名集合</param>
        /// <param name="appendExistStr">是否附加存在的sql语句字符串</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string UpdateColumn(string tableName, List<string> columnNameList, bool appendExistStr = false,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Builds modify-column text for every name in the list.
            return DbFactory.GetAlterColumnInstance(connName).UpdateColumn(tableName, columnNameList, appendExistStr, connName, connString);
        }

        /// <summary>
        /// 获取删除列sql
        /// </summary>
        /// <param name="tableName">要删除的表名</param>
        /// <param name="columnName">要删除的列名</param>
        /// <param name="appendExistStr">是否附加存在的sql语句字符串</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string DeleteColumn(string tableName, string columnName, bool appendExistStr = false,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Returns drop-column text only.
            return DbFactory.GetAlterColumnInstance(connName).DeleteColumn(tableName, columnName, appendExistStr, connName, connString);
        }

        /// <summary>
        /// 获取删除列sql
        /// </summary>
        /// <param name="tableName">要删除的表名</param>
        /// <param name="columnNameList">要删除的列名集合</param>
        /// <param name="appendExistStr">是否附加存在的sql语句字符串</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string DeleteColumn(string tableName, List<string> columnNameList, bool appendExistStr = false,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Builds drop-column text for every name in the list.
            return DbFactory.GetAlterColumnInstance(connName).DeleteColumn(tableName, columnNameList,
                appendExistStr, connName, connString);
        }

        /// <summary>
        /// 判断表中是否存在数据，true存在
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">判断条件  "where xx='xxxx'"或者"group by xx"</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static bool ExistData(string tableName, string whereStr,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Per the notes, whereStr can be a where clause or a group by clause, and it is added
            // after the table name.
            return IExistImp.GetInstance().ExistData(tableName, whereStr, connName, connString);
        }

        /// <summary>
        ///  判断指定的表中否存在指定的列名
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="columnName">列名</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static bool ExistColumn(string tableName, string columnName,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // The check runs against the connection's own metadata.
            return DbFactory.GetExistInstance(connName).ExistColumn(tableName, columnName, connName, connString);
        }

        /// <summary>
        /// 判断当前库是否存在表名
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static bool ExistTable(string tableName,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Checks only the database on the resolved connection.
            return DbFactory.GetExistInstance(connName).ExistTable(tableName, connName, connString);
        }

        /// <summary>
        ///  判断当前库是否存在视图名
        /// </summary>
        /// <param name="viewName">视图名</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static bool ExistView(string viewName,
            string connName = "",string connString = "")
        {
            connName = GetConnName(connName);
            // Checks only the database on the resolved connection.
            return DbFactory.GetExistInstance(connName).ExistView(viewName, connName, connString);
        }

        /// <summary>
        /// 判断当前库是否存在函数名
        /// </summary>
        /// <param name="functionName">函数名</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static bool ExistFunction(string functionName,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Checks only the database on the resolved connection.
            return DbFactory.GetExistInstance(connName).ExistFunction(functionName, connName, connString);
        }

        /// <summary>
        /// 判断当前库是否存在存储过程名
        /// </summary>
        /// <param name="produceName">存储过程名</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static bool ExistProcedure(string produceName, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Checks only the database on the resolved connection.
            return DbFactory.GetExistInstance(connName).ExistProcedure(produceName, connName, connString);
        }

        /// <summary>
        /// 判断是否是自增长列
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="columnName">列名</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static bool IsIdentityColumn(string tableName, string columnName,
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Whether a column auto-increments is decided by each database's own implementation.
            return DbFactory.GetExistInstance(connName).IsIdentityColumn(tableName, columnName, connName, connString);
        }

        /// <summary>
        /// 获取前topcount行数（不关注表列顺序，坚持默认*就可以）
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="topCount">取几行</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string GetTopSql(string tableName, int topCount, string whereStr = "", string orderByStr = "",
           string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // How the row limit is written depends on the database type, which is why the instance
            // comes from DbFactory per connection.
            return DbFactory.GetTopInstance(connName).GetTopSql(tableName, topCount, whereStr, orderByStr, connName, connString);
        }

        /// <summary>
        /// 获取前topcount行数
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="topCount">取几行</param>
        /// <param name="showColNameList">要显示的列集合（关注表列顺序，因为这样将按照顺序显示约定好的列）</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string GetTopSqlBy(string tableName, int topCount, List<string> showColNameList = null,
            string whereStr = "", string orderByStr = "", string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // showColNameList sets the column order. A null list is allowed.
            return DbFactory.GetTopInstance(connName).GetTopSqlBy(tableName, topCount, showColNameList, whereStr, orderByStr, connName, connString);
        }

        /// <summary>
        /// 获取前topcount行数
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="topCount">取几行</param>
        /// <param name="showColNameStr">要显示的列，默认*，关注表列顺序，因为这样将按照顺序显示约定好的列</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static string GetTopSqlBy(string tableName, int topCount, string showColNameStr = "*", string whereStr = "",
               string orderByStr = "",
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // showColNameStr goes in as text and defaults to "*".
            return DbFactory.GetTopInstance(connName).GetTopSqlBy(tableName, topCount, showColNameStr, whereStr, orderByStr, connName, connString);
        }

        /// <summary>
        /// 获取DataTable前topcount行数（不关注表列顺序，坚持默认*就可以）
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="topCount">取几行</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataTable GetTop(string tableName, int topCount, string whereStr = "", string orderByStr = "",
        string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Runs the top query and returns its rows.
            return DbFactory.GetTopInstance(connName).GetTop(tableName, topCount, whereStr, orderByStr, connName, connString);

        }

        /// <summary>
        /// 获取DataTable前topcount行数
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="topCount">取几行</param>
        /// <param name="showColNameList">要显示的列集合（关注表列顺序，因为这样将按照顺序显示约定好的列）</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataTable GetTopBy(string tableName, int topCount, List<string> showColNameList = null,
            string whereStr = "", string orderByStr = "",
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // This is the list form. The columns follow the order of the list.
            return DbFactory.GetTopInstance(connName).GetTopBy(tableName, topCount, showColNameList, whereStr, orderByStr, connName, connString);
        }

        /// <summary>
        /// 获取DataTable前topcount行数
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="topCount">取几行</param>
        /// <param name="showColNameStr">要显示的列，默认*，关注表列顺序，因为这样将按照顺序显示约定好的列</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="orderByStr">排序orderby语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static DataTable GetTopBy(string tableName, int topCount, string showColNameStr = "*", string whereStr = "",
            string orderByStr = "",
            string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // This is the string form, with "*" by default.
            return DbFactory.GetTopInstance(connName).GetTopBy(tableName, topCount, showColNameStr, whereStr, orderByStr, connName, connString);

        }


        /// <summary>
        /// 获取统计行数语句
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <returns></returns>
        public static string GetCountSql(string tableName, string whereStr)
        {
            // Builds the count SQL only; no connection is used.
            return ICountImp.GetInstance().GetCountSql(tableName, whereStr);
        }

        /// <summary>
        /// 获取统计行数
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">where语句,尽量包含表前缀,例如：” where a.id='1' and a.name=’abc’ “，也可以是GetWhereStr拼装生成的语句</param>
        /// <param name="connName">连接池名称key</param>
        /// <param name="connString">连接字符串（非必须）</param>
        /// <returns></returns>
        public static int GetCount(string tableName, string whereStr, string connName = "", string connString = "")
        {
            connName = GetConnName(connName);
            // Runs the count on the resolved connection.
            return ICountImp.GetInstance().GetCount(tableName, whereStr, connName, connString);
        }
        #endregion

        #region 辅助方法集合
        /// <summary>
        /// 外部调用排序工具方法(非必须SQL工具，大部分情况自己排序，建议&符号拼接，可实现复杂排序逻辑)
        /// 将字段正确排序为SQL顺序支持语句
        /// </summary>
        /// <param name="columnName">数据列名称</param>
        /// <param name="sortType">排序类型，默认升序ASC，DESC==逆序</param>
        /// <returns></returns>
        public static string GetOrderByStr(string columnName, SortType sortType = SortType.Asc)
        {
            // Builds a single column and direction fragment; Asc is the default.
            return IOrderImp.GetInstance().GetOrderByStr(columnName, sortType);
        }
        #endregion
    }
}
