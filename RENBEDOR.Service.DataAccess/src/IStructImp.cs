/*
 * Reads schema metadata for a named connection. Column names come from a query that returns no
 * rows against the table or view, whose result columns are then read. Table, view, function and
 * procedure names come from virtual list methods that return null here. Their name-list
 * counterparts therefore return empty lists unless a subclass overrides the list method to return
 * a DataTable with a string "name" column. Every name-list method can narrow its result with a
 * case-insensitive substring filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENBEDOR.Core.Common;
using System.Data;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 操作表结构
    /// </summary>
    internal class IStructImp : IStruct
    {
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static IStructImp GetInstance()
        {
            return UtilForSingletonT<IStructImp>.Instance;
        }



        /// <summary>
        /// 获取表或视图的字段列表
        /// --
        /// </summary>
        /// <param name="tableOrViewName">表或视图名称。如果是Oracle数据库，则名称是要大写的，其他数据库不需要大写</param>
        /// <param name="filterColumnName">对字段名称列表按照字段名称的模糊查询（为null则不过滤）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public virtual List<string> GetColumnNameList(string tableOrViewName, string filterColumnName, string connName, string connString)
        {

            // Any exception raised by DbFactory, the query or the filter is swallowed and turned
            // into an empty list. A failed lookup and a table with no matching columns look the
            // same to the caller.
            try
            {
                if (string.IsNullOrEmpty(tableOrViewName))
                {
                    return new List<string>();
                }
                // The database type of connName decides how the table or view name is quoted
                // before it goes into the SQL.
                DatabaseType databaseType = DbFactory.GetDatabaseType(connName);
                string tableOrViewNameWithLable = tableOrViewName;
                // MySQL gets backticks and Oracle is left unquoted. Every other type gets square
                // brackets, so "User" becomes `User` on MySQL and [User] on, for example, SQL
                // Server.
                if (databaseType == DatabaseType.MySql)
                {
                    tableOrViewNameWithLable = $"`{tableOrViewName}`";
                }
                else if (databaseType != DatabaseType.Oracle)
                {
                    tableOrViewNameWithLable = $"[{tableOrViewName}]";
                }
                // "0 = 1" is never true, so the result has the table's columns but no rows. This
                // gives the schema without reading data, for example "select * from [User] where 0
                // = 1".
                string sql = string.Format(@"select * from {0} where 0 = 1", tableOrViewNameWithLable);

                DataTable dataTable = DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
                // A null result or one with no columns gives an empty list rather than null.
                if (dataTable == null || dataTable.Columns.Count == 0)
                {
                    return new List<string>();
                }

                List<string> cnList = new List<string>();
                foreach (DataColumn dc in dataTable.Columns)
                {
                    cnList.Add(dc.ColumnName);
                }

                if (string.IsNullOrEmpty(filterColumnName))
                {
                    return cnList;
                }

                // Both sides are upper-cased, so the match ignores case. Filter "id" keeps
                // "UserId" and "ID" but drops "Name".
                return cnList.Where(c => c.ToUpper().Contains(filterColumnName.ToUpper())).ToList();

            }
            catch (Exception)
            {
                return new List<string>();
            }
        }


        /// <summary>
        /// 获取全部的表
        ///     Oracle可能会失效
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetTableList(string connName, string connString)
        {
            // Returns null in this class, which makes GetTableNameList return an empty list.
            return null;
        }

        /// <summary>
        /// 获取全部的表名
        /// </summary>
        /// <param name="filterTableName">对表名进行模糊查询（为null则不查）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public virtual List<string> GetTableNameList(string filterTableName, string connName, string connString)
        {
            DataTable table = GetTableList(connName, connString);
            // A null or empty table from GetTableList (as in this class) ends the lookup with an
            // empty list.
            if (UtilForDataTable.IsNullOrEmpty(table))
            {
                return new List<string>();
            }
            // Each row must have a "name" column. This method has no try/catch, so DataRow.Field
            // throws out of it if that column is missing.
            List<string> list = table.AsEnumerable().Select(d => d.Field<string>("name")).ToList();

            if (string.IsNullOrEmpty(filterTableName))
            {
                // A null or empty filter returns every name unfiltered.
                return list;
            }

            //模糊查询表名称
            return list.Where(c => c.ToUpper().Contains(filterTableName.ToUpper())).ToList();
        }


        /// <summary>
        /// 获取全部的视图
        ///     Oracle可能会失效
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetViewList(string connName, string connString)
        {
            // Returns null here, so GetViewNameList yields an empty list unless this is
            // overridden.
            return null;
        }

        /// <summary>
        /// 获取全部的视图名
        /// </summary>
        /// <param name="filterViewName">对视图名进行模糊查询（为null则不查）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public virtual List<string> GetViewNameList(string filterViewName, string connName, string connString)
        {
            DataTable table = GetViewList(connName, connString);
            if (UtilForDataTable.IsNullOrEmpty(table))
            {
                return new List<string>();
            }
            // Uses the same "name" column contract and the same case-insensitive substring filter
            // as GetTableNameList.
            List<string> list = table.AsEnumerable().Select(d => d.Field<string>("name")).ToList();

            if (string.IsNullOrEmpty(filterViewName))
            {
                return list;
            }

            //模糊查询表名称
            return list.Where(c => c.ToUpper().Contains(filterViewName.ToUpper())).ToList();
        }


        /// <summary>
        /// 获取全部的函数
        ///     Oracle可能会失效
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetFunctionList(string connName, string connString)
        {
            // Returns null here, so GetFunctionNameList yields an empty list unless this is
            // overridden.
            return null;
        }

        /// <summary>
        /// 获取全部的函数名
        /// </summary>
        /// <param name="filterFunctionName">对函数名称进行模糊查询（为null则不查）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public virtual List<string> GetFunctionNameList(string filterFunctionName, string connName, string connString)
        {
            DataTable table = GetFunctionList(connName, connString);
            if (UtilForDataTable.IsNullOrEmpty(table))
            {
                return new List<string>();
            }
            // Function names are read from the "name" column of each row returned by
            // GetFunctionList.
            List<string> list = table.AsEnumerable().Select(d => d.Field<string>("name")).ToList();

            if (string.IsNullOrEmpty(filterFunctionName))
            {
                return list;
            }

            //模糊查询表名称
            return list.Where(c => c.ToUpper().Contains(filterFunctionName.ToUpper())).ToList();
        }


        /// <summary>
        /// 获取全部的存储过程
        ///     Oracle可能会失效
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetProcedureList(string connName, string connString)
        {
            // Returns null here, so GetProcedureNameList yields an empty list unless this is
            // overridden.
            return null;
        }

        /// <summary>
        /// 获取全部的存储过程名
        /// </summary>
        /// <param name="filterProcedureName">对存储过程名称进行模糊查询（为null则不查）</param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public virtual List<string> GetProcedureNameList(string filterProcedureName, string connName, string connString)
        {
            DataTable table = GetProcedureList(connName, connString);
            if (UtilForDataTable.IsNullOrEmpty(table))
            {
                return new List<string>();
            }
            // Procedure names are read from the "name" column. Filtering ignores case, as in the
            // other name lists.
            List<string> list = table.AsEnumerable().Select(d => d.Field<string>("name")).ToList();

            if (string.IsNullOrEmpty(filterProcedureName))
            {
                return list;
            }

            //模糊查询表名称
            return list.Where(c => c.ToUpper().Contains(filterProcedureName.ToUpper())).ToList();
        }
    }
}
