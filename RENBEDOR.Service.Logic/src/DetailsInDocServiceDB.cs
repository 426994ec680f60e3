/*
 * Stores, lists and removes detail-in-document records in a table whose name comes from the
 * DetailsInDocInfoDB mapping and is looked up once in the shared instance. Values placed into
 * filter text have their single quotes doubled so they stay inside the quoted literal.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 根据详情差异记录单进出管理的逻辑层
    /// </summary>
    public class DetailsInDocServiceDB
    {
        private string tableName;

        #region 单例
        private static DetailsInDocServiceDB instance = null;

        public static DetailsInDocServiceDB GetInstance()
        {
            if (instance == null)
            {
                instance = new DetailsInDocServiceDB();
            }
            return instance;
        }

        private DetailsInDocServiceDB()
        {
            tableName = UtilForDbMapper.GetDbTableName<DetailsInDocInfoDB>();
        }


        /// <summary>
        /// 插入数据
        /// </summary>
        public int Insert(DetailsInDocInfoDB info)
        {
            // Returns the count that DbEntry.Insert reports.
            return DbEntry.Insert<DetailsInDocInfoDB>(info, true, null);
        }

        /// <summary>
        /// list 根据positionTypeIndex
        /// </summary>
        public List<DetailsInDocInfoDB> GetList(string positionTypeIndex)
        {
            // A null or empty index gives an empty filter, so no PositionIndex condition is
            // applied. For example, "A'B" becomes PositionIndex = 'A''B'.
            string whereStr = string.IsNullOrEmpty(positionTypeIndex) ? "" : string.Format("PositionIndex = '{0}'", positionTypeIndex.Replace("'", "''"));

            DataTable dt = DbEntry.GetDataTableByName(tableName, whereStr);
            if (dt == null || dt.Rows.Count == 0)
            {
                // When no rows are found the method returns null, not an empty list, so callers
                // must check for null.
                return null;
            }

            return UtilForT.ToList<DetailsInDocInfoDB>(dt, true);
        }

        /// <summary>
        /// 根据keyID 删除
        /// </summary>
        public int Delete(string keyID)
        {
            // A null key is treated as an empty string, so the filter can still be built. The
            // method returns the number of rows removed.
            string whereStr = string.Format("KeyID = '{0}'", (keyID ?? "").Replace("'", "''"));
            int count = DbEntry.DeleteByName(tableName, whereStr);
            return count;
        }

        #endregion
    }
}
