using RENBEDOR.Core.Common;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace RENBEDOR.Service.DataAccess
{
    #region 拼接sql及条件相关的

    /// <summary>
    /// Reads parts of a connection string for the given connection.
    /// </summary>
    interface IConnString
    {
        string GetDatabaseName(string connName, string connString);
        string GetUserId(string connName, string connString);
        string GetPassword(string connName, string connString);
    }

    /// <summary>
    /// insert sql拼接 功能接口
    /// </summary>
    interface IInsertSql
    {
        /// <summary>
        /// 根据属性拼接信心，生产insert语句, 指定目标类型
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="colNameStr"></param>
        /// <param name="colValStr"></param>
        /// <returns></returns>
        string GetInsertSQLByStr(string tableName, string colNameStr, string colValStr);

        /// <summary>
        /// Builds an insert from a name-to-value map using only the listed target columns.
        /// </summary>
        string GetInsertSQLByDicTarget(Dictionary<string, string> dic, string tableName, bool skipNullValue, List<string> targetColumnNameList);

        /// <summary>
        /// Builds an insert from a map, leaving out the listed columns.
        /// </summary>
        string GetInsertSQLByDic(Dictionary<string, string> dic, string tableName, bool skipNullValue, List<string> skipColumnNameList);

        /// <summary>
        /// Builds an insert from one row of the table at rowIndex, using only the target columns.
        /// </summary>
        string GetInsertSQLByDataTableTarget(DataTable dt, string tableName, int rowIndex, bool skipNullValue, List<string> targetColumnNameList);

        /// <summary>
        /// Builds an insert from one row, leaving out the listed columns.
        /// </summary>
        string GetInsertSQLByDataTable(DataTable dt, string tableName, int rowIndex, bool skipNullValue, List<string> skipColumnNameList);

        /// <summary>
        /// Builds one insert per table row, using only the target columns.
        /// </summary>
        List<string> GetInsertSQLListByDataTableTarget(DataTable dt, string tableName, bool skipNullValue, List<string> targetColumnNameList);

        /// <summary>
        /// Builds one insert per table row, leaving out the listed columns.
        /// </summary>
        List<string> GetInsertSQLListByDataTable(DataTable dt, string tableName, bool skipNullValue, List<string> skipColumnNameList);

        /// <summary>
        /// Builds an insert from an object's properties, using only the target columns.
        /// </summary>
        string GetInsertSQLByObjTarget<T>(T t, bool skipNullValue, List<string> targetColumnNameList) where T : class, new();

        /// <summary>
        /// Builds an insert from an object's properties, leaving out the listed columns.
        /// </summary>
        string GetInsertSQLByObj<T>(T t, bool skipNullValue, List<string> skipColumnNameList) where T : class, new();

        /// <summary>
        /// Same as the object overload but writes to the given table name.
        /// </summary>
        string GetInsertSQLByObjTarget<T>(T t, string tableName, bool skipNullValue, List<string> targetColumnNameList) where T : class, new();

        /// <summary>
        /// Same as the object overload with skipped columns, written to the given table name.
        /// </summary>
        string GetInsertSQLByObj<T>(T t, string tableName, bool skipNullValue, List<string> skipColumnNameList) where T : class, new();

        /// <summary>
        /// Builds one insert per object, using only the target columns.
        /// </summary>
        List<string> GetInsertSQLListByObjsTarget<T>(List<T> objs, bool skipNullValue, List<string> targetColumnNameList) where T : class, new();

        /// <summary>
        /// Builds one insert per object, leaving out the listed columns.
        /// </summary>
        List<string> GetInsertSQLListByObjs<T>(List<T> objs, bool skipNullValue, List<string> skipColumnNameList) where T : class, new();

        /// <summary>
        /// Builds one insert per object into the given table, using only the target columns.
        /// </summary>
        List<string> GetInsertSQLListByObjsTarget<T>(List<T> objs, string tableName, bool skipNullValue, List<string> targetColumnNameList) where T : class, new();

        /// <summary>
        /// Builds one insert per object into the given table, leaving out the listed columns.
        /// </summary>
        List<string> GetInsertSQLListByObjs<T>(List<T> objs, string tableName, bool skipNullValue, List<string> skipColumnNameList) where T : class, new();
    }

    /// <summary>
    /// select查询 sql拼接 功能接口
    /// </summary>
    interface ISelect
    {
        /// <summary>
        /// 获取查询语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <returns></returns>
        string GetSelectSQL(string tableName, string whereStr, string orderByStr);

        /// <summary>
        /// 获取查询语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="showColNameList">要查询的列名, 为空返回所有列</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <returns></returns>
        string GetSelectSQL(string tableName, List<string> showColNameList, string whereStr, string orderByStr);
    }

    /// <summary>
    /// delete sql拼接 功能接口
    /// </summary>
    interface IDeleteSql
    {
        /// <summary>
        /// 获取SQLServer delete语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        string GetDeleteSQL(string tableName, string whereStr);

        /// <summary>
        /// 获取SQLServer delete语句,删除所有
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        string GetDeleteSQLAll(string tableName);

        /// <summary>
        /// Builds a delete whose condition compares the key column with the value; equality by
        /// default.
        /// </summary>
        string GetDeleteSQLByKey(string tableName, string keyColumnName, string keyColumnValue,
            SqlCompareType compareType = SqlCompareType.Equal);

        /// <summary>
        /// Builds a delete whose condition uses the map values of the listed key columns.
        /// </summary>
        string GetDeleteSQLByDicAndKeys(Dictionary<string, string> dic, string tableName, List<string> keyColumnNameList);
    }

    #endregion 拼接sql及条件相关的

    #region 获取数据库本身的结构

    /// <summary>
    /// 数据库本身的结构 基础功能接口
    /// </summary>
    interface IStruct
    {
        #region 列

        /// <summary>
        /// 获取列名List 通过TableName或ViewName 
        /// </summary>
        /// <param name="tableOrViewName"></param>
        /// <param name="filterColumnName">筛选的列名，不支持like，只支持包含，*不代表通配符，可为空</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        List<string> GetColumnNameList(string tableOrViewName, string filterColumnName, string connName, string connString);

        #endregion 列

        #region 表

        /// <summary>
        /// 获取表对象
        /// </summary>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataTable GetTableList(string connName, string connString);

        /// <summary>
        /// 获取表名单列
        /// </summary>
        /// <param name="filterTableName">筛选的表名，不支持like，只支持包含，*不代表通配符，可为空</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        List<string> GetTableNameList(string filterTableName, string connName, string connString);

        #endregion 表

        #region 视图

        /// <summary>
        /// 获取试图对象
        /// </summary>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataTable GetViewList(string connName, string connString);

        /// <summary>
        /// 获取视图
        /// </summary>
        /// <param name="filterViewName">筛选的视图名，不支持like，只支持包含，*不代表通配符，可为空</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        List<string> GetViewNameList(string filterViewName, string connName, string connString);

        #endregion 视图

        #region 函数

        /// <summary>
        /// 获取数据库本身的Function结构
        /// </summary>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataTable GetFunctionList(string connName, string connString);

        /// <summary>
        /// 获取开发的Function结构 table值
        /// </summary>
        /// <param name="filterFunctionName">筛选的函数名，不支持like，只支持包含，*不代表通配符，可为空</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        List<string> GetFunctionNameList(string filterFunctionName, string connName, string connString);

        #endregion 函数

        #region 存储过程

        /// <summary>
        /// 获取数据库本身的存储过程结构
        /// </summary>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataTable GetProcedureList(string connName, string connString);

        /// <summary>
        /// 获取开发的存储过程 table值
        /// </summary>
        /// <param name="filterProcedureName">筛选的存储过程名，不支持like，只支持包含，*不代表通配符，可为空</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        List<string> GetProcedureNameList(string filterProcedureName, string connName, string connString);

        #endregion 存储过程
    }

    /// <summary>
    /// 数据库本身的结构 拼接sql功能接口
    /// </summary>
    interface IStructSql
    {
        /// <summary>
        /// 获取表结构的查询语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string GetTableStructSql(string tableName, string connName, string connString);

        /// <summary>
        /// 获取表结构
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataTable GetTableStruct(string tableName, string connName, string connString);
    }

    #endregion 获取数据库本身的结构

    #region 数据库当前开发项目的表结构

    /// <summary>
    /// 修改列 功能接口
    /// </summary>
    interface IAlterColumn
    {
        /// <summary>
        /// 获取增加的列的语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName">要增加列的列名</param>
        /// <param name="appendExistStr">是否拼接存在检查语句</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string AddColumn(string tableName, string columnName, bool appendExistStr, string connName, string connString);

        /// <summary>
        /// 获取增加的列的语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnNameList">要增加列的列名列表</param>
        /// <param name="appendExistStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string AddColumn(string tableName, List<string> columnNameList, bool appendExistStr, string connName, string connString);

        /// <summary>
        /// 获取修改的列的语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName">要修改列的列名</param>
        /// <param name="appendExistStr">是否拼接存在检查语句</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string UpdateColumn(string tableName, string columnName, bool appendExistStr, string connName, string connString);

        /// <summary>
        /// 获取修改的列的语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnNameList">要修改列的列名列表</param>
        /// <param name="appendExistStr">是否拼接存在检查语句</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string UpdateColumn(string tableName, List<string> columnNameList, bool appendExistStr, string connName, string connString);

        /// <summary>
        /// 获取删除的列的语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName">要删除列的列名</param>
        /// <param name="appendExistStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string DeleteColumn(string tableName, string columnName, bool appendExistStr, string connName, string connString);

        /// <summary>
        /// 获取删除的列的语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnNameList">要删除列的列名列表 不为空</param>
        /// <param name="appendExistStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string DeleteColumn(string tableName, List<string> columnNameList, bool appendExistStr, string connName, string connString);
    }

    /// <summary>
    /// 列类型映射 功能接口
    /// </summary>
    interface IColumnTypeMap
    {
        /// <summary>
        /// Turns a stored type and length into the type text used in scripts.
        /// </summary>
        string GetColumnType(string oldColumnType, string columnLength);

        /// <summary>
        /// Builds one column definition line from its parts; nullability is given as a bool.
        /// </summary>
        string GetColumnJoinStr(string columnName, string columnType, string columnLength,
           string primaryKeyStr, string identityStr, string defaultStr, bool isNull);

        /// <summary>
        /// Same as the bool overload but takes the nullability text, such as "null" or "not null",
        /// as read from GetTableStruct.
        /// </summary>
        string GetColumnJoinStr(string columnName, string columnType, string columnLength,
            string primaryKeyStr, string identityStr, string defaultStr, string isNullStr);
    }

    /// <summary>
    /// 获取创建表格sql 功能接口
    /// </summary>
    interface ICreateTableSql
    {
        /// <summary>
        /// 获取当前开发项目指定表名建表语句
        /// </summary>
        /// <param name="tableNameList"></param>
        /// <param name="appendExistStr">是否拼接存在检查语句</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string GetCreateTableSql(List<string> tableNameList, bool appendExistStr, string connName, string connString);

        /// <summary>
        /// 获取当前开发项目所有表建表语句
        /// </summary>
        /// <param name="appendExistStr">是否拼接存在检查语句</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string GetCreateTableSqlAll(bool appendExistStr, string connName, string connString);

        /// <summary>
        /// 获取当前开发项目指定表名建表语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="appendExistStr">是否拼接存在检查语句</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string GetCreateTableSqlEqual(string tableName, bool appendExistStr, string connName, string connString);

        /// <summary>
        /// 获取当前开发项目指定表名建表语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="appendExistStr">是否拼接存在检查语句</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string GetCreateTableSqlLike(string tableName, bool appendExistStr, string connName, string connString);
    }

    #endregion 数据库当前开发项目的表结构

    #region 数据访问

    /// <summary>
    /// 存在检查 功能接口
    /// </summary>
    interface IExist
    {
        /// <summary>
        /// 是否存在数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">筛选条件</param>
        /// <param name="connName">连接名</param>
        /// <param name="connString">连接字符串</param>
        /// <returns></returns>
        bool ExistData(string tableName, string whereStr, string connName, string connString);

        /// <summary>
        /// 是否存在列
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        bool ExistColumn(string tableName, string columnName, string connName, string connString);

        /// <summary>
        /// 是否存在表
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        bool ExistTable(string tableName, string connName, string connString);

        /// <summary>
        /// 是否存在视图
        /// </summary>
        /// <param name="viewName"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        bool ExistView(string viewName, string connName, string connString);

        /// <summary>
        /// 是否存在函数
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        bool ExistFunction(string functionName, string connName, string connString);

        /// <summary>
        /// 是否存在存储过程
        /// </summary>
        /// <param name="produceName"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        bool ExistProcedure(string produceName, string connName, string connString);

        /// <summary>
        /// 是否是自增列
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        bool IsIdentityColumn(string tableName, string columnName, string connName, string connString);
    }

    /// <summary>
    /// 统计个数 功能接口
    /// </summary>
    interface ICount
    {
        /// <summary>
        /// Builds the count query text without running it.
        /// </summary>
        string GetCountSql(string tableName, string whereStr);

        /// <summary>
        /// 统计个数
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">筛选条件</param>
        /// <param name="connName">连接名</param>
        /// <param name="connString">连接字符串</param>
        /// <returns></returns>
        int GetCount(string tableName, string whereStr, string connName, string connString);
    }

    /// <summary>
    /// 获取动态配置Sql 功能接口
    /// </summary>
    interface IDbHelper
    {
        /// <summary>
        /// Resolves the connection string from an explicit string or a connection name.
        /// </summary>
        string GetConnStr(string connName = null, string connString = null);

        /// <summary>
        /// Returns an opened connection that the caller must dispose.
        /// </summary>
        DbConnection GetConnetion(string connName = null, string connString = null);

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns>影响的记录数</returns>
        int ExecuteNonQuery(string sql, string connName = null, string connString = null);

        /// <summary>
        /// Runs all statements in one transaction and returns the summed affected rows.
        /// </summary>
        int ExecuteNonQueryBulk(List<string> sqlList, string connName = null, string connString = null);

        /// <summary>
        /// 返回数据表
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataTable GetDataTable(string sql, string connName = null, string connString = null);

        /// <summary>
        /// 返回数据表集合
        /// </summary>
        /// <param name="sqls">多条SQL语句</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataSet GetDataSet(string sqls, string connName = null, string connString = null);
    }

    /// <summary>
    /// 查询 功能接口
    /// </summary>
    interface ISearchTable
    {
        /// <summary>
        /// 获取单查询
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataTable GetDataTable(string sql, string connName, string connString);

        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataTable GetDataTableByName(string tableName, string whereStr, string orderByStr, string connName, string connString);

        /// <summary>
        /// 获取多个结果集
        /// </summary>
        /// <param name="sqls"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataSet GetDataSet(string sqls, string connName, string connString);

        /// <summary>
        /// 获取多个结果集
        /// </summary>
        /// <param name="sqlList"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataSet GetDataSet(List<string> sqlList, string connName, string connString);

        /// <summary>
        /// 获取对象集合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        List<T> GetList<T>(string whereStr, string orderByStr, string connName, string connString) where T : class, new();

        /// <summary>
        /// 获取对象集合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableName"></param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        List<T> GetListByName<T>(string tableName, string whereStr, string orderByStr, string connName, string connString) where T : class, new();

        /// <summary>
        /// 获取对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        T GetInfo<T>(string whereStr, string orderByStr, string connName, string connString) where T : class, new();

        /// <summary>
        /// 获取对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tableName"></param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        T GetInfoByName<T>(string tableName, string whereStr, string orderByStr, string connName, string connString) where T : class, new();
    }

    /// <summary>
    /// 删除 功能接口
    /// </summary>
    interface IDelete
    {
        /// <summary>
        /// Runs a ready-made delete statement.
        /// </summary>
        int Delete(string sql, string connName, string connString);

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="whereStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int DeleteByName(string tableName, string whereStr, string connName, string connString);

        /// <summary>
        /// 通过key删除一条数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="keyColumnName"></param>
        /// <param name="keyColumnVal"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int DeleteByKey(string tableName, string keyColumnName, string keyColumnVal, string connName, string connString);

        /// <summary>
        /// 通过key删除多条数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="keyColumnName"></param>
        /// <param name="keyColumnValList"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int DeleteManyByKey(string tableName, string keyColumnName, List<string> keyColumnValList, string connName, string connString);

        /// <summary>
        /// 根据对象set的属性做筛选条件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int DeleteBy<T>(T t, string connName, string connString) where T : class, new();

        /// <summary>
        /// Deletes using the object's value of the named key column as the condition.
        /// </summary>
        int DeleteBy<T>(T t, string keyColumnName, string connName, string connString) where T : class, new();

        /// <summary>
        /// 通过key删除对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="keyColumnName"></param>
        /// <param name="keyColumnVal"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int DeleteBy<T>(T t, string keyColumnName, string keyColumnVal, string connName, string connString) where T : class;

        /// <summary>
        /// 删除全部
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int DeleteAll(string tableName, string connName, string connString);
    }

    /// <summary>
    /// 插入 功能接口
    /// </summary>
    interface IInsert
    {
        /// <summary>
        /// Runs a ready-made insert statement.
        /// </summary>
        int Insert(string sql, string connName, string connString);

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="dic"></param>
        /// <param name="skipColumnNameList"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int InsertByDic(string tableName, Dictionary<string, string> dic, List<string> skipColumnNameList, string connName, string connString);

        /// <summary>
        /// 插入
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="skipColumnNameList"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int Insert<T>(T t, bool skipNullValue, List<string> skipColumnNameList, string connName, string connString) where T : class, new();

        /// <summary>
        /// Inserts the object into the given table instead of one derived from its type.
        /// </summary>
        int Insert<T>(T t, string tableName, bool skipNullValue, List<string> skipColumnNameList, string connName, string connString) where T : class, new();

        /// <summary>
        /// 批量插入，通过事物
        /// </summary>
        /// <param name="sqlList"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int BulkInsertSql(List<string> sqlList, string connName, string connString);

        /// <summary>
        /// 批量插入
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="skipColumnNameList"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int BulkInsert<T>(List<T> t, bool skipNullValue, List<string> skipColumnNameList, string connName, string connString) where T : class, new();

        /// <summary>
        /// Inserts every object into the given table.
        /// </summary>
        int BulkInsert<T>(List<T> t, string tableName, bool skipNullValue, List<string> skipColumnNameList, string connName, string connString) where T : class, new();
    }

    #endregion 数据访问

    #region sql server 特定功能

    /// <summary>
    /// 排序拼接 功能接口
    /// </summary>
    interface IOrder
    {
        /// <param name="columnName">列名</param>
        /// <param name="sortType">排序类型</param>
        /// <returns></returns>
        string GetOrderByStr(string columnName, SortType sortType);
    }

    /// <summary>
    /// top查询 功能接口
    /// </summary>
    interface ITop
    {
        /// <summary>
        /// 获取top查询语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount"></param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        string GetTopSql(string tableName, int topCount, string whereStr, string orderByStr, string connName, string connString);

        /// <summary>
        /// 获取top查询语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount"></param>
        /// <param name="showColNameList">要查询的列名, 为空返回所有列</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <returns></returns>
        string GetTopSqlBy(string tableName, int topCount, List<string> showColNameList, string whereStr, string orderByStr, string connName, string connString);

        /// <summary>
        /// 获取top查询语句
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount"></param>
        /// <param name="showColNameStr">要查询的列名用逗号分开, 为空返回所有列</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <returns></returns>
        string GetTopSqlBy(string tableName, int topCount, string showColNameStr, string whereStr, string orderByStr, string connName, string connString);

        /// <summary>
        /// 获取表top查询的数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount"></param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataTable GetTop(string tableName, int topCount, string whereStr, string orderByStr, string connName, string connString);

        /// <summary>
        /// 获取表top查询的数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount"></param>
        /// <param name="showColNameList">要查询的列名 这个List为空为查询所有列</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataTable GetTopBy(string tableName, int topCount, List<string> showColNameList, string whereStr, string orderByStr, string connName, string connString);

        /// <summary>
        /// 获取表top查询的数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="topCount"></param>
        /// <param name="showColNameStr">要查询的列名用逗号分开, 这个字符串为空为查询所有列</param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        DataTable GetTopBy(string tableName, int topCount, string showColNameStr, string whereStr, string orderByStr, string connName, string connString);
    }

    #endregion sql server 特定功能
}
