using System.Collections.Generic;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// UtilForSelectSQL 的摘要说明
    /// </summary>
    public static class UtilForSelectSQL
    {

        /// <summary>
        /// 获取 Select SQl 查询所有
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="whereStr">"1=1 and Name = 'Jack' and Id in ('a','b','c')" 或者 "Name = 'Jack' and Id in ('a','b','c')"</param>
        /// <param name="orderByStr">"order by id desc "</param>
        /// <returns></returns>
        public static string GetSelectSQL(string tableName, string whereStr = "", string orderByStr = "")
        {
            if (string.IsNullOrEmpty(tableName))
            { return ""; }

            whereStr = UtilForWhereStr.GetWhereStr(whereStr, false);
            // orderByStr is appended as given after a space, so it must carry its own "order by".
            return string.Format("select * from {0} where {1} {2}", tableName, whereStr, orderByStr);
        }

        /// <summary>
        /// 获取 Select SQl 查询指定列名
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="showColNameList"></param>
        /// <param name="whereStr">"1=1 and Name = 'Jack' and Id in ('a','b','c')" 或者 "Name = 'Jack' and Id in ('a','b','c')"</param>
        /// <param name="orderByStr">"order by id desc "</param>
        /// <returns></returns>
        public static string GetSelectSQL(string tableName, List<string> showColNameList, string whereStr = "", string orderByStr = "")
        {
            // A null or empty column list falls back to select *.
            if (showColNameList == null || showColNameList.Count == 0)
            { return GetSelectSQL(tableName, whereStr, orderByStr); }

            // An empty table name yields an empty string rather than SQL.
            if (string.IsNullOrEmpty(tableName))
            { return ""; }

            whereStr = UtilForWhereStr.GetWhereStr(whereStr, false);
            // Column names are inserted as given, without quoting.
            string tempShowColName = UtilForList.ToString(showColNameList, ",");
            return string.Format("select {0} from {1} where {2} {3}", tempShowColName, tableName, whereStr, orderByStr);
        }
    }
}
