/*
 * Runs SQL against SQL Server through ADO.NET SqlClient. Every call resolves a connection string
 * with GetConnStr, opens a new SqlConnection through GetConnetion and disposes it when done, so no
 * connection is shared between calls. Query and command failures are swallowed: GetDataTable and
 * GetDataSet return null and ExecuteNonQuery returns 0. ExecuteNonQueryBulk runs a list of
 * statements in one transaction and rolls all of them back on error.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// SqlServer 数据操作类
    /// </summary>
    internal class SqlServerDbHelper: IDbHelper
    {
        public string GetConnStr(string connName = null, string connString = null)
        {
            // Precedence: an explicit connString first, then the config file, then the in-memory
            // database list.
            if (!string.IsNullOrEmpty(connString))
            {
                return connString;
            }

            // The config file is used when the DbConnSource app setting is appConfig or the name
            // is MainDB; the connection string is then looked up under connName.
            if (UtilForAppConfig.GetAppSettingVal("DbConnSource", "").Equals("appConfig") || "MainDB".Equals(connName))
            {
                return UtilForAppConfig.GetConnectionVal(connName);
            }

            // Otherwise the name must match a ConnectionName in CommonStatic.appDatabaseList
            // exactly, case included; no match gives an empty string.
            AppDatabase appDatabase = CommonStatic.appDatabaseList.Find(c => c.ConnectionName.Equals(connName));
            if (appDatabase == null)
            {
                return string.Empty;
            }

            return appDatabase.ConnectionString;
        }

        public DbConnection GetConnetion(string connName = null, string connString = null)
        {
            string conn = GetConnStr(connName, connString);
            SqlConnection sqlConn = new SqlConnection(conn);
            // The connection is returned already open; the caller owns it and must dispose it.
            sqlConn.Open();
            return sqlConn;
        }

        public DataTable GetDataTable(string sql, string connName = null, string connString = null)
        {
            try
            {
                DataTable dt = null;
                using (SqlConnection sqlConn = GetTargetConn(connName, connString))
                {
                    // Fill uses the already open connection and leaves it open; the using block
                    // closes it.
                    SqlDataAdapter sda = new SqlDataAdapter(sql, sqlConn);
                    dt = new DataTable();
                    sda.Fill(dt);
                }

                return dt;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public DataSet GetDataSet(string sqls, string connName = null, string connString = null)
        {
            try
            {
                DataSet ds = null;
                using (SqlConnection sqlConn = GetTargetConn(connName, connString))
                {
                    SqlDataAdapter sda = new SqlDataAdapter(sqls, sqlConn);
                    ds = new DataSet();
                    sda.Fill(ds);

                    // Result sets are renamed by position from the names UtilForSQLText finds in
                    // the ;-separated text, so the i-th result set gets the i-th name.
                    List<string> tableNameList = UtilForSQLText.GetSqlTableNameList(sqls, ";");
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
            catch (Exception)
            {
                return null;
            }
        }

        public int ExecuteNonQuery(string sql, string connName = null, string connString = null)
        {
            try
            {
                using (SqlConnection conn = GetTargetConn(connName, connString))
                {
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
                // A failure returns 0, the same value as a statement that changed no rows.
                return 0;
            }
        }

        public int ExecuteNonQueryBulk(List<string> sqlList, string connName = null, string connString = null)
        {
            if (sqlList == null || sqlList.Count == 0)
            {
                return 0;
            }

            int singleCount = 0;
            int resultCount = 0;
            // Opening the connection and starting the transaction happen outside the try, so
            // errors there reach the caller instead of returning 0.
            using (SqlConnection conn = GetTargetConn(connName, connString))
            {
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Transaction = tran;
                        try
                        {
                            for (int i = 0; i < sqlList.Count; i++)
                            {
                                cmd.CommandText = sqlList[i];
                                singleCount = cmd.ExecuteNonQuery();
                                // ExecuteNonQuery returns -1 for statements that report no row
                                // count, such as DDL, so only positive counts are summed; for
                                // example 3, -1 and 2 give 5.
                                if (singleCount > 0)
                                {
                                    resultCount += singleCount;
                                }
                            }
                            tran.Commit();
                            return resultCount;
                        }
                        catch (Exception)
                        {
                            // Any failing statement rolls back every earlier one in the list and
                            // the method returns 0.
                            resultCount = 0;
                            tran.Rollback();
                            return resultCount;
                        }
                    }
                }
            }
        }

        private SqlConnection GetTargetConn(string connName = null, string connString = null)
        {
            return GetConnetion(connName, connString) as SqlConnection;
        }
    }
}
