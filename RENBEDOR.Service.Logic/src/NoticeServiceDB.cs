/*
 * Writes NoticeInfoDB rows for one CpType by building SQL text and running it through DbEntry in a
 * single bulk call. InsertAndDelete can delete every notice of that type before inserting the
 * given list. InsertOnly and Delete reuse the same pieces.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class NoticeServiceDB
    {
        private string tableName;
        private static NoticeServiceDB instance;
        public static NoticeServiceDB GetInstance()
        {
            if (instance == null) instance = new NoticeServiceDB();
            return instance;
        }

        private NoticeServiceDB()
        {
            this.tableName = UtilForDbMapper.GetDbTableName<NoticeInfoDB>();
        }


        /// <summary>
        /// 插入或者删除
        /// </summary>
        /// <param name="cpType"></param>
        /// <param name="noticeList"></param>
        /// <param name="deleteBeforeInsert"></param>
        public int InsertAndDelete(CpType cpType, List<NoticeInfoDB> noticeList, bool deleteBeforeInsert = true)
        {
            List<string> sqlList = new List<string>();

            string deleteSql = this.GetDeleteSql(cpType);
            // The delete is placed first in the list, so old rows of the type go before the new
            // ones are inserted. The result is the count ExecuteNonQueryBulk reports for the whole
            // batch.
            if (deleteBeforeInsert) sqlList.Add(deleteSql);

            List<string> insertSqlList = UtilForInsertSQL.GetInsertSQLListByObjs<NoticeInfoDB>(noticeList);
            sqlList.AddRange(insertSqlList);

            int resultCount = DbEntry.ExecuteNonQueryBulk(sqlList);
            return resultCount;
        }

        private string GetDeleteSql(CpType cpType)
        {
            int cpTypeIndex = (int)cpType;
            // The enum is written as its integer value in quotes, so a CpType whose value is 5
            // gives CpTypeIndex = '5'.
            return string.Format("delete from {0} where CpTypeIndex = '{1}'", this.tableName, cpTypeIndex);
        }

        public int Delete(CpType cpType)
        {
            string deleteSql = this.GetDeleteSql(cpType);
            int resultCount = DbEntry.Delete(deleteSql);
            return resultCount;
        }

        public int InsertOnly(CpType cpType, List<NoticeInfoDB> noticeList)
        {
            return this.InsertAndDelete(cpType, noticeList, false);
        }

    }
}
