/*
 * Declares the contract for building UPDATE statement text, which every member returns as a
 * string. Most members come in pairs: one takes a skipColumnNameList, and a Target variant takes a
 * targetColumnNameList in its place. Values come from either a string dictionary or an object of
 * type T. The row is picked by a where string, one key column (with or without an explicit value)
 * or a list of key columns. The SET-string members and GetUpdateSQLBy take the SET and WHERE parts
 * separately, so a caller can build the SET clause first and then join it with a table name and
 * condition.
 */
using System.Collections.Generic;

namespace RENBEDOR.Service.DataAccess
{
    internal interface IUpdateSql
    {
        string GetUpdateSetStrByDicTarget(Dictionary<string, string> dic, bool skipNullValue, List<string> targetColumnNameList);

        string GetUpdateSetStrByDic(Dictionary<string, string> dic, bool skipNullValue, List<string> skipColumnNameList);

        /// <summary>
        /// Takes a finished SET string, so it can combine the output of the two methods above with
        /// a table name and a where string.
        /// </summary>
        string GetUpdateSQLBy(string tableName, string setStr, string whereStr);
              
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="tableName"></param>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        string GetUpdateSQLByDicTarget(Dictionary<string, string> dic, string tableName, string whereStr, bool skipNullValue, List<string> targetColumnNameList);

        string GetUpdateSQLByDic(Dictionary<string, string> dic, string tableName, string whereStr, bool skipNullValue,
            List<string> skipColumnNameList);

        string GetUpdateSQLByDicTarget(Dictionary<string, string> dic, string tableName, string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> targetColumnNameList);

        string GetUpdateSQLByDic(Dictionary<string, string> dic, string tableName, string keyColumnName, string keyColumnValue, bool skipNullValue,
            List<string> skipColumnNameList);

        /// <summary>
        /// Receives key column names but no key values, so dic is the only argument here that could
        /// supply them.
        /// </summary>
        string GetUpdateSQLByDicAndKeysTarget(Dictionary<string, string> dic, string tableName, List<string> keyColumnNameList, bool skipNullValue, List<string> targetColumnNameList);

        string GetUpdateSQLByDicAndKeys(Dictionary<string, string> dic, string tableName, List<string> keyColumnNameList, bool skipNullValue,
            List<string> skipColumnNameList);

        //相当于update             

        string GetUpdateSQLByObjTarget<T>(T t, string keyColumnName, bool skipNullValue, List<string> targetColumnNameList) where T : class, new();

        /// <summary>
        /// The class, new() constraint limits T to reference types with a public parameterless
        /// constructor.
        /// </summary>
        string GetUpdateSQLByObj<T>(T t, string keyColumnName, bool skipNullValue, List<string> skipColumnNameList) where T : class, new();

        string GetUpdateSQLByObjTarget<T>(T t, string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> targetColumnNameList) where T : class, new();

        string GetUpdateSQLByObj<T>(T t, string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> skipColumnNameList) where T : class, new();

        /// <summary>
        /// Parameter order differs from the dictionary overloads: skipNullValue comes before
        /// whereStr here, so check positional arguments when switching between them.
        /// </summary>
        string GetUpdateSQLByObjTarget<T>(T t, bool skipNullValue, string whereStr, List<string> targetColumnNameList) where T : class, new();

        string GetUpdateSQLByObj<T>(T t, bool skipNullValue, string whereStr, List<string> skipColumnNameList) where T : class, new();
    }
}
