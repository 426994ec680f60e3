/*
 * Reads application database settings, lists the connection, table, view and column names behind
 * them, and reorders column-name lists for display. GetInstance creates one shared instance on its
 * first call. The name lookups pass straight through to DataAccess.DbEntry. GetConnNameList
 * instead reads the already loaded CommonStatic.appDatabaseList and does not query. The two
 * sorting helpers sort a copy, so the caller's list keeps its order.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class AppDatabaseService
    {
        private string tableName;

        private static AppDatabaseService instance;
        public static AppDatabaseService GetInstance()
        {
            if (instance == null)
                instance = new AppDatabaseService();
            return instance;
        }
        private AppDatabaseService()
        {
            tableName = UtilForDbMapper.GetDbTableName<AppDatabase>();
        }

        /// <summary>
        /// Loads rows from the table mapped to AppDatabase, ordered by OrderIndex. With
        /// onlyEnabled, the filter keeps rows whose IsEnabled column holds the literal '是'.
        /// Otherwise 1=1 keeps every row.
        /// </summary>
        public List<AppDatabase> GetAppDatabaseList(bool onlyEnabled = true)
        {
            var sFilter = onlyEnabled ? "IsEnabled = '是'" : "1=1";
            var tbName = UtilForDbMapper.GetDbTableName<AppDatabase>();
            var dt = DataAccess.DbEntry.GetDataTableByName(tbName, sFilter, "order by OrderIndex");
            var slist = UtilForT.ToList<AppDatabase>(dt);
            return slist;
        }

        public List<string> GetConnNameList()
        {
            // Uses the in-memory list, so the result reflects whatever was loaded into
            // CommonStatic.appDatabaseList, not the current table. Returns null, not an empty
            // list, when nothing is loaded.
            var dbList = CommonStatic.appDatabaseList;
            if (UtilForList.IsNullOrEmpty(dbList))
                return null;
            return dbList.OrderBy(c => c.OrderIndex).Select(c => c.ConnectionName).ToList();
        }

        public List<string> GetTableNameList(string connName, string filterStr)
        {
            // DbEntry takes the filter first and the connection name last, the reverse of this
            // method's parameters.
            return DataAccess.DbEntry.GetTableNameList(filterStr, connName);
        }

        public List<string> GetViewNameList(string connName, string filterStr)
        {
            return DataAccess.DbEntry.GetViewNameList(filterStr, connName);
        }

        public List<string> GetColumnNameList(string connName, string tableName, string filterStr)
        {
            return DataAccess.DbEntry.GetColumnNameList(tableName, filterStr, connName);
        }

        /// <summary>
        /// 公共方法
        /// </summary>
        /// <param name="columnList"></param>
        /// <returns></returns>
        public List<string> GetColumnNameList_Sort_A_Z(List<string> columnList)
        {
            // Null or empty input comes back as the same reference. Otherwise a copy is sorted
            // with the default string comparer.
            if (UtilForList.IsNullOrEmpty(columnList))
                return columnList;
            List<string> columnList1 = new List<string>();
            columnList1.AddRange(columnList);
            columnList1.Sort();
            return columnList1;
        }

        /// <summary>
        /// 公共方法
        /// </summary>
        /// <param name="columnList"></param>
        /// <returns></returns>
        public List<string> GetColumnNameList_KeyId_First(List<string> columnList)
        {
            // Builds the result from groups of the sorted names in this order: names containing a
            // KeyId spelling, then any containing Id, ID or id, then Date spellings, then Time
            // spellings, then every remaining name in sorted order.
            if (UtilForList.IsNullOrEmpty(columnList))
                return columnList;
            List<string> columnList1 = new List<string>();
            columnList1.AddRange(columnList);
            columnList1.Sort();
            List<string> columnList2 = new List<string>();
            List<string> columnList9 = new List<string>();
            columnList9 = columnList1.Where(c => c.Contains("KeyId") || c.Contains("KeyID") || c.Contains("keyId") || c.Contains("keyID")).ToList();
            if (columnList9 != null && columnList9.Count > 0)
                columnList2.AddRange(columnList9);
            columnList9 = columnList1.Where(c => c.Contains("Id") || c.Contains("ID") || c.Contains("id")).ToList();
            if (columnList9 != null && columnList9.Count > 0)
                columnList2.AddRange(columnList9);
            columnList9 = columnList1.Where(c => c.Contains("Date") || c.Contains("DATE") || c.Contains("date")).ToList();
            if (columnList9 != null && columnList9.Count > 0)
                columnList2.AddRange(columnList9);
            columnList9 = columnList1.Where(c => c.Contains("Time") || c.Contains("TIME") || c.Contains("time")).ToList();
            if (columnList9 != null && columnList9.Count > 0)
                columnList2.AddRange(columnList9);
            // A name can match several groups. For columns Name, KeyID and CreateTime, KeyID
            // matches both the KeyId and the Id tests, so it is added twice; GetDistinctData
            // reduces it to one entry. Matching is by substring, so a name like Width also lands
            // in the Id group.
            if (columnList2 != null && columnList2.Count > 0)
            {
                columnList2 = UtilForList.GetDistinctData(columnList2);
            }
            // The Contains check stops names already placed by a group from being added again, so
            // each input name appears once.
            for (int kx = 0; kx < columnList1.Count; kx++)
            {
                if (columnList2.Contains(columnList1[kx]))
                    continue;
                columnList2.Add(columnList1[kx]);
            }
            return columnList2;
        }
    }
}
