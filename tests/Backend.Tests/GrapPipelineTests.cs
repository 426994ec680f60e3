/*
 * Checks that GrapMainService stores new draws and derives from them the latest draw, notices,
 * alert messages and per-digit miss counts. The constructor reloads the lottery tables, then adds
 * one three-star bet type through LotteryDraws.BuyType, a normal alert for HeNeiWu and a target
 * alert for digit 9 at position 0. The expected rows follow from those seeds and from draws that
 * all read 12345. One test feeds the draws straight into PersonImport. The other runs Start
 * against a local proxy page, so the grab path reaches the same pipeline.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The grab pipeline (GrapMainService): new draws in, the latest draw, notices from the
    /// RENBEDOR_BuyType rows, normal and target alerts into AppMessage, single-number misses.
    /// </summary>
    [Collection("db")]
    public class GrapPipelineTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so both tests start from freshly loaded
        /// tables and these seeds.
        /// </summary>
        public GrapPipelineTests()
        {
            LotteryDb.Init();
            LotteryDraws.BuyType(BuyType.SingleData_3, "三星独胆", PositionType._3, BuyKind.SingleData);
            DbEntry.ExecuteNonQuery("insert into RENBEDOR_AlertNormal (KeyID, EnumName, Single_3) values ('a1', 'HeNeiWu', '5')");
            DbEntry.ExecuteNonQuery("insert into RENBEDOR_AlertTarget (KeyID, EnumName, TargetNumber, TargetPositionID, TargetPositionName, TargetPositionType, TargetLost) " +
                "values ('t1', 'HeNeiWu', '9', '0', '万', '万位', '3')");
        }

        /// <summary>
        /// Uses the default connection, which holds the lottery tables.
        /// </summary>
        private static System.Data.DataTable Rows(string sql)
        {
            return DbEntry.GetDataTable(sql);
        }

        [Fact]
        public void PersonImportStoresDrawsThenNoticesAlertsAndSingleNumberMisses()
        {
            // Make gives ranks 001 to 005 dated today, each with the number 12345.
            GrapMainService.GetInstance().PersonImport(LotteryDraws.Make("12345", "12345", "12345", "12345", "12345"));

            Assert.Equal(5, Rows("select * from RENBEDOR_NumberBase").Rows.Count);
            // one latest row, though NumberBaseDAL.Insert has already written it
            Assert.Equal("005", Assert.Single(Rows("select RankIdStr from RENBEDOR_NumberLatest").Rows.Cast<System.Data.DataRow>())[0]);

            // 10 three-star positions x the 7 digits missing from them for 5 draws
            var notices = Rows("select PositionName, Details, CurrentLost from RENBEDOR_Notice where BuyTypeText = '三星独胆'").Rows.Cast<System.Data.DataRow>()
                .Select(r => r[0] + ":" + r[1] + ":" + r[2]).ToList();
            // The ten three-star positions are the ten ways to pick 3 of the 5 digits. For 前三 (1,
            // 2, 3), the seven digits 0 and 4 to 9 never appear, so each of them has missed all 5
            // draws.
            Assert.Equal(70, notices.Count);
            Assert.Contains("前三:0:5", notices);
            // Digit 1 appears in 前三 in every draw, so it gets no notice at all.
            Assert.DoesNotContain("前三:1:5", notices);

            // ToDictionary throws on a repeated Title, so this also checks that each alert kind
            // wrote exactly one message.
            var messages = Rows("select Title, Content from AppMessage").Rows.Cast<System.Data.DataRow>().ToDictionary(r => (string)r[0], r => (string)r[1]);
            Assert.Contains("[河内]-[005期]-[12345]", messages["河内"]);
            Assert.Contains("[河内]-[三星独胆]-[明细:0]-[前三]-[当前遗漏:5]", messages["河内"]);
            // The target alert for digit 9 at position 0 reports a miss of 5, since no draw has 9
            // there.
            Assert.Contains("[河内]-[万位独胆]-[明细:9]-[万]-[当前遗漏:5]", messages["河内(定位)"]);

            // Position 0 is always 1, so its miss count for digit 1 is 0; 9 never appears there,
            // so that count is 5.
            var lost = Rows("select _1, _9 from RENBEDOR_SingleNumLost where PositionId = 0").Rows[0];
            Assert.Equal(new long[] { 0, 5 }, new[] { Convert.ToInt64(lost[0]), Convert.ToInt64(lost[1]) });
        }

        /// <summary>
        /// Pads the rank to three digits and uses the rank as the minute of the time.
        /// </summary>
        private static string Item(int rank, string digits)
        {
            return "\n<div class=\"item\">\n  <div class=\"time\">\n    Thu 2 00:0" + rank + "\n  </div>\n  <div class=\"result\">\n" +
                   "    <div class=\"rank\">Ky so: #" + rank.ToString("000") + "</div>\n    <div class=\"label\">Ket qua</div>\n    <div class=\"balls\">\n" +
                   string.Concat(digits.Select(d => "      <span>" + d + "</span>\n")) + "    </div>\n  </div>\n</div>";
        }

        [Fact]
        public void StartGrabsEachTypeInUseIntoThePipeline()
        {
            // With only HeNeiWu in use, Start makes one request, which is all the listener serves.
            BasicConfigService.Update("OnUsedCpType", ((int)CpType.HeNeiWu).ToString());
            string page = "<html><body><div class=\"list\">" + Item(3, "12345") + Item(2, "12345") + Item(1, "12345") + "</div></body></html>";
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            IWebProxy oldProxy = WebRequest.DefaultWebProxy;
            try
            {
                // the draw site answers through a local proxy
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
                string requestLine = null;
                // Serves the same way as ServeOnce in the grabber tests, and keeps the request
                // line for the check on hour.
                Thread server = new Thread(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                        requestLine = reader.ReadLine();
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        byte[] body = Encoding.UTF8.GetBytes(page);
                        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Write(body, 0, body.Length);
                    }
                });
                server.Start();
                // The rows are asserted after Start returns, so the test relies on the grab having
                // been stored by then.
                GrapMainService.GetInstance().Start();
                server.Join(10000);

                // no draw stored yet: the grab asks from rank 1 (hour 0)
                Assert.Contains("&hour=0 ", requestLine);
            }
            finally
            {
                WebRequest.DefaultWebProxy = oldProxy;
                listener.Stop();
            }
            // Stored oldest first by NumId, although the page lists newest first.
            Assert.Equal(new[] { "001:12345", "002:12345", "003:12345" },
                Rows("select RankIdStr, Number from RENBEDOR_NumberBase order by NumId").Rows.Cast<System.Data.DataRow>().Select(r => r[0] + ":" + r[1]));
            // Three identical draws give the same 10 x 7 notices as five do.
            Assert.Equal(70, Rows("select * from RENBEDOR_Notice").Rows.Count);
            // The target alert's miss for digit 9 now equals the three stored draws.
            Assert.Contains("[当前遗漏:3]", (string)Rows("select Content from AppMessage where Title = '河内(定位)'").Rows[0][0]);
        }
    }
}
