/*
 * Fills a DataSet from one or more OLE DB statements, then renames its tables after the names
 * parsed from the SQL text. GetTargetConn supplies the connection from the connection name or an
 * explicit string, and the using block disposes it. Any exception returns null instead of a
 * DataSet.
 */
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace RENBEDOR.Service.DataAccess
{
    internal partial class AccessDbHelper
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
                using (OleDbConnection conn = GetTargetConn(connName, connString))
                {
                    OleDbDataAdapter ada = new OleDbDataAdapter(sqls, conn);
                    ds = new DataSet();
                    ada.Fill(ds);

                    // 获取表名列表
                    List<string> tableNameList = UtilForSQLText.GetSqlTableNameList(sqls, ";");
                    if (tableNameList != null && tableNameList.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables.Count; i++)
                        {
                            // Names are matched by position: result table i takes the i-th name
                            // parsed from the ;-separated SQL.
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
