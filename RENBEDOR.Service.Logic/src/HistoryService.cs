/*
 * Copies rows of chosen lottery types and dates from the history table back into the current-day
 * table, and clears old rows from it. HistoryToTodayDB builds a where clause for the types and
 * dates and reads matching NumberInfo rows through NumberHistoryDAL. It then runs one bulk batch
 * that deletes those types' rows whose NumId lacks today's date and inserts the history rows. The
 * two shorter overloads only produce the type list, from one CpTypeObj or from the configured
 * short names. DelHistoryInTodayDB removes rows not from today, for one type or for all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;

using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.Logic
{
    public class HistoryService
    {
        #region 数据
        /// <summary>
        /// Table names come from UtilForDbMapper for NumberInfo and NumberHistory; yesterdayStr
        /// holds the day used when no date is given.
        /// </summary>
        string tableNameBase;
        string tableNameHistory;
        string yesterdayStr;
        #endregion

        #region 创建单例
        private static HistoryService instance;

        public static HistoryService GetInstance()
        {
            if (instance == null)
                instance = new HistoryService();
            return instance;
        }

        /// <summary>
        /// 构造
        /// </summary>
        private HistoryService()
        {
            tableNameBase = UtilForDbMapper.GetDbTableName<NumberInfo>();
            tableNameHistory = UtilForDbMapper.GetDbTableName<NumberHistory>();
            // Initial value of yesterday; it is refreshed each time the default day is used.
            yesterdayStr = UtilForDateTime.FormatTime(DateTime.Now.AddDays(-1), DateType._Str_YearMonthDay);
        }
        #endregion

        public int HistoryToTodayDB(List<String> typeTextList,List<String> dateList)
        {
            if (typeTextList == null || typeTextList.Count == 0)
                return 0;


            // With no dates, yesterday is used; a caller's empty list gets that date added to it.
            if (dateList == null)
                dateList = new List<string>();

            if (dateList.Count == 0)
            {
                yesterdayStr = UtilForDateTime.FormatTime(DateTime.Now.AddDays(-1), DateType._Str_YearMonthDay);
                dateList.Add(yesterdayStr);
            }


            //所属彩票
            String typeSql = UtilForWhereStr.GetWhereStrIn("TypeText", typeTextList);

            //当前日期
            StringBuilder sbInDate = new StringBuilder();
            sbInDate.Append(typeSql);
            sbInDate.Append(" and (");
            // Dates are OR-ed as substring matches on NumId with single quotes doubled: "d1" and
            // "d2" append and ( NumId like '%d1%' or NumId like '%d2%') to the type clause.
            for (int i = 0; i < dateList.Count; i++)
            {
                if (i != 0)
                    sbInDate.AppendFormat(" or");
                sbInDate.AppendFormat(" NumId like '%{0}%'", (dateList[i] ?? String.Empty).Replace("'", "''"));
            }
            sbInDate.Append(")");
            
            //获取数据
            List<NumberInfo> list = NumberHistoryDAL.GetInstance().GetList(2000,sbInDate.ToString());

            //删除当前表的对应的数据
            String deleteSql = String.Format("delete from {0} where {1} and NumId not like '%{2}%'", tableNameBase, typeSql,CommonStatic.currentDate);

            //插入到当前表中
            List<String> insertSqlList = UtilForInsertSQL.GetInsertSQLListByObjs<NumberInfo>(list);

            //组合执行语句
            List<String> execSqlList = new List<string>();
            // The delete runs before the inserts in the same batch, so a repeated copy first
            // removes rows a previous copy inserted (their NumId lacks today's date) instead of
            // duplicating them; rows whose NumId contains today's date are kept.
            execSqlList.Add(deleteSql);
            execSqlList.AddRange(insertSqlList);


            // Returns what DbEntry.ExecuteNonQueryBulk reports for the whole batch.
            return DbEntry.ExecuteNonQueryBulk(execSqlList);
        }

        public int HistoryToTodayDB(CpTypeObj obj, List<String> dateList)
        {
            // Returns 0 without touching the database when obj or its ShortName is missing.
            if (obj == null || String.IsNullOrEmpty(obj.ShortName))
                return 0;
            List<String> typeTextList = new List<string>() { obj.ShortName };
            return HistoryToTodayDB(typeTextList, dateList);
        }

        public int HistoryToTodayDB(List<String> dateList)
        {
            String str = ConstConfig.GetInstance().GetCpTextList_ShortName;
            // The configured short names arrive as one ;-separated string.
            List<String> typeTextList = UtilForList.ToList(str, ";");
            return HistoryToTodayDB(typeTextList, dateList);
        }


        public int DelHistoryInTodayDB(CpTypeObj obj)
        {
            if (obj == null)
                return 0;

            String today = CommonStatic.currentDate;
            // Matches on TypeIndex with obj.EnumIndex, where HistoryToTodayDB matches on TypeText.
            String deleteSql = String.Format("TypeIndex = '{0}' and  NumId not like '%{1}%'",obj.EnumIndex, today);

            return DbEntry.DeleteByName(tableNameBase, deleteSql);
        }

        public int DelHistoryInTodayDB()
        {
            String today = CommonStatic.currentDate;
            String deleteSql = String.Format("NumId not like '%{0}%'", today);

            return DbEntry.DeleteByName(tableNameBase, deleteSql);
        }
    }
}
