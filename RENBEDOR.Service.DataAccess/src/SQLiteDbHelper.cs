/*
 * Runs SQL against SQLite files through System.Data.SQLite, opening a new connection per call.
 * GetConnStr turns a configured path into a "Data Source = ..." string, expanding a leading "~" to
 * the application's startup folder; GetConnetion and GetTargetConn wrap it in a SQLiteConnection.
 * Queries report failure as null, single statements as 0, and the batch method logs the failing
 * statement before rolling back. GetDataTable and GetDataSet also name their result tables from
 * the SQL text.
 */
using RENBEDOR.Core.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// SQLiteDB操作的底层处理类
    /// <para>----------------------------------------------</para>
    /// <para>修改日期：2019.4.1</para>
    /// </summary>
    internal class SQLiteDbHelper : IDbHelper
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
            // An explicit connString is returned as-is, so it must already be a full connection
            // string and is not prefixed with "Data Source".
            if (!string.IsNullOrEmpty(connString)) { return connString; }
            // Without a name there is nothing to look up, so the result is an empty string.
            if (string.IsNullOrEmpty(connName)) { return string.Empty; }

            string temp = string.Empty;
            // Config connection strings are used for "MainDB" or when DbConnSource is "appConfig";
            // otherwise the shared appDatabaseList entry supplies the path.
            if (RENBEDOR.Service.CommonUtil.UtilForAppConfig.GetAppSettingVal("DbConnSource", "").Equals("appConfig") || connName.Equals("MainDB"))
            {
                temp = RENBEDOR.Service.CommonUtil.UtilForAppConfig.GetConnectionVal(connName);
            }
            else
            {
                AppDatabase appDatabase = CommonStatic.appDatabaseList.Find(c => c.ConnectionName.Equals(connName));
                if (appDatabase == null) { return string.Empty; }

                temp = appDatabase.ConnectionString;
            }

            // Replace swaps every "~", not only the first; for "~\db\a.db" the path becomes the
            // startup folder followed by "\db\a.db".
            if (temp.StartsWith("~"))
            {
                temp = temp.Replace("~", System.Windows.Forms.Application.StartupPath);
            }
            // Only lookup results get this prefix, so configured values hold a bare file path,
            // e.g. "Data Source = " plus the expanded path.
            return string.Format("Data Source = {0}", temp);
        }

        /// <summary>
        /// 获取数据库链接
        /// </summary>
        /// <returns></returns>
        public DbConnection GetConnetion(string connName = null, string connString = null)
        {
            return new SQLiteConnection(GetConnStr(connName, connString));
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
                // Any failure, including an empty connection string, is caught and reported as 0.
                using (SQLiteConnection conn = GetTargetConn(connName, connString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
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
            // Null or empty lists return 0 without opening the file.
            if (sqlList == null || sqlList.Count == 0) { return 0; }
            int count1 = 0;
            int count2 = 0;
            // curExecSql tracks the statement being run, so the log names the exact one that
            // failed.
            string curExecSql = string.Empty;
            // Opening the connection and starting the transaction happen outside the try, so those
            // errors reach the caller as exceptions.
            using (SQLiteConnection conn = GetTargetConn(connName, connString))
            {
                conn.Open();
                using (SQLiteTransaction transaction = conn.BeginTransaction())
                {
                    using (SQLiteCommand command = new SQLiteCommand(conn))
                    {
                        command.Transaction = transaction;
                        try
                        {
                            for (int i = 0; i < sqlList.Count; i++)
                            {
                                curExecSql = sqlList[i];
                                command.CommandText = sqlList[i];
                                count1 = command.ExecuteNonQuery();
                                // Only positive counts add up; counts 3, -1 and 2 give 5.
                                if (count1 > 0) { count2 += count1; }
                            }
                            transaction.Commit();
                        }
                        catch (Exception es)
                        {
                            // The failing SQL and the full exception are written to the log before
                            // the rollback, because the caller only receives 0.
                            CommonUtil.UtilForLog.Insert("[ ExecuteNonQueryBulk 当前SQL ]：" + curExecSql);
                            CommonUtil.UtilForLog.Insert("[ ExecuteNonQueryBulk 异常信息 ]：" + es.ToString());
                            count2 = 0;
                            // Rolling back discards every statement in the batch, including those
                            // that already succeeded.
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
                DataTable table = null;
                using (SQLiteConnection conn = GetTargetConn(connName, connString))
                {
                    conn.Open();
                    SQLiteDataAdapter ada = new SQLiteDataAdapter(sql, conn);
                    table = new DataTable();
                    ada.Fill(table);

                    // 获取表名
                    string tableName = RENBEDOR.Service.CommonUtil.UtilForSQLText.GetSqlTableName(sql);
                    if (!string.IsNullOrEmpty(tableName)) { table.TableName = tableName; }
                }
                return table;
            }
            catch (Exception)
            {
                // Null means the query or connection failed; an empty table means no rows matched.
                return null;
            }
        }

        /// <summary>
        /// 获取DataSet
        /// </summary>
        /// <param name="sqls"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string sqls, string connName = null, string connString = null)
        {
            try
            {
                DataSet ds = null;
                using (SQLiteConnection conn = GetTargetConn(connName, connString))
                {
                    conn.Open();
                    SQLiteDataAdapter ada = new SQLiteDataAdapter(sqls, conn);
                    ds = new DataSet();
                    ada.Fill(ds);

                    // 获取表名列表
                    List<string> tableNameList = RENBEDOR.Service.CommonUtil.UtilForSQLText.GetSqlTableNameList(sqls, ";");
                    if (tableNameList != null && tableNameList.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables.Count; i++)
                        {
                            ds.Tables[i].TableName = tableNameList[i];
                        }
                    }
                }
                return ds;
            }
            catch (Exception es)
            {
                return null;
            };
        }

        /// <summary>
        /// 获取目标数据库链接
        /// </summary>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        private SQLiteConnection GetTargetConn(string connName = null, string connString = null)
        {
            // GetConnetion here always builds a SQLiteConnection, so the cast succeeds.
            return GetConnetion(connName, connString) as SQLiteConnection;
        }
    }
}
