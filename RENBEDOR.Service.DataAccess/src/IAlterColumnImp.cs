/*
 * Base implementation of column-alteration SQL, used when no provider-specific class applies. Each
 * single-column method checks its arguments, wraps the column in a one-element list and calls the
 * matching list overload. The list overloads return null here, so this class produces no SQL. A
 * provider class that overrides a virtual list overload gets the single-column form through the
 * virtual call.
 */
using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.DataAccess
{
    internal class IAlterColumnImp : IAlterColumn
    {
        /// <summary>
        /// DbFactory.GetAlterColumnInstance returns this instance for a database type with no
        /// dedicated class.
        /// </summary>
        public static IAlterColumnImp GetInstance()
        {
            return UtilForSingletonT<IAlterColumnImp>.Instance;
        }

        public virtual string AddColumn(string tableName, string columnName, bool appendExistStr, string connName, string connString)
        {
            // A missing table or column name returns null before any list is built.
            if (string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(columnName))
            {
                return null;
            }
            var columnNameList = new List<string>() { columnName };
            // The call goes through virtual dispatch, so a subclass override of the list overload
            // also handles this single-column call.
            return this.AddColumn(tableName, columnNameList, appendExistStr, connName, connString);
        }

        /// <summary>
        /// Returns null for any input, whatever appendExistStr holds.
        /// </summary>
        public virtual string AddColumn(string tableName, List<string> columnNameList, bool appendExistStr, string connName, string connString)
        {
            return null;
        }

        public virtual string UpdateColumn(string tableName, string columnName, bool appendExistStr, string connName, string connString)
        {
            // Same argument check as AddColumn.
            if (string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(columnName))
            {
                return null;
            }
            var columnNameList = new List<string>() { columnName };
            return this.UpdateColumn(tableName, columnNameList, appendExistStr, connName, connString);
        }

        /// <summary>
        /// Returns null, like AddColumn's list form.
        /// </summary>
        public virtual string UpdateColumn(string tableName, List<string> columnNameList, bool appendExistStr, string connName, string connString)
        {
            return null;
        }

        public virtual string DeleteColumn(string tableName, string columnName, bool appendExistStr, string connName, string connString)
        {
            // Same argument check as AddColumn.
            if (string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(columnName))
            {
                return null;
            }
            var columnNameList = new List<string>() { columnName };
            return this.DeleteColumn(tableName, columnNameList, appendExistStr, connName, connString);
        }

        /// <summary>
        /// Returns null, like AddColumn's list form.
        /// </summary>
        public virtual string DeleteColumn(string tableName, List<string> columnNameList, bool appendExistStr, string connName, string connString)
        {
            return null;
        }
    }
}
