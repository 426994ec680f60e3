/*
 * Stores app messages in one database table and keeps that table short. Insert writes a message
 * and, in the same bulk call, deletes rows older than timeOutMinutes. Reads load the whole table,
 * newest first, and single lookups search that list in memory. The table name is resolved once,
 * from the AppMessage mapping, when the shared instance is built.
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
    public class MessageServiceDB
    {
        string tableName;
        bool hasRow;

        int timeOutMinutes;
         
        private static MessageServiceDB instance;

        public static MessageServiceDB GetInstance()
        {
            if (instance == null)
            {
                instance = new MessageServiceDB();
            }

            return instance;
        }

        private MessageServiceDB()
        {
            hasRow = false;
            // Each Insert removes rows whose TimeStamp is at least this many minutes old;
            // DeleteTimeOut uses its own 90-minute window instead.
            timeOutMinutes = 60;
            tableName = UtilForDbMapper.GetDbTableName<AppMessage>();

        }

        string GetWhereStr(AppMessage info)
        {
            if (info == null)
            {
                return "";
            }
            // Single quotes in the key are doubled so the value stays inside the SQL string
            // literal. A null key becomes an empty one, and a null message gives an empty
            // condition.
            return string.Format("KeyId = '{0}'", (info.KeyId ?? string.Empty).Replace("'", "''"));
        }

        public List<AppMessage> GetList()
        {
            // Ordering on timeStamp descending puts the newest message first in the returned list.
            DataTable dt = DbEntry.GetDataTableByName(tableName, null, "order by timeStamp desc");

            // A missing or empty table gives an empty list instead of null.
            if (dt.IsNullOrEmpty())
            {
                return new List<AppMessage>();
            }

            IList<AppMessage> list = dt.ToList<AppMessage>(true);

            return list.ToList();
        }

        public AppMessage GetInfo(string keyId)
        {
            List<AppMessage> list = GetList();
            // Reads the whole table on every call; Find returns null when no message has that key.
            return list.Find(c => c.KeyId.Equals(keyId));
        }

        public void Insert(AppMessage info)
        {
            string sql = UtilForInsertSQL.GetInsertSQLByObj<AppMessage>(info, true, null);

            DateTime preDate = DateTime.Now.AddMinutes(-timeOutMinutes);

            string preTimeStamp = UtilForDateTime.GetTimeStamp(preDate);

            string whereStr = string.Format("TimeStamp <= '{0}'", preTimeStamp);

            // Example: with the 60-minute window, a message written 61 minutes ago is deleted and
            // one written 59 minutes ago stays.
            string deleteSql = string.Format("delete from {0} where {1}", tableName, whereStr);


            List<string> sqlList = new List<string>();
            sqlList.Add(sql);
            // The insert is listed before the delete. The new row is stamped now, which is later
            // than the cutoff, so the delete never removes it.
            sqlList.Add(deleteSql);

            DbEntry.ExecuteNonQueryBulk(sqlList);
        }

        public void Insert(string title, string content)
        {
            AppMessage info = new AppMessage();

            info.KeyId = Guid.NewGuid().ToString();
            info.Title = title;
            info.Content = content;
            info.Time = UtilForDateTime.FormatTime(DateTime.Now, DateType._Date_Standard);
            // The timestamp (seconds, the form the expiry delete compares) is the sort and expiry
            // key; Time is only for display.
            info.TimeStamp = UtilForDateTime.FormatTime(DateTime.Now, DateType._Str_TimeStamp);

            Insert(info);
        }

        public void Delete(AppMessage info)
        {
            string whereStr = GetWhereStr(info);

            DbEntry.DeleteByName(tableName, whereStr);
        }

        public void DeleteAll()
        {
            DbEntry.DeleteAll(tableName);
        }

        public void DeleteTimeOut()
        {
            string tempTimeStamp = UtilForDateTime.GetTimeStamp(DateTime.Now.AddMinutes(-90));
            string sql = string.Format("TimeStamp <= '{0}'", tempTimeStamp);
            DbEntry.DeleteByName(tableName, sql);
        }
    }
}
