/*
 * Extension checks on a DataSet; IsEmpty and IsNullOrEmpty give the same answer.
 */
using System.Data;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 适用于C#对DataSet操作的方法
    /// </summary>
    public static class UtilForDataSet
    {
        /// <summary>
        /// 是否DataSet对象为空
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static bool IsNull(this DataSet ds)
        {
            return ds == null;
        }

        /// <summary>
        /// 是否DataSet对象为空
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static bool IsEmpty(this DataSet ds)
        {
            return IsNullOrEmpty(ds);
        }

        public static bool IsNullOrEmpty(this DataSet ds)
        {
            // Only the first table is inspected, so a set whose first table has no rows counts as
            // empty even if a later table has rows.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return true;
            else return false;
        }
    }
}
