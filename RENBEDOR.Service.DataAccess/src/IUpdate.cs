using System;
using System.Collections.Generic;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// Contract for running UPDATE statements; every member takes a connection name and connection
    /// string instead of holding its own connection.
    /// </summary>
    internal interface IUpdate
    {
        /// <summary>
        /// Runs an already built statement as given, so any escaping of values in the text is the
        /// caller's job.
        /// </summary>
        int Update(string sql, string connName, string connString);

        /// <summary>
        /// 修改　キー設定なし　条件設定あり
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="dic"></param>
        /// <param name="whereStr">ありの場合は先頭にＷＨＥＲＥが必要</param>
        /// <param name="skipColumnNameList"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int UpdateByDic(string tableName, Dictionary<string, string> dic, string whereStr,
            List<string> skipColumnNameList, string connName, string connString);

        /// <summary>
        /// 修改　キー設定あり　条件設定なし
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="dic"></param>
        /// <param name="keyColumnName"></param>
        ///  <param name="keyColumnVal"></param>
        /// <param name="skipColumnNameList"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        int UpdateByKey(string tableName, Dictionary<string, string> dic, string keyColumnName,string keyColumnVal,
            List<string> skipColumnNameList, string connName, string connString);

        /// <summary>
        /// Object overload: the key column names the row to change, and skipNullValue leaves null
        /// properties out of the SET list.
        /// </summary>
        int Update<T>(T t, string keyColumnName, bool skipNullValue, List<string> skipColumnNameList,
            string connName, string connString)
            where T : class, new();

        /// <summary>
        /// Condition overload: whereStr, like UpdateByDic, carries its own WHERE keyword.
        /// </summary>
        int Update<T>(T t, bool skipNullValue, String whereStr, List<string> skipColumnNameList,
            string connName, string connString)
            where T : class, new();
    }
}
