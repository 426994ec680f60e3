/*
 * Runs SQL against Oracle through System.Data.OracleClient, opening a new connection for every
 * call. Each public method resolves a connection string with GetConnStr, builds an
 * OracleConnection through GetConnetion and the private GetTargetConn, executes, and disposes the
 * connection. Single statements report errors as 0 and queries as null, while ExecuteNonQueryBulk
 * runs its statements in one transaction and rolls all of them back on the first failure.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// OracleDB操作的底层处理类
    /// <para>----------------------------------------------</para>
    /// <para>修改日期：2019.4.1</para>
    /// </summary>
    internal partial class OracleDbHelper : IDbHelper
    {
        /// <summary>
        /// 获取连接字符传
        /// <para>将当前配置文件的数据库路径读取出来，转换为正确的数据库连接语句</para>
        /// </summary>
        /// <param name="connName">数据库连接名称</param>
        /// <param name="connString">数据库连接字符串</param>
        /// <returns>数据库连接字符串</returns>
        public string GetConnStr(string connName = null, string connString = null)
        {
            // A non-empty explicit string is returned untouched, ignoring connName.
            if (!string.IsNullOrEmpty(connString)) { return connString; }

            // Config connection strings are used for "MainDB" or when DbConnSource is "appConfig";
            // otherwise the shared appDatabaseList decides.
            if (UtilForAppConfig.GetAppSettingVal("DbConnSource", "").Equals("appConfig") || "MainDB".Equals(connName))
            {
                return UtilForAppConfig.GetConnectionVal(connName);
            }
            else
            {
                AppDatabase appDatabase = CommonStatic.appDatabaseList.Find(c => c.ConnectionName.Equals(connName));
                // A missing entry gives an empty string, which makes the later Open throw.
                if (appDatabase == null) { return string.Empty; }

                return appDatabase.ConnectionString;
            }
        }

        /// <summary>
        /// 获取数据库链接
        /// </summary>
        /// <returns></returns>
        public DbConnection GetConnetion(string connName = null, string connString = null)
        {
            // Builds a new, unopened OracleConnection that the caller must open and dispose.
            return new OracleConnection(GetConnStr(connName, connString));
        }

        /// <summary>
        /// 执行增删改命令语句
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sql, string connName = null, string connString = null)
        {
            try
            {
                // Every error, including a bad connection string, is caught and returned as 0, the
                // same value as a statement that changed no rows.
                using (OracleConnection conn = GetTargetConn(connName, connString))
                {
                    conn.Open();
                    using (OracleCommand cmd = new OracleCommand(sql, conn))
                    {
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception es)
            {
                return 0;
            }
        }

        /// <summary>
        /// 大批量增删改命令语句
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int ExecuteNonQueryBulk(List<string> sqlList, string connName = null, string connString = null)
        {
            // Null or empty lists return 0 without connecting.
            if (sqlList == null || sqlList.Count == 0) { return 0; }
            int count1 = 0;
            int count2 = 0;
            // Connection and transaction setup is outside the try, so failures there propagate as
            // exceptions.
            using (OracleConnection conn = GetTargetConn(connName, connString))
            {
                conn.Open();
                using (OracleTransaction transaction = conn.BeginTransaction())
                {
                    using (OracleCommand command = new OracleCommand())
                    {
                        command.Connection = conn;
                        command.Transaction = transaction;
                        try
                        {
                            for (int i = 0; i < sqlList.Count; i++)
                            {
                                command.CommandText = sqlList[i];
                                count1 = command.ExecuteNonQuery();
                                // Non-positive counts, such as the -1 from DDL, are skipped;
                                // counts 2, -1 and 3 total 5.
                                if (count1 > 0) { count2 += count1; }
                            }
                            transaction.Commit();
                        }
                        catch (Exception es)
                        {
                            // A single failure rolls back every statement in the list and the
                            // result is 0.
                            count2 = 0;
                            transaction.Rollback();
                        }
                    }
                }
            }
            return count2;
        }

        /// <summary>
        /// 获取数据表对象
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string sql, string connName = null, string connString = null)
        {
            try
            {
                // An empty table means no rows matched; null means the query or connection failed.
                DataTable table = null;
                using (OracleConnection conn = GetTargetConn(connName, connString))
                {
                    conn.Open();
                    OracleDataAdapter ada = new OracleDataAdapter(sql, conn);
                    table = new DataTable();
                    ada.Fill(table);
                }
                return table;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取目标数据库链接
        /// </summary>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        private OracleConnection GetTargetConn(string connName = null, string connString = null)
        {
            // GetConnetion here always constructs an OracleConnection, so the cast succeeds.
            return GetConnetion(connName, connString) as OracleConnection;
        }
    }
}
