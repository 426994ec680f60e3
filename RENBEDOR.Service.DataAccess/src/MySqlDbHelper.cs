/*
 * Runs SQL against MySQL through MySql.Data, opening a fresh connection for each call. Every
 * public method resolves a connection string with GetConnStr, turns it into a MySqlConnection
 * through GetConnetion and the private GetTargetConn, and disposes it when done. ExecuteNonQuery
 * differs from the sibling helpers: after a successful INSERT it returns the generated identity
 * instead of the row count when one exists. GetDataSet fills several result tables from one
 * command text and labels them with names parsed from the SQL.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// MySQLDB操作的底层处理类
    /// <para>----------------------------------------------</para>
    /// <para>修改日期：2019.4.1</para>
    /// </summary>
    internal class MySqlDbHelper : IDbHelper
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
              // A non-empty connString short-circuits every lookup and is used as-is.
              if (!string.IsNullOrEmpty(connString)) { return connString; }

            // Writing "MainDB".Equals(connName) keeps a null name from throwing; the config branch
            // is taken for that name or when DbConnSource is "appConfig".
            if (UtilForAppConfig.GetAppSettingVal("DbConnSource", "").Equals("appConfig") || "MainDB".Equals(connName))
            {
                return UtilForAppConfig.GetConnectionVal(connName);
            }
            else
            {
                // An unknown name returns an empty string, so the subsequent Open throws and the
                // calling method's catch shapes the result.
                AppDatabase appDatabase = CommonStatic.appDatabaseList.Find(c => c.ConnectionName.Equals(connName));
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
            return new MySqlConnection(GetConnStr(connName, connString));
        }

        /// <summary>
        /// 执行增删改命令语句
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sql, string connName = null, string connString = null)
        {
            // num lives outside the try so the catch can still return the row count when a later
            // step, such as the identity lookup, fails.
            int num = 0;
            try
            {
                using (MySqlConnection conn = GetTargetConn(connName, connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                    {
                        num =  cmd.ExecuteNonQuery();
                    }

                    // 插入成功 判断是否返回id
                    string sqlStr = sql.ToUpper();
                    // Only text whose upper-cased form begins with INSERT triggers the lookup; a
                    // leading space or comment makes it return the plain count.
                    if (num > 0 && sqlStr.StartsWith("INSERT"))
                    {
                        // @@IDENTITY is read on the same open connection because MySQL keeps it
                        // per session, so a new connection would not see this insert's value.
                        MySqlDataAdapter ada = new MySqlDataAdapter("select @@IDENTITY", conn);
                        DataTable table = new DataTable();
                        ada.Fill(table);
                        if (table != null && table.Rows.Count > 0)
                        {
                            // 获取插入的新id
                            object obj = table.Rows[0][0];
                            if (obj == null) { return num; }
                            // A value that int.Parse cannot handle, such as an id above
                            // int.MaxValue, lands in the catch, which returns num.
                            int newID = int.Parse(obj.ToString());
                            return newID == 0 ? num : newID;
                        }
                    }
                    return num;
                }
            }
            catch (Exception es)
            {
                return num;
            }
        }

        /// <summary>
        /// 大批量增删改命令语句
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int ExecuteNonQueryBulk(List<string> sqlList, string connName = null, string connString = null)
        {
            // Null or empty input returns 0 without connecting.
            if (sqlList == null || sqlList.Count == 0) { return 0; }
            int count1 = 0;
            int count2 = 0;
            // Opening and BeginTransaction are outside the try, so connection failures propagate
            // to the caller as exceptions.
            using (MySqlConnection conn = GetTargetConn(connName, connString))
            {
                conn.Open();
                using (MySqlTransaction transaction = conn.BeginTransaction())
                {
                    using (MySqlCommand command = new MySqlCommand())
                    {
                        command.Connection = conn;
                        command.Transaction = transaction;
                        try
                        {
                            for (int i = 0; i < sqlList.Count; i++)
                            {
                                command.CommandText = sqlList[i];
                                count1 = command.ExecuteNonQuery();
                                // Counts of -1 or 0 are skipped; statements reporting 4 and 1 rows
                                // give 5.
                                if (count1 > 0) { count2 += count1; }
                            }
                            transaction.Commit();
                        }
                        catch (Exception es)
                        {
                            // Any failing statement undoes the whole batch, and 0 is returned
                            // regardless of earlier counts.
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
                DataTable table = null;
                // Returns an empty table for no matching rows and null on any error.
                using (MySqlConnection conn = GetTargetConn(connName, connString))
                {
                    conn.Open();
                    MySqlDataAdapter ada = new MySqlDataAdapter(sql, conn);
                    table = new DataTable();
                    ada.Fill(table);
                }
                return table;
            }
            catch (Exception es)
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
        private MySqlConnection GetTargetConn(string connName = null, string connString = null)
        {
            return GetConnetion(connName, connString) as MySqlConnection;
        }

        /// <summary>
        /// 获取DataSet
        /// </summary>
        /// <param name="sqls"></param>
        /// <param name="connName"></param>
        /// <param name="connString"></param>
        /// <returns></returns>
        public DataSet GetDataSet(string sqls, string connName = null, string connString = null)
        {
            try
            {
                DataSet ds = null;
                // There is no explicit Open: the adapter's Fill opens the closed connection itself
                // and closes it again.
                using (MySqlConnection conn = GetTargetConn(connName, connString))
                {
                    MySqlDataAdapter ada = new MySqlDataAdapter(sqls, conn); ;
                    ds = new DataSet();
                    ada.Fill(ds);

                    // 获取表名列表
                    List <string> tableNameList = UtilForSQLText.GetSqlTableNameList(sqls, ";");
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
            }
        }
    }
}
