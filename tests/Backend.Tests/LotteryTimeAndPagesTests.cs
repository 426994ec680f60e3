using System;
using System.IO;
using System.Linq;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// TimeService's open times, GrapTargetDataService on pages of the draw-site stand-in
    /// (stubs/DrawSites), and what ComputerService and ServicesMscService do on Mono. GrapNewsMainService
    /// runs in LotteryTasksTests (the WinServiceGrapNews row).
    /// </summary>
    [Collection("db")]
    public class LotteryTimeAndPagesTests
    {
        [Fact]
        public void OpenTimesFollowEachTypesScheduleAndGrabWaitsForTheNextDraw()
        {
            LotteryDb.Init();
            TimeService time = TimeService.GetInstance();
            // 重庆: every 20 minutes from 00:30 (ranks 1-9) and from 07:30 (rank 10 on)
            Assert.Equal("03:10:00", time.GetOpenTimeBy(CpType.ChongQing, null, 9));
            Assert.Equal("07:30:00", time.GetOpenTimeBy(CpType.ChongQing, null, 10));
            // 新疆: StartTime 10:20 + OpenRate 10 minutes a rank; past AbortRankIndex, AbortMinutes later
            Assert.Equal("10:40:00", time.GetOpenTimeBy(CpType.XinJiang, null, 3));
            DbEntry.ExecuteNonQuery("update RENBEDOR_CpType set AbortRankIndex = 90, AbortMinutes = 5 where EnumName = 'XinJiang'");
            WinServiceInitSSC.GetInstance().doHandle();
            Assert.Equal("01:10:00", time.GetOpenTimeBy(CpType.XinJiang, null, 90));
            Assert.Equal("01:25:00", time.GetOpenTimeBy(CpType.XinJiang, null, 91));
            // 河内 (every 5 minutes): not grabbed again until 5 minutes after the latest draw (fails 00:00-00:06)
            Assert.False(time.CheckNeedGrapOrNot(CpType.HeNeiWu, new NumberInfo { Time = DateTime.Now.AddMinutes(-2).ToString("HH:mm:ss") }));
            Assert.True(time.CheckNeedGrapOrNot(CpType.HeNeiWu, new NumberInfo { Time = DateTime.Now.AddMinutes(-6).ToString("HH:mm:ss") }));
        }

        [Fact]
        public void TargetDataIsFoundInTheNewsPages()
        {
            using (new StandInProcess("stubs/DrawSites/drawsites.py", proxy: true))
            {
                var target = GrapTargetDataService.GetInstance();
                string search = UtilForWebClient.GetHtmlString("http://www.cnbridge.cn/index.php?q=武汉&m=search&c=index&a=init&typeid=0&siteid=1&page=1");
                string[] links = target.GetHref(search, new[] { "/html/" }.ToList(), null).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(3, links.Length);

                string article = UtilForWebClient.GetHtmlString("http://www.cnbridge.cn" + links[0]);
                Assert.Matches(@"^/uploadfile/\d{4}/\d{4}/\d+\.png\r\n$", target.GetSrc(article, null, null));
                string magnet = target.GetThunderLink(article);
                Assert.StartsWith("magnet:?xt=urn:btih:", magnet);
                // the 40-character hash shown in the page's text
                Assert.Equal(magnet.Substring("magnet:?xt=urn:btih:".Length), target.GetTorrent(article));
            }
        }

        [Fact]
        public void DesktopIsTheUsersOnMonoAndWindowsServicesAreNotThere()
        {
            Assert.Equal(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Desktop"), ComputerService.GetInstance().GetPathOfDeskTop());
            // Mono has no service manager: ServiceController.GetServices throws, so does the service list
            Assert.Throws<NotImplementedException>(() => ServicesMscService.GetInstance());
        }
    }
}
