/*
 * Base create-table SQL generator. The All, Equal and Like variants each build a list of table
 * names and pass it to the virtual GetCreateTableSql, which returns null here for any list. The
 * All and Like lists come from the structure reader that DbFactory selects for connName.
 */
using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.DataAccess
{
    internal class ICreateTableSqlImp : ICreateTableSql
    {
        public static ICreateTableSqlImp GetInstance()
        {
            return UtilForSingletonT<ICreateTableSqlImp>.Instance;
        }

        public virtual string GetCreateTableSql(List<string> tableNameList, bool appendExistStr, string connName, string connString)
        {
            // Provider subclasses override this method; all three variants route through it.
            return null;
        }

        public virtual string GetCreateTableSqlAll(bool appendExistStr, string connName, string connString)
        {
            // Passes null as the name filter to the structure reader.
            var tableNameList = DbFactory.GetStructInstance(connName).GetTableNameList(null, connName, connString);
            return GetCreateTableSql(tableNameList, appendExistStr, connName, connString);
        }

        public virtual string GetCreateTableSqlEqual(string tableName, bool appendExistStr, string connName, string connString)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                return null;
            }
            var tableNameList =  new List<string>() { tableName };
            return GetCreateTableSql(tableNameList, appendExistStr, connName, connString);
        }

        public virtual string GetCreateTableSqlLike(string tableName, bool appendExistStr, string connName, string connString)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                return null;
            }
            // Unlike Equal, the name is passed to the structure reader as a filter, and whatever
            // list the reader returns is used instead of the name itself.
            var tableNameList = DbFactory.GetStructInstance(connName).GetTableNameList(tableName, connName, connString);
            return GetCreateTableSql(tableNameList, appendExistStr, connName, connString);
        }

    }
}
