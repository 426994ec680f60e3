using System;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using RENBEDOR.Service.WinService;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The scheduler (WindowsServiceMain, started as the Host does through WinServiceMain) on the task table
    /// made from db/AppServicesForm.sql, running the 005 tasks from this folder's RENBEDOR.Service.CommonLogic.dll.
    /// Target times are taken from the clock: the target-time test fails between 23:55 and 00:01.
    /// </summary>
    [Collection("db")]
    public class SchedulerTests
    {
        private static readonly string root = Path.Combine(Path.GetTempPath(), "scheduler-tests");

        /// <summary>
        /// A fresh table from the shipped schema with every seed row off
        /// </summary>
        internal static void FreshTable()
        {
            DbEntry.ExecuteNonQuery("drop table if exists AppServicesForm");
            DbEntry.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../db/AppServicesForm.sql")));
            DbEntry.ExecuteNonQuery("update AppServicesForm set State = 'N'");
        }

        /// <summary>
        /// Sets the seed row's columns (name, value pairs)
        /// </summary>
        internal static void Row(string className, params string[] columnValues)
        {
            using (var conn = new SQLiteConnection(DbEntry.GetConnString()))
            {
                conn.Open();
                for (int i = 0; i < columnValues.Length; i += 2)
                {
                    var cmd = new SQLiteCommand("update AppServicesForm set " + columnValues[i] + " = @v where ClassName = @c", conn);
                    cmd.Parameters.AddWithValue("@v", columnValues[i + 1]);
                    cmd.Parameters.AddWithValue("@c", className);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        internal static string Col(string className, string column)
        {
            return DbEntry.ExecuteScalar(string.Format("select {0} from AppServicesForm where ClassName = '{1}'", column, className));
        }

        /// <summary>
        /// The service started afresh and one timer call
        /// </summary>
        internal static void Tick()
        {
            WindowsServiceStatic.isFirstRunning = true;
            WindowsServiceStatic.isMethodRunning = false;
            WindowsServiceStatic.isSleeping = false;
            new WinServiceMain().Start();
        }

        private static string Folder(string name, params string[] files)
        {
            string dir = Path.Combine(root, name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            foreach (string f in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, f)));
                File.WriteAllText(Path.Combine(dir, f), f);
            }
            return dir;
        }

        [Fact]
        public void IntervalRowRunsWhenDueAndGetsItsTimesWritten()
        {
            FreshTable();
            string desk = Folder("desk", "a.txt", "b.JPG", "noext", "link.lnk");
            Row("WinServiceDeskFile", "State", "Y", "ExecuteMinutes", "", "ExecuteSeconds", "60", "Param_1", desk);

            Tick();
            Assert.True(File.Exists(Path.Combine(desk, "文件归类", "txt文件", "a.txt")));
            Assert.True(File.Exists(Path.Combine(desk, "文件归类", "image文件", "b.JPG")));
            Assert.True(File.Exists(Path.Combine(desk, "文件归类", "其他文件", "noext")));
            Assert.True(File.Exists(Path.Combine(desk, "link.lnk")));
            DateTime last = DateTime.Parse(Col("WinServiceDeskFile", "LastExecuteTime"));
            Assert.True(Math.Abs((DateTime.Now - last).TotalSeconds) < 5);
            Assert.InRange((DateTime.Parse(Col("WinServiceDeskFile", "NextExecuteTime")) - last).TotalSeconds, 60, 61);

            // not due yet: the new file stays
            File.WriteAllText(Path.Combine(desk, "c.pdf"), "c");
            Tick();
            Assert.True(File.Exists(Path.Combine(desk, "c.pdf")));

            // a minute later it is due again
            Row("WinServiceDeskFile", "LastExecuteTime", DateTime.Now.AddSeconds(-61).ToString("yyyy-MM-dd HH:mm:ss"));
            Tick();
            Assert.True(File.Exists(Path.Combine(desk, "文件归类", "pdf文件", "c.pdf")));
        }

        [Fact]
        public void TargetTimeRowRunsWithinItsWindowAndEmptiesItsFolders()
        {
            FreshTable();
            DateTime now = DateTime.Now;
            string temp1 = Folder("wintemp1", "a.tmp", "sub/b.tmp");
            string temp2 = Folder("wintemp2", "c.tmp");
            string late = Folder("latetemp", "d.tmp");
            // a comma list: the first time passed a minute ago, the next one is in 5 minutes
            string next = now.AddMinutes(5).ToString("HH:mm");
            Row("WinServiceDeleteWindowsTemp", "State", "Y", "ExecuteTargetTime", now.AddMinutes(-1).ToString("HH:mm") + "," + next, "Param_1", temp1, "Param_2", temp2);
            // a time passed more than 8 minutes ago is not run any more
            Row("WinServiceDeleteTemp", "State", "Y", "ExecuteTargetTime", now.AddMinutes(-20).ToString("HH:mm"), "Param_1", late);

            Tick();
            Assert.Empty(Directory.GetFileSystemEntries(temp1));
            Assert.Empty(Directory.GetFileSystemEntries(temp2));
            Assert.Equal(now.ToString("yyyy-MM-dd ") + next + ":00", Col("WinServiceDeleteWindowsTemp", "NextExecuteTime"));
            Assert.True(File.Exists(Path.Combine(late, "d.tmp")));

            // given a time a minute ago, the row that has never run runs now
            Row("WinServiceDeleteTemp", "ExecuteTargetTime", now.AddMinutes(-1).ToString("HH:mm"));
            Tick();
            Assert.Empty(Directory.GetFileSystemEntries(late));
        }

        [Fact]
        public void SortingRowsSortTheirFoldersAndRowsNotStateYAreSkipped()
        {
            FreshTable();
            string download = Folder("download", "a.zip");
            string qq1 = Folder("qq1", "b.xlsx");
            string qq2 = Folder("qq2", "c.mp3");
            string desk = Folder("desk-off", "d.txt");
            Row("WinServiceDownloadFile", "State", "Y", "Param_1", download);
            Row("WinServiceQQFileRecv", "State", "Y", "Param_1", qq1, "Param_2", qq2);
            Row("WinServiceDeskFile", "State", "N", "Param_1", desk);

            Tick();
            Assert.True(File.Exists(Path.Combine(download, "文件归类", "zip文件", "a.zip")));
            Assert.True(File.Exists(Path.Combine(qq1, "文件归类", "excel文件", "b.xlsx")));
            Assert.True(File.Exists(Path.Combine(qq2, "文件归类", "music文件", "c.mp3")));
            Assert.True(File.Exists(Path.Combine(desk, "d.txt")));
            Assert.Equal("", Col("WinServiceDeskFile", "LastExecuteTime"));
        }

        /// <summary>
        /// The test tasks write a line a second for 61 s (WinServiceTest, C:\LogWinForm) and 40 s (WinServiceTestD,
        /// C:\LogApp); under Mono C:\ is the folder "C:" in the working directory. The first two lines are awaited
        /// and the run is then aborted.
        /// </summary>
        [Theory]
        [InlineData("WinServiceTest", "LogWinForm", "testContent_")]
        [InlineData("WinServiceTestD", "LogApp", "testContentDDD_")]
        public void TestTasksWriteTheirLogLines(string className, string logDir, string line)
        {
            FreshTable();
            Row(className, "State", "Y");
            string log = Path.Combine(Environment.CurrentDirectory, "C:", logDir, DateTime.Now.ToString("yyyyMMdd") + ".txt");
            if (File.Exists(log)) File.Delete(log);

            var run = new Thread(Tick) { IsBackground = true };
            run.Start();
            string text = "";
            for (int i = 0; i < 50 && !text.Contains(line + "1"); i++)
            {
                Thread.Sleep(100);
                if (!File.Exists(log)) continue;
                // the task may be writing: read beside it
                using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    text = reader.ReadToEnd();
                }
            }
            run.Abort();
            run.Join();
            Assert.Contains("  ---->  " + line + "0", text);
            Assert.Contains("  ---->  " + line + "1", text);
        }
    }
}
