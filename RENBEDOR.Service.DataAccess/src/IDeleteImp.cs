/*
 * Deletes rows by raw SQL, by where string, by one or many key values, by a mapped object's key,
 * or for a whole table. Every path builds a delete statement, runs it through
 * DbHelperService.ExecuteNonQuery and returns the affected-row count. Guards return 0, without
 * running anything, when a required input is empty. The object-based overloads chain: the key
 * comes from mapping metadata or the property dictionary, then the table name comes from T's
 * mapping.
 */
using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.DataAccess
{
    internal class IDeleteImp : IDelete
    {
        public static IDeleteImp GetInstance()
        {
            return UtilForSingletonT<IDeleteImp>.Instance;
        }

        public int Delete(string sql, string connName, string connString)
        {
            // A return of 0 means either that nothing was deleted or that nothing was run.
            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }
            var effectNums = DbHelperService.GetInstance().ExecuteNonQuery(sql, connName, connString);
            return effectNums;
        }

        public int DeleteByName(string tableName, string whereStr, string connName, string connString)
        {
            // An empty where string returns 0 instead of deleting the whole table. DeleteAll is
            // the only method here whose SQL has no where clause.
            if (string.IsNullOrEmpty(whereStr))
            {
                return 0;
            }
            var whereStr2 = UtilForWhereStr.GetWhereStr(whereStr, false);
            // A second check runs after normalisation: a where string that UtilForWhereStr judges
            // null also returns 0.
            if (UtilForWhereStr.IsNullWhereStr(whereStr2))
            {
                return 0;
            }
            // tableName is not checked here; it is inserted as given.
            var sql = string.Format("delete from {0} where {1}",tableName, whereStr2);
            var n = Delete(sql, connName, connString);
            return n;
        }

        public int DeleteByKey(string tableName, string keyColumnName, string keyColumnVal, string connName, string connString)
        {
            // Only the key column name is required; an empty keyColumnVal is still passed to
            // GetWhereStrByKey.
            if (string.IsNullOrEmpty(keyColumnName))
            {
                return 0;
            }
            var whereStr = UtilForWhereStr.GetWhereStrByKey(keyColumnName, keyColumnVal, false);
            var sql = string.Format("delete from {0} where {1}", tableName, whereStr);
            var effectNums = Delete(sql, connName, connString);
            return effectNums;
        }

        public int DeleteManyByKey(string tableName, string keyColumnName, List<string> keyColumnValList, string connName, string connString)
        {
            if (string.IsNullOrEmpty(keyColumnName))
            {
                return 0;
            }
            if (keyColumnValList == null || keyColumnValList.Count == 0)
            {
                return 0;
            }
            // The values are joined by GetWhereStrJoin into the list for a single IN clause.
            var whereStr = UtilForWhereStr.GetWhereStrJoin(keyColumnValList);
            // Example: table T with key Id gives "delete from T where Id in (...)", one statement
            // covering all the values.
            var sql = string.Format("delete from {0} where {1} in ({2})", tableName, keyColumnName, whereStr);
            var effectNums = Delete(sql, connName, connString);
            return effectNums;
        }

        public int DeleteBy<T>(T t, string connName, string connString) where T : class, new()
        {
            if (t == null)
            {
                return 0;
            }

            // The key column and value come from T's mapping metadata; if no key column is mapped,
            // nothing is deleted.
            var keyObj = UtilForDbMapper.GetKeyColumnObj<T>(t);
            if (keyObj == null || string.IsNullOrEmpty(keyObj.KeyDbColumnName))
            {
                return 0;
            }
            // The key value is converted to a string with "" as the fallback, and an empty result
            // stops the delete.
            var keyVal = UtilForString.ToString(keyObj.KeyPropertyValue, "");
            if (string.IsNullOrEmpty(keyVal))
            {
                return 0;
            }

            // Hands off to the overload that builds the where string from the key column and
            // value.
            return DeleteBy<T>(t, keyObj.KeyDbColumnName, keyVal, connName, connString);
        }

        public int DeleteBy<T>(T t, string keyColumnName, string connName, string connString) where T : class, new()
        {
            if (t == null)
            {
                return 0;
            }
            // The key value is looked up in t's property dictionary under keyColumnName; an empty
            // dictionary or an empty value returns 0.
            var dic = UtilForDbMapper.GetPropertyDic<T>(t,true,false);
            if (dic == null || dic.Count == 0)
            {
                return 0;
            }
            var val = UtilForDictionary.GetValueByKey(dic, keyColumnName,true);
            if (string.IsNullOrEmpty(val))
            {
                return 0;
            }
            return DeleteBy<T>(t, keyColumnName, val, connName, connString);
        }

        /// <summary>
        /// Final step of the object chain. Unlike the other methods, this one checks no value, only
        /// t and the key column name.
        /// </summary>
        public int DeleteBy<T>(T t, string keyColumnName, string keyColumnVal, string connName, string connString) where T : class
        {
            if (t == null || string.IsNullOrEmpty(keyColumnName))
            {
                return 0;
            }
            // The table name comes from T's mapping, not from the caller.
            var tableName = UtilForDbMapper.GetDbTableName<T>();
            var whereStr = IWhereImp.GetInstance().GetWhereStrByKey(keyColumnName, keyColumnVal, false);
            var sql = string.Format("delete from {0} where {1}", tableName, whereStr);
            // Runs through DbHelperService directly rather than through Delete; the effect is the
            // same because this SQL is never empty.
            var effectNums = DbHelperService.GetInstance().ExecuteNonQuery(sql, connName, connString);
            return effectNums;
        }

        public int DeleteAll(string tableName, string connName, string connString)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                return 0;
            }

            // Deletes every row of the table.
            var sql = string.Format("delete from {0}", tableName);
            var effectNums = Delete(sql, connName, connString);
            return effectNums;
        }
    }
}
