using RENBEDOR.Service.CommonUtil;
using System.Collections.Generic;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 操作数据表或视图的查操作
    /// </summary>
    internal class ISelectImp : ISelect
    {
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static ISelectImp GetInstance()
        {
            return UtilForSingletonT<ISelectImp>.Instance;
        }

        /// <summary>
        /// 获取查询sql
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <returns></returns>
        public string GetSelectSQL(string tableName, string whereStr = "", string orderByStr = "")
        {
            // whereStr and orderByStr default to "" so either can be left out. How they are placed
            // in the statement is decided by UtilForSelectSQL.
            return UtilForSelectSQL.GetSelectSQL(tableName, whereStr, orderByStr);
        }

        /// <summary>
        /// 获取查询sql
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="showColNameList"></param>
        /// <param name="whereStr"></param>
        /// <param name="orderByStr"></param>
        /// <returns></returns>
        public string GetSelectSQL(string tableName, List<string> showColNameList, string whereStr = "", string orderByStr = "")
        {
            // showColNameList chooses the columns to return. The rest of the statement is formed
            // as in the overload above.
            return UtilForSelectSQL.GetSelectSQL(tableName, showColNameList, whereStr, orderByStr);
        }
    }
}
