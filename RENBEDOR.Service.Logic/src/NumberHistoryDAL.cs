/*
 * Reads and writes the history table mapped to NumberHistory, filled with NumberInfo data that
 * NumberTransferService converts. Queries add a TypeIndex filter to an optional caller condition
 * and return rows newest NumId first, optionally cut to a top count. A failed query gives a null
 * table, which the list readers turn into an empty list. Bulk inserts keep only numbers at or
 * above a starting NumId. Lookups by type and NumId load the whole table and search it in memory.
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
    public class NumberHistoryDAL
    {
        #region 单态实例

        private string tableName = "";
        private static NumberHistoryDAL instance = null;
        public static NumberHistoryDAL GetInstance()
        {
            if (instance == null)
                instance = new NumberHistoryDAL();
            return instance;
        }
        #endregion

        private NumberHistory number = null;
        // 构造函数
        private NumberHistoryDAL()
        {
            this.number = new NumberHistory();

            // All statements target this table name, resolved once from the NumberHistory mapping.
            this.tableName = UtilForDbMapper.GetDbTableName<NumberHistory>();
        }

        private string GetWhere(CpTypeObj obj)
        {
            string where = string.Empty;
            // A null type gives an empty filter; otherwise only TypeIndex, taken from EnumIndex,
            // is matched.
            if (obj == null)
                return "";
            return string.Format("TypeIndex = '{0}'", obj.EnumIndex);
        }

        public System.Data.DataTable GetDataTable(CpTypeObj obj, int? topCount, string whereStr = null)
        {
            try
            {
                // The type filter is joined to any caller condition with and. A null obj leaves
                // whereStr unchanged, so the query is not limited by type. Any exception returns
                // null.
                if (obj != null)
                {
                    string where = string.Format("TypeIndex = '{0}'", obj.EnumIndexStr);
                    if (string.IsNullOrEmpty(whereStr))
                        whereStr = where;
                    else
                        whereStr += string.Format(" and {0}", where);
                }
                return GetDataTable(topCount, whereStr);
            }
            catch (Exception) { return null; }
        }

        public System.Data.DataTable GetDataTable(int? topCount, string whereStr = null)
        {
            try
            {
                // Rows come newest first by NumId, so a topCount of 5 yields the five highest
                // NumId values that match; without a count, every matching row is selected.
                string orderBy = DbEntry.GetOrderByStr("NumId", SortType.Desc);
                string sql = "";
                if (topCount.HasValue && topCount.HasValue)
                    sql = DbEntry.GetTopSql(tableName, topCount.Value, whereStr, orderBy);
                else
                    sql = DbEntry.GetSelectSQL(tableName, whereStr, orderBy);
                return DbEntry.GetDataTable(sql);
            }
            catch (Exception) { return null; }
        }

        public List<NumberInfo> GetList(CpTypeObj obj, int? topCount, string whereStr = null)
        {
            System.Data.DataTable dt = GetDataTable(obj, topCount, whereStr);
            // A null or empty table yields an empty list, unlike the base table readers, which
            // return null.
            if (dt == null || dt.Rows.Count == 0)
                return new List<NumberInfo>();
            return dt.ToList<NumberInfo>();
        }

        public List<NumberInfo> GetList(int? topCount, string whereStr = null)
        {
            System.Data.DataTable dt = GetDataTable(topCount, whereStr);
            if (dt == null || dt.Rows.Count == 0)
                return new List<NumberInfo>();
            return dt.ToList<NumberInfo>();
        }

        public int Insert(CpTypeObj obj, NumberInfo number)
        {
            // obj is not used here; the number is converted by NumberTransferService and inserted
            // as a single row.
            if (number == null)
                return 0;
            NumberHistory newNumber = ToNumberHistory(number);
            return this.Insert(newNumber);
        }
        public int Insert(NumberHistory number)
        {
            if (number == null)
                return 0;
            return DbEntry.Insert(number);
        }

        // 历史表只能存放部分历史数据
        public int Insert(List<NumberInfo> numberList, decimal startNumId)
        {
            if (numberList == null || numberList.Count == 0)
                return 0;
            // Example: startNumId 1003 keeps 1003 and 1004 out of 1002, 1003 and 1004 before
            // conversion; the overload below applies the same filter again to the converted list.
            numberList = numberList.Where(c => c.NumId >= startNumId).ToList();
            List<NumberHistory> list = NumberTransferService.GetInstance().BaseToHistory(numberList);
            return Insert(list, startNumId);
        }

        // 历史表只能存放部分历史数据
        public int Insert(List<NumberHistory> numberList, decimal startNumId)
        {
            if (numberList == null || numberList.Count == 0)
                return 0;
            numberList = (numberList.Where(c => c.NumId >= startNumId)).ToList();
            // The remaining rows go to BulkInsert in one call, and its return value is passed back
            // as the count.
            return DbEntry.BulkInsert(numberList, tableName);
        }

        public void Update(CpTypeObj obj, NumberInfo number)
        {
            NumberHistory newNumber = ToNumberHistory(number);
            this.Update(obj, newNumber);
        }
        public void Update(CpTypeObj obj, NumberHistory number)
        {
            if (number == null)
                return;
            // Without obj, the type is looked up from the history row's TypeIndex; the update is
            // then matched on that type and the row's NumId.
            if (obj == null)
                obj = CpTypeService.GetInstance().GetObjByIndexStr(number.TypeIndex);
            string where = obj == null ? "" : GetWhere(obj) + string.Format(" and NumId = '{0}'", number.NumId);
            DbEntry.Update(number, true, where);
        }

        public int Delete(CpTypeObj obj)
        {
            if (obj == null)
                return 0;
            // Removes every history row of the type; a null obj deletes nothing and returns 0.
            string where = GetWhere(obj);
            return DbEntry.DeleteByName(tableName, where);
        }
        public int DeleteAll()
        {
            return DbEntry.DeleteAll(tableName);
        }

        public List<NumberHistory> GetList(SortType sortType = SortType.Asc)
        {
            // Reads all types together; returns null when the table is empty.
            string orderBy = sortType == SortType.Asc ? "order by NumId asc" : "order by NumId desc";

            System.Data.DataTable dt = DbEntry.GetDataTableByName(tableName, null, orderBy);
            if (UtilForDataTable.IsNullOrEmpty(dt))
                return null;
            var list = dt.ToList<NumberHistory>();

            return list;
        }

        public NumberInfo GetInfo(CpTypeObj obj, decimal numId)
        {
            if (obj == null)
                return null;
            // Loads the whole table and searches it in memory for the type's EnumIndexStr and the
            // given NumId; no match gives null.
            List<NumberHistory> list = GetList();
            if (list == null || list.Count == 0)
                return null;
            return list.Find(c => c.TypeIndex.Equals(obj.EnumIndexStr) && c.NumId == numId);
        }

        public NumberHistory ToNumberHistory(NumberInfo number)
        {
            return NumberTransferService.GetInstance().BaseToHistory(number);
        }

        public List<NumberHistory> ToNumberHistoryList(List<NumberInfo> numberList)
        {
            List<NumberHistory> list = new List<NumberHistory>();
            NumberHistory his = null;
            // Converts the items one at a time, keeping the input order and count.
            for (int i = 0; i < numberList.Count; i++)
            {
                his = ToNumberHistory(numberList[i]);
                list.Add(his);
            }
            return list;
        }
    }
}
