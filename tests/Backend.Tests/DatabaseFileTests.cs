/*
 * Runs the database file jobs against a copy of the test database placed where the program expects
 * it, then reads back the files they write. For every test the constructor points the exe folder
 * at the current directory, loads the configuration and adds one number row to the test database.
 * MakeAdminDb copies that database, with the row, to db\admin.db. The vacuum, backup, clone,
 * public-service copy and guest copy jobs each run after this setup. Their results are read either
 * from a file path or through a configured connection name.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The database-file jobs of 010: the program's database is &lt;exe folder&gt;\db\admin.db, backups go
    /// to bak\, copies to db_else\ (the exe folder here is the test folder: the test host's own is the SDK's).
    /// </summary>
    [Collection("db")]
    public class DatabaseFileTests
    {
        private static readonly string exeDir = Directory.GetCurrentDirectory();

        public DatabaseFileTests()
        {
            LotteryDb.Init();
            // The jobs find db, bak and db_else under this folder, so it is set before any of them
            // runs.
            CommonStatic.exeDirPath = exeDir;
            StaticEntity.config = BasicConfigService.GetConfigValue();
            // The marker row "12345". A copy that holds it shows the data was carried over.
            NumberBaseDAL.GetInstance().Insert(CpTypeObjService.GetInstance().GetObjByType(CpType.tRank), "1", "12345");
        }

        /// <summary>The test database, with the rows each test adds, in the program's place db\admin.db.</summary>
        private static string MakeAdminDb()
        {
            Directory.CreateDirectory(Path.Combine(exeDir, "db"));
            string path = Path.Combine(exeDir, "db", "admin.db");
            // Overwrites any admin.db left by an earlier test, so each test starts from the
            // current test database.
            File.Copy(Path.Combine(exeDir, "backend-test.db"), path, true);
            return path;
        }

        private static string Scalar(string file, string sql)
        {
            // An explicit connection string opens the given file with the SQLite provider instead
            // of a configured database.
            return DbEntry.ExecuteScalar(sql, "SqliteDB", "Data Source=" + file);
        }

        private static string[] Column(string connName, string sql)
        {
            // The first column of every row, as text.
            return DbEntry.GetDataTable(sql, connName).AsEnumerable().Select(r => r[0].ToString()).ToArray();
        }

        private static void MakeServicesTable()
        {
            DbEntry.ExecuteNonQuery("drop table if exists AppServicesForm");
            DbEntry.ExecuteNonQuery("create table AppServicesForm (KeyID text, DllName text, NameSpace text, ClassName text, MethodName text, " +
                "ExecuteTargetTime text, ExecuteHours text, ExecuteMinutes text, ExecuteSeconds text, LastExecuteTime text, NextExecuteTime text, " +
                "State text, OrderIndex text, Remarks text, Param_1 text, Param_2 text, Param_3 text, Param_4 text, Param_5 text)");
            // One service with State N and one with State Y. The public copy below keeps only
            // WinServiceGrap, with State set to Y and Remarks emptied.
            DbEntry.ExecuteNonQuery("insert into AppServicesForm (KeyID, ClassName, State, Remarks) values ('1', 'WinServiceGrap', 'N', '抓取'), ('2', 'WinServiceEmail', 'Y', '邮件')");
        }

        [Fact]
        public void DisposeDBVacuumsTheDefaultDatabase()
        {
            // Adds a 200,000-character text row (the hex of 100,000 zero bytes) for each row of
            // RENBEDOR_CpType, then deletes them all, leaving free pages. The vacuum must shrink
            // the file by more than 100,000 bytes.
            DbEntry.ExecuteNonQuery("insert into AppMessage (KeyId, Content) select 'm', hex(zeroblob(100000)) from RENBEDOR_CpType");
            DbEntry.ExecuteNonQuery("delete from AppMessage");
            long before = new FileInfo(Path.Combine(exeDir, "backend-test.db")).Length;
            DisposeServiceDB.GetInstance().DisposeDB();
            Assert.True(new FileInfo(Path.Combine(exeDir, "backend-test.db")).Length < before - 100000);
        }

        [Fact]
        public void BackUpCopiesTheDatabaseIntoBakAndKeepsTodayAndYesterday()
        {
            MakeAdminDb();
            string bak = Path.Combine(exeDir, "bak");
            Directory.CreateDirectory(bak);
            string old = Path.Combine(bak, "admin_20000101.db");
            // Backups are named admin_yyyyMMdd.db. The old dummy from 2000-01-01 must be removed,
            // and yesterday's must stay.
            string yesterday = Path.Combine(bak, "admin_" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + ".db");
            File.WriteAllText(old, "");
            File.WriteAllText(yesterday, "");

            BackUpServiceDB.GetInstance().Start();

            string today = Path.Combine(bak, "admin_" + DateTime.Now.ToString("yyyyMMdd") + ".db");
            // Today's backup holds the marker row.
            Assert.Equal("12345", Scalar(today, "select Number from RENBEDOR_NumberBase"));
            Assert.True(File.Exists(yesterday));
            Assert.False(File.Exists(old));
        }

        [Fact]
        public void CloneCopiesTheDatabaseIntoDbElse()
        {
            MakeAdminDb();
            CloneServiceDB.GetInstance().Start();
            // The clone is written as admin_clone.db.
            Assert.Equal("12345", Scalar(Path.Combine(exeDir, "db_else", "admin_clone.db"), "select Number from RENBEDOR_NumberBase"));
        }

        [Fact]
        public void PublicServiceCopyKeepsOnlyTheServiceTablesAndRows()
        {
            MakeServicesTable();
            DbEntry.ExecuteNonQuery("insert into AppParams (KeyID, ParamKey, ParamValue, Remarks, ParamType) values ('2', 'DetailsCount', '50', '详情数', 'Config')");
            DbEntry.ExecuteNonQuery("update RENBEDOR_CpType set AllSource = '河内外网'");
            string source = MakeAdminDb();

            PublicServiceDB.GetInstance().Start();

            // Only DetailsCount is left in AppParams, and its Remarks is emptied.
            Assert.Equal(new[] { "DetailsCount|" }, Column("PublicServiceDB", "select ParamKey || '|' || Remarks from AppParams"));
            // WinServiceEmail is gone, and WinServiceGrap is switched to Y with its Remarks
            // emptied.
            Assert.Equal(new[] { "WinServiceGrap|Y|" }, Column("PublicServiceDB", "select ClassName || '|' || State || '|' || Remarks from AppServicesForm"));
            // AllSource is emptied on every type row.
            Assert.Equal(new[] { "河内|", "新疆|" }, Column("PublicServiceDB", "select ShortName || '|' || AllSource from RENBEDOR_CpType order by KeyID"));
            // The copy keeps no number rows.
            Assert.Equal("0", Scalar(Path.Combine(exeDir, "db_else", "admin_service.db"), "select count(*) from RENBEDOR_NumberBase"));
            var tables = AppDatabaseService.GetInstance().GetTableNameList("PublicServiceDB", "");
            Assert.DoesNotContain("AppMenu", tables);
            Assert.DoesNotContain("TOOL_SyncDB", tables);
            // the program's own database is untouched
            Assert.Equal("1", Scalar(source, "select count(*) from RENBEDOR_NumberBase"));
        }

        /// <summary>
        /// GuestServiceDB.Start copies, trims, then writes a one-month licence (CreateLicense) beside the
        /// copy. The licence step is not run: its two steps before it are called as Start calls them.
        /// </summary>
        [Fact]
        public void GuestCopyLosesAdminAndBusinessRows()
        {
            MakeServicesTable();
            DbEntry.ExecuteNonQuery("insert into AppMenu (KeyID, MenuCode, IsAdminMenu) values ('1', 'admin', 'Y'), ('2', 'numbers', 'N')");
            DbEntry.ExecuteNonQuery("insert into AppParams (KeyID, ParamKey, ParamType) values ('2', 'LockPassword', 'Admin')");
            MakeAdminDb();

            // The private steps are called by reflection in the order Start uses. Renaming either
            // step breaks this lookup.
            foreach (string step in new[] { "CreateDBFile", "ExecuteSQL" })
                typeof(GuestServiceDB).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(GuestServiceDB.GetInstance(), null);

            Assert.Equal(new[] { "numbers" }, Column("GuestDB", "select MenuCode from AppMenu"));
            Assert.DoesNotContain("LockPassword", Column("GuestDB", "select ParamKey from AppParams"));
            Assert.Contains("LatestOpenTime", Column("GuestDB", "select ParamKey from AppParams"));
            // Both the number rows and the service rows are emptied in the guest copy.
            Assert.Equal(new[] { "0|0" }, Column("GuestDB", "select (select count(*) from RENBEDOR_NumberBase) || '|' || (select count(*) from AppServicesForm)"));
            Assert.DoesNotContain("BridgeNews", AppDatabaseService.GetInstance().GetTableNameList("GuestDB", ""));
            // The licence step was not run, so no licence file is written beside the copy.
            Assert.False(File.Exists(Path.Combine(exeDir, "db_else", "License.dll")));
        }
    }
}
