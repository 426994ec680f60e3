/*
 * Builds an ORDER BY fragment from a column name and a sort direction. An empty or null column
 * name yields "", so a caller can append the result to a query and get no ordering.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Core.Common;
namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 操作数据表或视图的排序
    /// --
    /// 
    /// </summary>
    internal class IOrderImp : IOrder
    {

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static IOrderImp GetInstance()
        {
            return UtilForSingletonT<IOrderImp>.Instance;
        }

        /// <summary>
        /// 获取OrderByStr语句
        /// </summary>
        /// <param name="columnName">排序字段名称（为空则返回空字符串）</param>
        /// <param name="sortType">排序方式</param>
        /// <returns></returns>
        public string GetOrderByStr(string columnName, SortType sortType)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return "";
            }
            // Only SortType.Asc maps to "asc"; every other value falls through to "desc".
            string sortTypeStr = (sortType == SortType.Asc) ? "asc" : "desc";
            // Example: columnName "age" with SortType.Desc gives "order by age desc". The column
            // name is inserted as given, without quoting.
            return $"order by {columnName} {sortTypeStr}";
        }

    }
}
