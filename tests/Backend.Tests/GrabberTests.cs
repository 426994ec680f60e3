/*
 * Checks that the HeNei grabber builds its request from a start rank and turns a results page into
 * draws. WebRequest's default proxy is pointed at a TcpListener on a loopback port, so the
 * grabber's http request reaches ServeOnce on a background thread. ServeOnce records the request
 * line and answers with HTML built from Item blocks, and the old proxy is restored in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.Logic;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The grabbers read lottery pages over http; here a local proxy on 127.0.0.1 answers them.
    /// </summary>
    [Collection("db")]
    public class GrabberTests
    {
        /// <summary>
        /// Builds one result block holding the time, the rank and one span for each digit; the test
        /// pages list blocks newest first.
        /// </summary>
        private static string Item(string time, int rank, string digits)
        {
            return "\n<div class=\"item\">\n  <div class=\"time\">\n    Thu 2 " + time + "\n  </div>\n  <div class=\"result\">\n" +
                   "    <div class=\"rank\">Ky so: #" + rank + "</div>\n    <div class=\"label\">Ket qua</div>\n    <div class=\"balls\">\n" +
                   string.Concat(digits.Select(d => "      <span>" + d + "</span>\n")) + "    </div>\n  </div>\n</div>";
        }

        /// <summary>Answers one request with the page and returns the request line.</summary>
        private static string ServeOnce(TcpListener listener, string page)
        {
            // Headers are read up to the blank line before answering. Content-Length and
            // Connection: close tell the client where the body ends. Because the request comes
            // through a proxy, its request line carries the full absolute URL.
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine();
                // Stops at the blank line that ends the headers, or at end of stream, where
                // ReadLine returns null.
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                byte[] body = Encoding.UTF8.GetBytes(page);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
                return requestLine;
            }
        }

        [Fact]
        public void HeNeiPageGivesRanksAndNumbersFromStartRankInOrder()
        {
            // Loads the lottery types that ToNumberList looks up.
            LotteryDb.Init();
            string page = "<html><body><div class=\"list\">" + Item("10:10", 122, "98765") + Item("10:05", 121, "30715") +
                          Item("10:00", 120, "11111") + Item("09:55", 119, "22222") + "</div></body></html>";
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            IWebProxy oldProxy = WebRequest.DefaultWebProxy;
            try
            {
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
                string requestLine = null;
                Thread server = new Thread(() => requestLine = ServeOnce(listener, page));
                server.Start();
                // Start rank 120 drops rank 119; the list comes back oldest first, although the
                // page lists newest first.
                var list = ApiHeNeiSiService.GetInstance().ToNumberList(CpType.HeNeiWu, "", 120);
                server.Join(10000);

                // 12 ranks a page: rank 120 is asked for as hour 10
                Assert.Contains("http://viet-lotto.com/analy/5fc?", requestLine);
                // The trailing space checks that hour is the last query parameter, followed by the
                // space before the HTTP version.
                Assert.Contains("&hour=10 ", requestLine);
                Assert.Equal(new[] { 120, 121, 122 }, list.Select(c => c.RankId));
                Assert.Equal(new[] { "11111", "30715", "98765" }, list.Select(c => c.Number));
                // the draw's time of day, which TimeService compares with now
                Assert.Equal(new[] { "10:00:00", "10:05:00", "10:10:00" }, list.Select(c => c.Time));
                // NumId is today's date digits followed by the rank, so the second entry ends in
                // 121.
                Assert.Equal(decimal.Parse(CommonStatic.currentDate + "121"), list[1].NumId);

                // with no start rank, as the history grab asks, every row is kept
                server = new Thread(() => ServeOnce(listener, page));
                server.Start();
                list = ApiHeNeiSiService.GetInstance().ToNumberList(CpType.HeNeiWu, "", null);
                server.Join(10000);
                Assert.Equal(new[] { 119, 120, 121, 122 }, list.Select(c => c.RankId));
            }
            finally
            {
                WebRequest.DefaultWebProxy = oldProxy;
                listener.Stop();
            }
        }
    }
}
