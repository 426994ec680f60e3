using System.Collections.Generic;
using System.Data;
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.DataAccess
{
	/// <summary>
	/// Static facade over DbEntry. Every method passes its arguments through unchanged, so empty
	/// sql, an empty connName and an empty connString all behave exactly as DbEntry decides.
	/// Defaults here are "" for both connection arguments.
	/// </summary>
	public class DbHelper
	{
		/// <summary>
		///执行sql获取DataTable 
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="connName"></param>
		/// <param name="connString"></param>
		/// <returns></returns>
		public static DataTable GetDataTable(string sql, string connName = "", string connString = "")
		{
			// GetDataTable and Search make the identical DbEntry call; change both together if one
			// should diverge.
			return DbEntry.GetDataTable(sql, connName, connString);
		}
		/// <summary>
		///执行sql获取DataTable 
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="connName"></param>
		/// <param name="connString"></param>
		/// <returns></returns>
		 
		public static DataTable Search(string sql, string connName = "", string connString = "")
		{
			// Alias of GetDataTable, kept as a separate entry point for callers that use this
			// name.
			return DbEntry.GetDataTable(sql, connName, connString);
		}
		/// <summary>
		/// 根据表名，whereStr，获取DataTable 
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="whereStr"></param>
		/// <param name="orderByStr"></param>
		/// <returns></returns>
		public static DataTable GetDataTableByName(string tableName, string whereStr = "", string orderByStr = "", string connName = "", string connString = "")
		{
			return DbEntry.GetDataTableByName(tableName, whereStr, orderByStr, connName, connString);
		}
		/// <summary>
		/// 关系数据库执行非查询语句 
		/// </summary>
		/// <param name="sql"></param>
		/// <returns></returns>
		
		public static int ExecuteNonQuery(string sql, string connName = "", string connString = "")
		{
			return DbEntry.ExecuteNonQuery(sql, connName, connString);
		}
		/// <summary>
		/// 关系数据库执行非查询语句 
		/// </summary>
		/// <param name="sql"></param>
		/// <returns></returns>
		public static int ExecuteSql(string sql, string connName = "", string connString = "")
		{
			// Alias of ExecuteNonQuery; both reach DbEntry.ExecuteNonQuery.
			return DbEntry.ExecuteNonQuery(sql, connName, connString);
		}
		/// <summary>
		/// 执行Scalar语句，返回字符串结果 
		/// </summary>
		/// <returns></returns>
		public static string ExecuteScalar(string sql, string connName = "", string connString = "")
		{
			return DbEntry.ExecuteScalar(sql, connName, connString);
		}
		/// <summary>
		/// 执行Scalar语句，返回数值结果 
		/// </summary>
		/// <returns></returns>
		public static int ExecuteScalarInt(string sql, string connName = "", string connString = "")
		{
			return DbEntry.ExecuteScalarInt(sql, connName, connString);
		}
		/// <summary>
		/// 判断是否存在符合条件的记录 
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="whereStr"></param>
		/// <returns></returns>
		public static bool ExistData(string tableName, string whereStr, string connName = "", string connString = "")
		{
			return DbEntry.ExistData(tableName, whereStr, connName, connString);
		}
		/// <summary>
		/// 批量执行SQL 
		/// </summary>
		/// <param name="sqlList"></param>
		/// <returns></returns>
		
		public static int ExecuteNonQueryBulk(List<string> sqlList, string connName = "", string connString = "")
		{
			// The list goes to DbEntry as given; an empty or null list is not filtered here.
			return DbEntry.ExecuteNonQueryBulk(sqlList, connName, connString);
		}
	}
}
