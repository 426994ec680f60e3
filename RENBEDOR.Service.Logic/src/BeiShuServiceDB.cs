/*
 * Stores and reads BeiShuInfoDB rows through DbEntry, using one lazily created instance. The table
 * name is resolved once in the constructor and reused by Delete and GetDataTable. GetList builds
 * on GetDataTable and maps its rows to entities.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class BeiShuServiceDB
    {
        private string tableName;
        private static BeiShuServiceDB instance;
        public static BeiShuServiceDB GetInstance()
        {
            if (instance == null) instance = new BeiShuServiceDB();
            return instance;
        }
        private BeiShuServiceDB()
        {
            this.tableName = UtilForDbMapper.GetDbTableName<BeiShuInfoDB>();
        }

        /// <summary>
        /// 插入倍数信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public void Insert(BeiShuInfoDB info)
        {
            DbEntry.Insert<BeiShuInfoDB>(info);
        }

        public void Update(BeiShuInfoDB info)
        {
            // The row to change is matched on its KeyID column.
            DbEntry.Update<BeiShuInfoDB>(info, "KeyID", false);
        }

        public void Delete(string keyId)
        {
            DbEntry.DeleteByKey(this.tableName, "KeyID", keyId);
        }

        public DataTable GetDataTable(string whereStr = null)
        {
            // whereStr is passed to DbEntry unchanged, and ordering by OrderIndex ascending is
            // always requested, so GetList returns entities in that order.
            DataTable table = DbEntry.GetDataTableByName(this.tableName, whereStr, "order by OrderIndex asc");
            return table;
        }

        public List<BeiShuInfoDB> GetList(string whereStr)
        {
            DataTable tbRules = this.GetDataTable(whereStr);
            // A null or empty table gives a new empty list rather than null, so callers can
            // iterate without a check.
            if (tbRules == null || tbRules.Rows.Count == 0) return new List<BeiShuInfoDB>();

            IList<BeiShuInfoDB> list = UtilForT.ToList<BeiShuInfoDB>(tbRules);
            return list.ToList();
        }

    }
}
