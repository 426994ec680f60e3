/*
 * Builds delete statements without running them, forwarding each request to UtilForDeleteSQL. It
 * shares no state with IDeleteImp, which builds and executes its own SQL.
 */
using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.DataAccess
{
    internal class IDeleteSqlImp : IDeleteSql
    {
        public static IDeleteSqlImp GetInstance()
        {
            return UtilForSingletonT<IDeleteSqlImp>.Instance;
        }

        public string GetDeleteSQL(string tableName, string whereStr)
        {
            return UtilForDeleteSQL.GetDeleteSQL(tableName, whereStr);
        }
        public string GetDeleteSQLAll(string tableName)
        {
            return UtilForDeleteSQL.GetDeleteSQLAll(tableName);
        }
        /// <summary>
        /// compareType defaults to Equal when the caller gives none.
        /// </summary>
        public string GetDeleteSQLByKey(string tableName, string keyColumnName, string keyColumnValue, SqlCompareType compareType = SqlCompareType.Equal)
        {
            return UtilForDeleteSQL.GetDeleteSQLByKey(tableName, keyColumnName, keyColumnValue, compareType);
        }
        /// <summary>
        /// The dictionary comes first in the arguments, ahead of the table name and the list of key
        /// column names.
        /// </summary>
        public string GetDeleteSQLByDicAndKeys(Dictionary<string, string> dic, string tableName, List<string> keyColumnNameList)
        {
            return UtilForDeleteSQL.GetDeleteSQLByDicAndKeys(dic, tableName, keyColumnNameList);
        }
    }
}
