using System.Collections.Generic;
using System.Linq;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.Logic;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Statistics over the stored draws: the detail reports (GetDetailsMainService), the current
    /// miss of each bet kind (CalcLostMainService), the notices of each configured bet kind
    /// (NoticeMainService) and the bets a kind builds (BuildNumberMainService).
    /// </summary>
    [Collection("db")]
    public class LotteryStatisticsTests
    {
        public LotteryStatisticsTests()
        {
            LotteryDb.Init();
        }

        private static string Details(DetailsType type, string positionId = null)
        {
            return GetDetailsMainService.GetInstance().GetDetails(null, type, CpType.HeNeiWu, "7", positionId);
        }

        [Fact]
        public void GetDetailsGivesTheMissRunsBeforeEachHitPerReport()
        {
            LotteryDraws.Store("12345", "67890", "13579", "24680", "11111", "70000");
            // 7 at 前三: missed once, hit in 678, missed three times, hit in 700, the last draw
            Assert.Equal("1;3;0;", Details(DetailsType.Normal, "012"));
            string in3 = Details(DetailsType.OneNumIn3);
            Assert.Contains("[中三]1;0;3;", in3);
            Assert.DoesNotContain("[前四]", in3);
            Assert.Contains("[前四]1;0;2;0;", Details(DetailsType.OneNumIn4));
            Assert.Equal("[五星]1;0;2;0;\r\n", Details(DetailsType.OneNumIn5));
            string in345 = Details(DetailsType.OneNumIn345);
            Assert.Contains("[中三]1;0;3;", in345);
            Assert.EndsWith("[五星]1;0;2;0;", in345);
            // every digit's report over all positions, 7's among them
            string[] ten = Details(DetailsType.TenNumIn345).Split(new[] { "\r\n\r\n\r\n\r\n" }, System.StringSplitOptions.None);
            Assert.Equal(11, ten.Length);
            Assert.Equal(in345, ten[7]);
            Assert.Contains("[五星7]1;0;2;0;", Details(DetailsType.TenNumIn5));
            // a 大小 pair (one digit 0-4, the other 5-9) at 万千 first comes in 70000
            var mix = new NoticeInfoEx { BuyKindObj = BuyKindObjService.GetInstance().GetObjByType(BuyKind.MixSpecialData), PositionId = "01", Details = "大小", CpTypeObj = LotteryDraws.HeNei };
            Assert.Equal("5;0;", GetDetailsMainService.GetInstance().GetDetails(mix, null, DetailsType.Normal));
        }

        [Fact]
        public void CurrentLostCountsTheDrawsSinceTheLastHitOfEachKind()
        {
            var list = LotteryDraws.Make("12345", "67890", "13579", "24680", "11111", "70000");
            CalcLostMainService calc = CalcLostMainService.GetInstance();
            // at 前三, newest first: 700, 111, 246, 135, 678, 123
            Assert.Equal(0, calc.GetCurrentLost(BuyKind.SingleData, list, "012", "7"));
            Assert.Equal(2, calc.GetCurrentLost(BuyKind.MixSingleData, list, "012", "49"));
            Assert.Equal(3, calc.GetCurrentLost(BuyKind.SpecialData, list, "012", "13579"));
            Assert.Equal(1, calc.GetCurrentLost(BuyKind.SumValue, list, "012", "0", "5"));
            Assert.Equal(6, calc.GetCurrentLost(BuyKind.MixFixData, list, "012", "12", "34"));
        }

        [Fact]
        public void NoticesCoverEachConfiguredBetKind()
        {
            LotteryDraws.BuyType(BuyType.SingleData_3, "三星独胆", PositionType._3, BuyKind.SingleData);
            LotteryDraws.BuyType(BuyType.SameData_3, "三星对子", PositionType._3, BuyKind.SameData);
            LotteryDraws.BuyType(BuyType.MixData_Single_2_2, "混合独胆2_2", PositionType._2, BuyKind.MixSingleData);
            LotteryDraws.BuyType(BuyType.MixData_Special, "混合单双", PositionType._2, BuyKind.MixSpecialData, "单单");
            LotteryDraws.BuyType(BuyType.SpanData, "两星跨度", PositionType._2, BuyKind.SpanData, "0");
            LotteryDraws.BuyType(BuyType.SumValue_3, "三星和值", PositionType._3, BuyKind.SumValue, "0_5");
            var draws = LotteryDraws.Store("12345", "12345", "12345", "12345", "12345");

            var notices = NoticeMainService.GetInstance().Insert(CpType.HeNeiWu, draws, GrapMainService.GetInstance().GetInitDataSet());

            var count = notices.GroupBy(c => c.BuyTypeText).ToDictionary(g => g.Key, g => g.Count());
            // 10 positions x 7 missing digits; no 对子, no span 0, no sum up to 5 at any of 10 positions;
            // 28 of the 45 digit pairs miss each two-star position; 单单 (or 双双) misses 6 of 10
            Assert.Equal(new Dictionary<string, int> { { "三星独胆", 70 }, { "三星对子", 10 }, { "两星跨度", 10 }, { "三星和值", 10 }, { "混合独胆2_2", 280 }, { "混合单双", 6 } }, count);
            Assert.Contains(notices, c => c.BuyTypeText == "混合单双" && c.PositionName == "前二" && c.CurrentLost == 5);
            Assert.Equal(notices.Count, RENBEDOR.Service.DataAccess.DbEntry.GetDataTable("select * from RENBEDOR_Notice").Rows.Count);
        }

        [Fact]
        public void BuildNumberGivesTheBetsOfEachComputedKind()
        {
            int count;
            BuildNumberMainService build = BuildNumberMainService.GetInstance();
            Assert.Equal("00 11 22 33 44 55 66 77 88 99 ", build.GetNumber(BuyKind.SameData, PositionType._2, new List<string> { "" }, out count));
            Assert.Equal("07 18 29 70 81 92 ", build.GetNumber(BuyKind.SpanData, PositionType._2, new List<string> { "7" }, out count));
            Assert.Equal(6, count);
            Assert.Equal("11 12 21 22 ", build.GetNumber(BuyKind.SpecialFixData, PositionType._2, new List<string> { "12" }, out count));
            Assert.Equal("00 01 02 03 10 11 12 20 21 30 ", build.GetNumber(BuyKind.SumValue, PositionType._2, new List<string> { "0", "3" }, out count));
            // two-digit numbers holding a 1 or a 2
            build.GetNumber(BuyKind.MixSingleData, PositionType._2, new List<string> { "1", "2" }, out count);
            Assert.Equal(36, count);
        }
    }
}
