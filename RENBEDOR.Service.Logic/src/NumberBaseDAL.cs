/*
 * Reads and writes the table mapped to NumberInfo, where each row is one number identified by
 * type, NumId and rank. Each write sends a delete of the matching rows and then the inserts, so
 * saving again replaces rows instead of duplicating them. Each insert or delete that affects rows
 * then calls NumberLatestDAL.Update, so the per-type latest table follows the highest rank. Reads
 * load a type's rows ordered by NumId and cut them by rank in memory, with rank bounds taken from
 * the two ends of that ordered list.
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
    public class NumberBaseDAL : NumberServiceBase
    {
        #region 单态实例

        private string tableName = "";
        private static NumberBaseDAL instance = null;
        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards; the
        /// constructor is private, so this is the only way to get one.
        /// </summary>
        public static NumberBaseDAL GetInstance()
        {
            if (instance == null)
                instance = new NumberBaseDAL();
            return instance;
        }
        #endregion
        // 构造函数
        private NumberBaseDAL()
        {
            // Every query below targets this table name, resolved once from the NumberInfo entity
            // mapping.
            this.tableName = UtilForDbMapper.GetDbTableName<NumberInfo>();
        }

        #region Exist

        public bool Exist(CpTypeObj obj, NumberInfo number)
        {
            // Matches on type plus the number's NumId, rank text and rank id, the same key Insert
            // deletes by, so Exist tells whether Insert would replace a row.
            string where = GetWhereStr(obj, number.NumId, number.RankIdStr, number.RankId);
            return DbEntry.ExistData(tableName, where);
        }

        #endregion Exist

        #region Insert

        public int Insert(CpTypeObj obj, string rankId, string number)
        {
            // UtilForParse.ToInt is given 1 as its default value for rank text it cannot parse.
            int rank = UtilForParse.ToInt(rankId, 1);
            return Insert(obj, rank, number);
        }
        public int Insert(CpTypeObj obj, int rankId, string number)
        {
            // The rank text comes from RankService for this rank and the type's Type. That text
            // and today's date, written as year, month and day digits, are passed to NumIdService
            // to get the NumId.
            string rankStr = RankService.GetInstance().HandleRankType(rankId, obj.Type);
            NumberInfo x = new NumberInfo();
            x.TypeIndex = obj.EnumIndexStr;
            x.TypeText = obj.ShortName;
            x.Number = number;
            x.RankId = rankId;
            x.RankIdStr = rankStr;
            x.NumId = NumIdService.GetInstance().GetNumId(DateTime.Now.ToString("yyyyMMdd"), rankStr);
            return Insert(obj, x);
        }
        public int Insert(CpTypeObj obj, NumberInfo number)
        {
            string where = GetWhereStr(obj, number.NumId, number.RankIdStr, number.RankId);

            // The delete comes before the insert in the batch sent to BulkInsertSql, so an
            // existing row with the same key is removed before the new one is written; the reverse
            // order would delete the row just inserted.
            string deleteSQL = DbEntry.GetDeleteSQL(tableName, where);
            string insertSQL = UtilForInsertSQL.GetInsertSQLByObj(number);

            List<string> sqlList = new List<string> { deleteSQL, insertSQL };
            int result = DbEntry.BulkInsertSql(sqlList);
            // The latest table is refreshed from the base table's highest rank only when rows were
            // affected.
            if (result > 0)
                NumberLatestDAL.GetInstance().Update(obj);
            return result;
        }
        public int Insert(CpTypeObj obj, List<NumberInfo> list, bool deleteAll = true)
        {
            if (list == null || list.Count == 0)
                return 0;
            // Sorting by NumId makes list[0] the smallest and the last item the largest NumId,
            // which the delete range relies on; TypeIndex is taken from the first item only.
            list = list.OrderBy(c => c.NumId).ToList();

            string where = "";
            // With deleteAll, every row of the type from the smallest NumId onward is removed;
            // otherwise only the rows between the smallest and largest are removed. Example:
            // NumIds 1005, 1003 and 1004 sort to 1003..1005; deleteAll also removes a stored 1006,
            // while the other branch keeps it.
            if (deleteAll)
                where = string.Format("TypeIndex = '{0}' and NumId >= '{1}'", list[0].TypeIndex, list[0].NumId);
            else
                where = string.Format("TypeIndex = '{0}' and NumId >= '{1}' and NumId <= '{2}'", list[0].TypeIndex, list[0].NumId, list[list.Count - 1].NumId);

            string deleteSQL = DbEntry.GetDeleteSQL(tableName, where);

            List<string> sql = new List<string>();
            sql.Add(deleteSQL);

            List<string> sqlList = UtilForInsertSQL.GetInsertSQLListByObjs(list);
            sql.AddRange(sqlList);

            // The batch runs the single delete first, followed by one insert per item.
            int result = DbEntry.ExecuteNonQueryBulk(sql);
            if (result > 0)
                NumberLatestDAL.GetInstance().Update(obj);
            return result;
        }

        #endregion Insert

        #region Delete

        public int Delete(CpTypeObj obj, decimal? numId = null, string rank = null, int? rankId = null)
        {
            // Each optional argument is passed unchanged to GetWhereStr, which builds the filter;
            // when rows are removed, the latest table is refreshed as in Insert.
            string where = GetWhereStr(obj, numId, rank, rankId);
            int result = DbEntry.DeleteByName(tableName, where);
            if (result > 0)
                NumberLatestDAL.GetInstance().Update(obj);
            return result;
        }

        #endregion Delete

        #region Get

        #region GetRank
        public int? GetRank(CpTypeObj obj, RankType rankType, List<NumberInfo> list)
        {
            // A missing or empty list gives 1, so this overload never returns null and callers may
            // cast its result to int.
            if (list == null || list.Count == 0)
                return 1;
            // Only the first and last items are read, so the list must be ordered by NumId, which
            // follows rank order; either direction works. Example: ends 3 and 10 give MinRank 3
            // and MaxRank 10 in either order.
            int rank = list[0].RankId;
            int lastRank = list[list.Count - 1].RankId;
            int minRank = rank < lastRank ? rank : lastRank;
            int maxRank = lastRank > rank ? lastRank : rank;
            return rankType == RankType.MinRank ? minRank : maxRank;
        }
        public int? GetRank(CpTypeObj obj, RankType rankType)
        {
            // Reads the type's rows in ascending NumId order; with no rows, the overload above
            // returns 1.
            List<NumberInfo> list = GetNumberList(obj);
            return GetRank(obj, rankType, list);
        }
        public int? GetRank(System.Data.DataTable dt, RankType rankType)
        {
            // Null when the table is null or empty; otherwise index 0 holds the smallest rank and
            // index 1 the largest.
            int[] rank = GetRankRange(dt);
            if (rank == null || rank.Length == 0)
                return null;
            return rankType == RankType.MinRank ? rank[0] : rank[1];
        }
        public int[] GetRank(CpTypeObj obj)
        {
            List<NumberInfo> list = GetNumberList(obj);
            if (list == null || list.Count == 0)
                return null;
            // Taken from the ends of the ascending list, index 0 is the lowest rank and index 1
            // the highest.
            int[] range = new int[2];
            range[0] = list[0].RankId;
            range[1] = list[list.Count - 1].RankId;
            return range;
        }
        //num_id 和 rank_id 是完全一致的，所以两种排序都可以
        public int[] GetRankRange(System.Data.DataTable dt)
        {
            int[] range = new int[2];
            if (UtilForDataTable.IsNullOrEmpty(dt))
                return null;

            // Setting Sort on DefaultView leaves the passed table's default view sorted by RankId.
            // ToTable copies the rows in that order, so row 0 is the lowest rank and the last row
            // the highest.
            System.Data.DataView dataView = dt.DefaultView;
            dataView.Sort = "RankId asc";
            System.Data.DataTable table = dataView.ToTable();

            string rank1 = UtilForDataTable.GetColumnVal(table.Rows[0], "RankId");
            // A RankId that does not parse is given 0 as the default.
            range[0] = UtilForParse.ToInt(rank1, 0);

            rank1 = UtilForDataTable.GetColumnVal(table.Rows[table.Rows.Count - 1], "RankId");
            range[1] = UtilForParse.ToInt(rank1, 0);

            return range;
        }
        #endregion GetRank

        #region GetNumber

        public NumberInfo GetNumber(CpTypeObj obj, int? rank)
        {
            if (!rank.HasValue)
                return null;
            // Filters by type and rank only, so if several rows share the rank, the first row the
            // query returns is used.
            string where = GetWhereStr(obj, null, null, rank);
            System.Data.DataTable dt = DbEntry.GetDataTableByName(tableName, where, "", "");
            if (UtilForDataTable.IsNullOrEmpty(dt))
                return null;
            return DataRowToObject(dt.Rows[0]);
        }
        public NumberInfo GetNumber(CpType cpType, int? rank)
        {
            if (!rank.HasValue)
                return null;
            // Resolves the type object from the enum value and defers to the overload above.
            CpTypeObj obj = CpTypeService.GetInstance().GetObjByCpType(cpType);
            return GetNumber(obj, rank);
        }
        public NumberInfo DataRowToObject(System.Data.DataRow row)
        {
            // Any exception from the row mapping yields an empty NumberInfo rather than null, so a
            // caller's null check does not detect a failed mapping.
            try
            {
                object number = row.ToEntity<NumberInfo>();
                return number as NumberInfo;
            }
            catch (Exception) { return new NumberInfo(); }
        }
        public NumberInfo GetNumber_FirstRank(System.Data.DataTable dt)
        {
            if (UtilForDataTable.IsNullOrEmpty(dt))
                return null;
            //num_id 和 rank_id 是完全一致的，所以两种排序都可以
            System.Data.DataView dataView = dt.DefaultView;
            // Sorting the default view ascending by NumId and copying it puts the earliest number
            // in row 0.
            dataView.Sort = "NumId asc";
            System.Data.DataTable table = dataView.ToTable();
            return DataRowToObject(table.Rows[0]);
        }
        public NumberInfo GetNumber_LastRank(System.Data.DataTable dt)
        {
            if (UtilForDataTable.IsNullOrEmpty(dt))
                return null;
            System.Data.DataView dataView = dt.DefaultView;
            // Descending order puts the highest NumId in row 0.
            dataView.Sort = "NumId desc";
            System.Data.DataTable table = dataView.ToTable();
            return DataRowToObject(table.Rows[0]);
        }

        #endregion GetNumber
        #region GetNumberList

        public List<NumberInfo> GetNumberList(CpTypeObj obj, SortType sortType = SortType.Asc)
        {
            // Returns null, never an empty list, when obj is null or the type has no rows; the
            // query does the ordering by NumId.
            if (obj == null)
                return null;
            string where = GetWhereStr(obj);
            string orderBy = DbEntry.GetOrderByStr("NumId", sortType);
            System.Data.DataTable dt = DbEntry.GetDataTableByName(tableName, where, orderBy, "", "");
            if (UtilForDataTable.IsNullOrEmpty(dt))
                return null;
            var list = dt.ToList<NumberInfo>();
            if (list == null || list.Count == 0)
                return null;
            return list;
        }

        public List<NumberInfo> GetNumberList(CpTypeObj obj, string numberCount, SortType sortType = SortType.Asc)
        {
            int? count = null;
            // An empty string means no limit; a non-numeric string gets 0 as ToInt's default.
            if (!string.IsNullOrEmpty(numberCount))
                count = UtilForParse.ToInt(numberCount, 0);
            return GetNumberList(obj, count, sortType);
        }

        public List<NumberInfo> GetNumberList(CpTypeObj obj, int? numberCount, SortType sortType = SortType.Asc)
        {
            List<NumberInfo> list = GetNumberList(obj, sortType);
            return GetNumberList(list, obj, numberCount);
        }

        public List<NumberInfo> GetNumberList(List<NumberInfo> list, CpTypeObj obj, int? numberCount)
        {
            if (list == null || list.Count == 0)
                return null;
            if (!numberCount.HasValue || !numberCount.HasValue)
                return list;
            // The cast holds because GetRank returns a number for a non-empty list. The filter
            // keeps the newest numberCount ranks: max rank 50 and count 10 give minRank 41, so
            // ranks 41 to 50 remain; a count of 0 gives minRank 51 and an empty list.
            int maxRank = (int)GetRank(obj, RankType.MaxRank, list);
            int minRank = maxRank - numberCount.Value + 1;
            return list.Where(c => c.RankId >= minRank).ToList();
        }

        public List<NumberInfo> GetNumberList(CpTypeObj obj, string startRank, string endRank, SortType sortType = SortType.Asc)
        {
            int? rank_start = null;
            // An empty string leaves that bound open; non-numeric text is given 0 as the default.
            if (!string.IsNullOrEmpty(startRank))
                rank_start = UtilForParse.ToInt(startRank, 0);
            int? rank_end = null;
            if (!string.IsNullOrEmpty(endRank))
                rank_end = UtilForParse.ToInt(endRank, 0);
            return GetNumberList(obj, rank_start, rank_end, sortType);
        }

        public List<NumberInfo> GetNumberList(CpTypeObj obj, int? startRank, int? endRank, SortType sortType = SortType.Asc)
        {
            List<NumberInfo> list = GetNumberList(obj, sortType);
            if (list == null || list.Count == 0)
                return null;
            // Both bounds are inclusive, so start 5 and end 8 keep ranks 5 to 8. The filtering can
            // leave an empty list, which is returned as is rather than as null.
            if (startRank.HasValue && startRank.HasValue)
                list = list.Where(c => c.RankId >= startRank.Value).ToList();
            if (endRank.HasValue && endRank.HasValue)
                if (list != null && list.Count > 0)
                    list = list.Where(c => c.RankId <= endRank.Value).ToList();
            if (list != null && list.Count > 0)
            {
                // Applies the requested NumId order again to the filtered result.
                if (sortType == SortType.Asc)
                    list = list.OrderBy(c => c.NumId).ToList();
                else
                    list = list.OrderByDescending(c => c.NumId).ToList();
            }
            return list;
        }
        #endregion GetNumberList
        #endregion Get
    }
}
