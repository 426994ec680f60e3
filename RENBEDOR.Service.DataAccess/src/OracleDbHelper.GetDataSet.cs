/*
 * Works like the OLE DB helper but over System.Data.OracleClient. The adapter runs the SQL, Fill
 * adds one table per result set, and the tables are then renamed from the statement text. The
 * using block disposes the connection, and any failure returns null.
 */
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace RENBEDOR.Service.DataAccess
{
    internal partial class OracleDbHelper
    {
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
                using (OracleConnection conn = GetTargetConn(connName, connString))
                {
                    OracleDataAdapter ada = new OracleDataAdapter(sqls, conn);
                    ds = new DataSet();
                    ada.Fill(ds);

                    // 获取表名列表
                    List<string> tableNameList = UtilForSQLText.GetSqlTableNameList(sqls, ";");
                    if (tableNameList != null && tableNameList.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables.Count; i++)
                        {
                            // The i-th result table takes the i-th parsed name. When no names are
                            // parsed, the default names that Fill gives (Table, Table1, …) are
                            // kept.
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
