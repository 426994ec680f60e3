/*
 * Drives the scheduler's lottery rows end to end. Each test resets shared state with
 * LotteryDb.Init, rebuilds the task table with every row off, switches on only the row under test,
 * fires one timer call through SchedulerTests.Tick, and then reads back the tables, mail files or
 * folders the task wrote. Helper processes for the draw pages, news pages and SMTP are wrapped in
 * a using block around the Tick, so they are stopped before the assertions run. The database,
 * static lists and currentDate are shared, so the tests run in the "db" collection and rely on the
 * call order Init, FreshTable, Row, Tick.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The scheduler's lottery tasks (rows 1-6 of db/AppServicesForm.sql) run by the service's timer call on
    /// the MainDB tables of db/MainDB.sql, with the draw-site and SMTP stand-ins of stubs/ as child processes.
    /// The grab follows the clock: 河内 draws from 00:05 on, 新疆 from 10:20 on.
    /// </summary>
    [Collection("db")]
    public class LotteryTasksTests
    {
        /// <summary>
        /// Returns the first column of every row as strings; Convert.ToString turns a DBNull cell
        /// into an empty string instead of throwing.
        /// </summary>
        private static List<string> Column(string sql)
        {
            return DbEntry.GetDataTable(sql, "").AsEnumerable().Select(r => Convert.ToString(r[0])).ToList();
        }

        private static void AssertGrabbed(CpType type, int firstRankMinute)
        {
            CpTypeObj obj = CpTypeObjService.GetInstance().GetObjByType(type);
            List<string> numIds = Column("select NumId from RENBEDOR_NumberBase where TypeIndex = '" + obj.EnumIndex + "' order by NumId");
            // No draw of the day exists before firstRankMinute + 1 minutes after midnight, so an
            // empty table is accepted then; for 新疆, 10 * 60 + 20 = 620, so the rows are checked
            // only from 10:21 on.
            if (DateTime.Now.TimeOfDay.TotalMinutes < firstRankMinute + 1)
                return;
            // ranks 1, 2, … of today, and the latest row is the newest of them
            Assert.NotEmpty(numIds);
            // Sorted NumIds must be exactly currentDate followed by 001, 002, … with no gap, so a
            // skipped or repeated rank fails; the third row, for example, must be currentDate +
            // "003".
            Assert.Equal(numIds.Select((n, i) => CommonStatic.currentDate + (i + 1).ToString("000")), numIds);
            // The latest table must hold a single row for the type, the one with the largest
            // NumId.
            Assert.Equal(new[] { numIds.Last() }, Column("select NumId from RENBEDOR_NumberLatest where TypeIndex = '" + obj.EnumIndex + "'"));
        }

        [Fact]
        public void StartRowLoadsTheTypesThenGrapRowStoresTheSitesDraws()
        {
            LotteryDb.Init();
            // Empties the cached type list so the assertion below sees only what the start row
            // loads, not what Init left there.
            StaticEntity.cpTypeList = new List<EnumAttrCpType>();
            SchedulerTests.FreshTable();
            SchedulerTests.Row("WinServiceInitSSC", "State", "Y");
            SchedulerTests.Row("WinServiceGrap", "State", "Y");
            using (new StandInProcess("stubs/DrawSites/drawsites.py", proxy: true))
            {
                SchedulerTests.Tick();
            }
            // Both rows run in one Tick; the list must hold exactly these three types in this
            // order.
            Assert.Equal(new[] { CpType.tRank, CpType.HeNeiWu, CpType.XinJiang }, StaticEntity.cpTypeList.Select(c => c.CpType).ToArray());
            // 河内外网 (viet-lotto.com): the hour-0 page; 爱彩乐 (ssc.icaile.com): today's 新疆 draws
            AssertGrabbed(CpType.HeNeiWu, 5);
            AssertGrabbed(CpType.XinJiang, 10 * 60 + 20);
        }

        [Fact]
        public void CalcDetailsRowWritesTheRequestedDetails()
        {
            LotteryDb.Init();
            // Four draws, oldest first; 7 sits in the first three places of 70000 and 00700.
            LotteryDraws.Store("70000", "12345", "00700", "11111");
            SchedulerTests.FreshTable();
            SchedulerTests.Row("WinServiceCalcDetails", "State", "Y");
            SchedulerTests.Tick();
            // the seed row 河内_7_三: 7 in the first three places, hit at ranks 1 and 3
            Assert.Equal(new[] { "N" }, Column("select NeedReCalc from Bhm_Point_20191206 where DetailsCode = '河内_7_三'"));
            // Single also asserts that the table keeps exactly one details row.
            string details = Column("select DetailsValue from Bhm_Point_20191206").Single();
            // Miss runs traced: 0 before the hit at rank 1, 1 (rank 2) before the hit at rank 3,
            // then 1 trailing miss at rank 4.
            Assert.StartsWith("[前三]0;1;1;", details);
        }

        [Fact]
        public void EmailRowMailsTheRequestedReportAndDeletesTheRequest()
        {
            LotteryDb.Init();
            CpTypeObj xinJiang = CpTypeObjService.GetInstance().GetObjByType(CpType.XinJiang);
            // Two 新疆 draws for today, with NumId built as currentDate plus the three-digit rank,
            // the same form the grab writes.
            NumberBaseDAL.GetInstance().Insert(xinJiang, new List<NumberInfo>
            {
                new NumberInfo { TypeIndex = xinJiang.EnumIndexStr, TypeText = "新疆", RankId = 1, RankIdStr = "001", Number = "12345", NumId = decimal.Parse(CommonStatic.currentDate + "001"), Time = "10:20:00" },
                new NumberInfo { TypeIndex = xinJiang.EnumIndexStr, TypeText = "新疆", RankId = 2, RankIdStr = "002", Number = "67890", NumId = decimal.Parse(CommonStatic.currentDate + "002"), Time = "10:30:00" }
            });
            // C:\MyWork\GitHub\E_SSC\Document under Mono with MONO_IOMAP=all
            string folder = Path.Combine(Environment.CurrentDirectory, "C:", "MyWork", "GitHub", "E_SSC", "Document");
            // Request files are named after a type's report; one is made for 新疆 and one for 河内, so
            // the test can check which of them gets handled.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "新疆号码.txt"), "");
            File.WriteAllText(Path.Combine(folder, "河内号码.txt"), "");
            string mails = Path.Combine(Path.GetTempPath(), "lottery-mails");
            // A fresh mail folder ensures that 1.json can only come from this run.
            if (Directory.Exists(mails)) Directory.Delete(mails, true);
            SchedulerTests.FreshTable();
            SchedulerTests.Row("WinServiceEmail", "State", "Y");
            using (new StandInProcess("stubs/SmtpStandIn/smtp.py", 25251, "--dir " + mails))
            {
                SchedulerTests.Tick();
                // The mail file may appear after Tick returns, so this polls for up to 50 × 100 ms
                // = 5 s before the receiver is stopped.
                for (int i = 0; i < 50 && !File.Exists(Path.Combine(mails, "1.json")); i++)
                    Thread.Sleep(100);
            }
            JObject mail = JObject.Parse(File.ReadAllText(Path.Combine(mails, "1.json")));
            Assert.Equal("新疆号码", (string)mail["subject"]);
            Assert.Equal("SSC服务发送_新疆号码 <sender@mail.example>", (string)mail["from"]);
            Assert.Equal("receiver@mail.example", (string)mail["to"]);
            // Draws are listed newest first, each written as time、rank期、number followed by three
            // spaces and CRLF.
            Assert.StartsWith("10:30:00、002期、67890   \r\n10:20:00、001期、12345   \r\n", (string)mail["body"]);
            // The request file that was handled is deleted after the mail is sent.
            Assert.False(File.Exists(Path.Combine(folder, "新疆号码.txt")));
            // only 重庆, 天津, 新疆 and 云南 requests are handled
            Assert.True(File.Exists(Path.Combine(folder, "河内号码.txt")));
            // No second mail exists, which matches the 河内 request being left in place.
            Assert.False(File.Exists(Path.Combine(mails, "2.json")));
        }

        [Fact]
        public void GrapNewsRowStoresTheFoundNewsOnce()
        {
            LotteryDb.Init();
            SchedulerTests.FreshTable();
            SchedulerTests.Row("WinServiceGrapNews", "State", "Y");
            using (new StandInProcess("stubs/DrawSites/drawsites.py", proxy: true))
            {
                SchedulerTests.Tick();
                // due again: the titles stored are not taken twice
                SchedulerTests.Row("WinServiceGrapNews", "LastExecuteTime", DateTime.Now.AddMinutes(-11).ToString("yyyy-MM-dd HH:mm:ss"));
                SchedulerTests.Tick();
            }
            // GrapNewsMainService's search for 武汉 on www.cnbridge.cn, each article read from its page
            List<string> rows = Column("select NewsDate || '|' || NewsSource || '|' || NewsTitle from BridgeNews order by NewsDate desc");
            // Three rows after two runs means the second run stored nothing that was already
            // there.
            Assert.Equal(3, rows.Count);
            Assert.All(rows, r => Assert.Contains("武汉", r));
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.StartsWith(today + "|中国桥梁网|", rows[0]);
            string content = Column("select NewsHtmlContent from BridgeNews where NewsDate = '" + today + "'").Single();
            // The stored content must hold these exact marker forms around the src and alt values;
            // a plainly quoted form would not match.
            Assert.Contains("<img src=###http://www.cnbridge.cn/uploadfile/", content);
            Assert.Contains("alt=@@@现场@@@", content);
            // Each stored article is also saved as an HTML file named date_title under the working
            // directory's C: folder.
            Assert.True(File.Exists(Path.Combine(Environment.CurrentDirectory, "C:", "采集的桥梁新闻", today + "_" + rows[0].Split('|')[2] + ".html")));
        }
    }
}
