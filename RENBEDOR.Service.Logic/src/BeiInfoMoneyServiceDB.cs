/*
 * Loads rows of the BeiShuInfoMoneyDB table, ordered by LeiJiTouRu ascending, either as a
 * DataTable or as a typed list, and can narrow a list to given KeyIDs. The filtering overload
 * reloads from the table when it is handed a null or empty list.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class BeiInfoMoneyServiceDB
    {
        private string tableName;

        private static BeiInfoMoneyServiceDB instance;
        public static BeiInfoMoneyServiceDB GetInstance()
        {
            if (instance == null)
                instance = new BeiInfoMoneyServiceDB();
            return instance;
        }
        private BeiInfoMoneyServiceDB()
        {
            tableName = UtilForDbMapper.GetDbTableName<BeiShuInfoMoneyDB>();
        }

        /// <summary>
        /// 获取 本金信息
        /// </summary>
        public DataTable GetDataTable()
        {
            string sql = UtilForDbMapper.GetDbTableName<BeiShuInfoMoneyDB>();
            // The null where clause selects all rows; the variable holds the table name, not a
            // query.
            DataTable dt = DbEntry.GetDataTableByName(sql, null, "order by LeiJiTouRu asc");
            return dt;
        }

        /// <summary>
        /// 获取 本金信息
        /// </summary>
        public List<BeiShuInfoMoneyDB> GetList()
        {
            DataTable dt = this.GetDataTable();
            if (dt == null || dt.Rows.Count == 0)
                return new List<BeiShuInfoMoneyDB>();
            List<BeiShuInfoMoneyDB> list = UtilForT.ToList<BeiShuInfoMoneyDB>(dt);
            return list;
        }
        /// <summary>
        /// 根据ID过滤 本金信息
        /// </summary>
        public List<BeiShuInfoMoneyDB> GetList(List<BeiShuInfoMoneyDB> list, List<string> idList)
        {
            if (list == null || list.Count == 0)
                list = this.GetList();
            // An empty ID list means no filter and returns everything rather than an empty result;
            // for example, idList [k1] keeps only the rows whose KeyID is k1.
            if (idList == null || idList.Count == 0)
                return list;
            return list.Where(c => idList.Contains(c.KeyID)).ToList();
        }
    }
}
