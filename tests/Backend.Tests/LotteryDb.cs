using System;
using System.IO;
using System.Text.RegularExpressions;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;

namespace Backend.Tests
{
    /// <summary>
    /// The lottery tables on the SQLite file (MainDB), made afresh from the shipped db/MainDB.sql
    /// (with its seed rows: the types tRank, HeNeiWu 河内 and XinJiang 新疆), and loaded the way the scheduler's start task
    /// WinServiceInitSSC does it.
    /// </summary>
    internal static class LotteryDb
    {
        public static void Init()
        {
            string sql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MainDB.sql"));
            foreach (Match table in Regex.Matches(sql, @"CREATE TABLE IF NOT EXISTS (\w+)"))
                DbEntry.ExecuteNonQuery("drop table if exists " + table.Groups[1].Value);
            DbEntry.ExecuteNonQuery(sql);
            WinServiceInitSSC.GetInstance().doHandle();
        }
    }
}
