/*
 * Keeps the table mapped to NumberLatest at one row per type, copied from that type's
 * highest-ranked row in the base number table. NumberBaseDAL calls Update(obj) after each write or
 * delete that affects rows. Update reads the top rank, converts that row with
 * NumberTransferService, and then inserts, updates or replaces the stored row depending on how
 * many rows the type already has. Reads load the whole table ordered by orderIndex and search it
 * in memory.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class NumberLatestDAL : NumberServiceBase
    {
        #region 单态实例

        private string tableName = "";
        private static NumberLatestDAL instance = null;
        public static NumberLatestDAL GetInstance()
        {
            if (instance == null)
                instance = new NumberLatestDAL();
            return instance;
        }
        private NumberLatestDAL()
        {
            this.number = new NumberLatest();
            // Table name resolved once from the NumberLatest mapping.
            this.tableName = UtilForDbMapper.GetDbTableName<NumberLatest>();
        }
        #endregion
        #region 构造函数
        private NumberLatest number = null;
        #endregion 构造函数

        #region Insert

        public void Insert(CpTypeObj obj, NumberInfo number)
        {
            NumberLatest newNumber = NumberTransferService.GetInstance().BaseToLatest(number);
            Insert(obj, newNumber);
        }
        public void Insert(CpTypeObj obj, NumberLatest number)
        {
            if (number == null)
                return;
            // A missing obj is resolved from the row's TypeIndex before the inherited
            // GetOrderIndex sets the order index, which also receives the row's current
            // OrderIndex.
            if (obj == null)
                obj = CpTypeService.GetInstance().GetObjByIndexStr(number.TypeIndex);
            number.OrderIndex = GetOrderIndex(obj, number.OrderIndex);
            DbEntry.Insert(number);
        }

        #endregion Insert

        #region Update

        public void Update(CpTypeObj obj)
        {
            // When the base table has no rows for the type, GetRank returns 1, so rank 1 is the
            // one looked up.
            int? rank = NumberBaseDAL.GetInstance().GetRank(obj, RankType.MaxRank);
            NumberInfo number = NumberBaseDAL.GetInstance().GetNumber(obj, rank);
            Update(obj, number);
        }
        public void Update(CpTypeObj obj, NumberInfo number)
        {
            NumberLatest newNumber = NumberTransferService.GetInstance().BaseToLatest(number);
            Update(obj, newNumber);
        }

        public void Update(CpTypeObj obj, NumberLatest number)
        {
            if (number == null)
                return;
            if (obj == null)
                obj = CpTypeService.GetInstance().GetObjByIndexStr(number.TypeIndex);
            // The row count picks the path: with 0 rows the number is inserted, 1 row is updated
            // in place through the type filter, and 2 or more rows are all deleted and replaced by
            // this one, restoring one row per type.
            number.OrderIndex = base.GetOrderIndex(obj, number.OrderIndex);
            int count = GetRowCountBy(obj);
            if (count == 0)
                Insert(obj, number);
            else if (count == 1)
            {
                string where = GetWhereStr(obj);
                DbEntry.Update(number, true, where);
            }
            else
            {
                Delete(obj);
                Insert(obj, number);
            }
        }

        #endregion Update

        #region Delete

        public void Delete(CpTypeObj obj)
        {
            if (obj == null)
                return;
            string where = GetWhereStr(obj);
            DbEntry.DeleteByName(tableName, where);
        }

        #endregion Delete

        #region Get

        public int GetRowCountBy(CpTypeObj obj)
        {
            // Update relies on this count to choose between insert, update and replace.
            string where = string.Format("TypeIndex = '{0}'", obj.EnumIndex);
            return DbEntry.GetCount(tableName, where);
        }
        public List<NumberLatest> GetList(SortType sortType = SortType.Asc)
        {
            // Returns every type's row sorted by orderIndex, or null when the table is empty.
            string orderBy = sortType == SortType.Asc ? "order by orderIndex asc" : "order by orderIndex desc";

            System.Data.DataTable table = DbEntry.GetDataTableByName(tableName, null, orderBy);
            if (UtilForDataTable.IsNullOrEmpty(table))
                return null;
            var list = table.ToList<NumberLatest>();

            return list;
        }
        public NumberInfo GetInfo(CpTypeObj obj)
        {
            try
            {
                if (obj == null)
                    return null;
                // Searches the full list in memory for the first row whose TypeIndex equals
                // EnumIndexStr; any exception, including one from a row with a null TypeIndex,
                // returns null.
                List<NumberLatest> list = GetList();
                if (list == null || list.Count == 0)
                    return null;
                NumberInfo info = list.Find(c => c.TypeIndex.Equals(obj.EnumIndexStr));
                return info;
            }
            catch (Exception) { return null; }
        }
        public bool Exist(CpTypeObj obj)
        {
            NumberInfo number = GetInfo(obj);
            // A row counts as existing only if it is found and has a non-empty NumIdStr.
            if (number == null || string.IsNullOrEmpty(number.NumIdStr))
                return false;
            return true;
        }
        #endregion Get
    }
}
