/*
 * Answers existence questions against a connection. Row existence goes through an ICountImp count.
 * Table, view and column existence run a probe query with the condition 0 = 1, which returns no
 * data; any exception the probe raises becomes false. Function and procedure checks return false
 * in this class, which DbFactory.GetExistInstance returns when no provider class matches.
 */
using System;
using RENBEDOR.Service.CommonUtil;


namespace RENBEDOR.Service.DataAccess
{
    internal class IExistImp : IExist
    {
        public static IExistImp GetInstance()
        {
            return UtilForSingletonT<IExistImp>.Instance;
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        public bool ExistData(string tableName, string whereStr, string connName, string connString)
        {
            // Any positive count means a match. ICountImp returns 0 for an empty table name or
            // when the query yields no rows.
            var n = ICountImp.GetInstance().GetCount(tableName, whereStr, connName, connString);
            return n > 0;
        }


        /// <summary>
        /// 是否存在列
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public virtual bool ExistColumn(string tableName, string columnName, string connName, string connString)
        {
            try
            {
                if (string.IsNullOrEmpty(tableName) || string.IsNullOrEmpty(columnName))
                {
                    return false;
                }
                // Example: ("Name", "Users") gives "select Name from Users where 0 = 1"; the
                // result carries the column schema but no rows.
                var sql = string.Format("select {0} from {1} where 0 = 1", columnName, tableName);
                var dt = DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
                // A null table or one with no columns counts as absent.
                if (dt == null || dt.Columns.Count == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {

                // Every exception becomes false, including a failed connection as well as a bad
                // name, so false does not distinguish a missing column from an unreachable
                // database.
                return false;
            }
        }

        /// <summary>
        /// 是否存在表
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public virtual bool ExistTable(string tableName, string connName, string connString)
        {
            try
            {
                if (string.IsNullOrEmpty(tableName))
                {
                    return false;
                }
                // count(*) with a false condition still returns one row with a count column, so an
                // existing table passes the column check.
                var sql = string.Format("select count(*) as count from {0} where 0 = 1", tableName);
                var dt = DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
                if (dt == null || dt.Columns.Count == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {

                // As in ExistColumn, any failure is reported as false.
                return false;
            }
        }

        /// <summary>
        /// 是否存在View
        /// </summary>
        /// <param name="viewName"></param>
        /// <returns></returns>
        public virtual bool ExistView(string viewName, string connName, string connString)
        {
            try
            {
                if (string.IsNullOrEmpty(viewName))
                {
                    return false;
                }
                // The same probe as ExistTable, so a table name passed here also returns true.
                var sql = string.Format("select count(*) as count from {0} where 0 = 1", viewName);
                var dt = DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
                if (dt == null || dt.Columns.Count == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// 是否存在Function(暂不支持)
        /// </summary>
        /// <param name="functionName"></param>
        /// <returns></returns>
        public virtual bool ExistFunction(string functionName, string connName, string connString)
        {
            // Always false in this base class; the method is virtual so provider classes can
            // override it.
            return false;
        }

        /// <summary>
        /// 是否存在Procedure(暂不支持)
        /// </summary>
        /// <param name="produceName"></param>
        /// <returns></returns>
        public virtual bool ExistProcedure(string produceName, string connName, string connString)
        {
            // Always false in this base class, like ExistFunction.
            return false;
        }

        /// <summary>
        /// 是否主键标识列或自增列
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public virtual bool IsIdentityColumn(string tableName, string columnName, string connName, string connString)
        {
            var a = columnName.ToUpper().Contains("ID");
            return false;
        }

    }
}
