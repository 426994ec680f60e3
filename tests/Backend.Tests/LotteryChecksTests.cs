/*
 * Runs the draw-checking, ranking, chance-number and history services against draws seeded with
 * LotteryDraws and against rows written directly through DbEntry SQL. xUnit makes a new instance
 * for each fact, so the constructor resets the tables before every test. Several tests delete,
 * copy or insert rows by hand to create the gap, duplicate or old history that a service must
 * find. The expected strings are traced from the seeded digits, so changing any seeded draw
 * changes them.
 */
using System;
using System.Linq;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Checks over the stored draws (a bet opened, a missing or repeated rank, the bet-type
    /// indexes), the chance ranking and marked numbers, and the history table.
    /// </summary>
    [Collection("db")]
    public class LotteryChecksTests
    {
        /// <summary>
        /// Each test gets its own instance, so LotteryDb.Init runs before every fact and no test
        /// sees rows left by another.
        /// </summary>
        public LotteryChecksTests()
        {
            LotteryDb.Init();
        }

        [Fact]
        public void CheckHasOpenFindsTheFirstWinningRankOrCountsTheWait()
        {
            // Store gives the draws ranks 001 to 006 in the order written, oldest first.
            LotteryDraws.Store("12345", "67890", "13579", "24680", "11111", "70000");
            var bet = new NoticeInfoExQueue { CpType = CpType.HeNeiWu, BuyKindObj = BuyKindObjService.GetInstance().GetObjByType(BuyKind.SingleData),
                PositionId = "012", Details = "7", LostEndRank = "1", CurrentLost = 2 };
            // The search starts after LostEndRank 1, and rank 2's 前三 (positions 0, 1 and 2, here
            // 678) already holds a 7, so the message names rank 002.
            CheckOpenParam open = CheckOpenMainService.GetInstance().CheckHasOpen(bet);
            Assert.True(open.HasOpen);
            Assert.Equal("002期中奖", open.Message);
            Assert.Equal("7", open.CurrentLost);

            // For a 9 at 前三, ranks 4 to 6 (246, 111, 700) hold none, so the bet has waited three
            // draws without a hit.
            bet.Details = "9";
            bet.LostEndRank = "3";
            open = CheckOpenMainService.GetInstance().CheckHasOpen(bet);
            Assert.False(open.HasOpen);
            Assert.Equal("已等待3期", open.Message);
        }

        [Fact]
        public void LostAndRepeatedRanksAreFound()
        {
            LotteryDraws.Store("12345", "67890", "13579", "24680");
            // Removing rank 3 leaves ranks 1, 2 and 4, so the lost check reports the gap as "3"
            // and the repeat check still finds nothing (0).
            DbEntry.ExecuteNonQuery("delete from RENBEDOR_NumberBase where RankId = 3");
            Assert.Equal("3", CheckLostMainService.GetInstance().CheckHasLostRank(CpType.HeNeiWu));
            Assert.Equal(0m, CheckRepeatMainService.GetInstance().CheckHasRepeatRank(CpType.HeNeiWu));
            // Copying rank 2's row makes that rank appear twice, and the repeat check returns it
            // as the decimal 2.
            DbEntry.ExecuteNonQuery("insert into RENBEDOR_NumberBase select * from RENBEDOR_NumberBase where RankId = 2");
            Assert.Equal(2m, CheckRepeatMainService.GetInstance().CheckHasRepeatRank(CpType.HeNeiWu));
        }

        [Fact]
        public void CheckIndexNamesTheFirstRowWhoseIndexesDisagreeWithItsName()
        {
            LotteryDraws.BuyType(BuyType.SingleData_3, "三星独胆", PositionType._3, BuyKind.SingleData);
            // With one bet type whose name, position type and buy kind agree, every index check
            // returns null.
            Assert.Null(CheckIndexService.GetInstance().CheckPositionIndex());
            Assert.Null(CheckIndexService.GetInstance().CheckBuyKindIndex());
            Assert.Null(CheckIndexService.GetInstance().CheckBuyTypeIndex());
            // The name says 四星 but the row is registered with PositionType._3, so both the
            // position check and the buy-type check name this row in the "[name][]、下标有误" form.
            LotteryDraws.BuyType(BuyType.SameData_3, "四星对子", PositionType._3, BuyKind.SameData);
            Assert.Equal("[四星对子][]、下标有误", CheckIndexService.GetInstance().CheckPositionIndex());
            Assert.Equal("[四星对子][]、下标有误", CheckIndexService.GetInstance().CheckBuyTypeIndex());
        }

        [Fact]
        public void RankingListsEachDigitAtEachThreeFourFiveStarPosition()
        {
            LotteryDraws.Store("12345", "67890", "13579", "24680", "11111", "70000");
            var ranking = ChanceRankService.GetInstance().StartRanking(CpType.HeNeiWu);
            // Each of the 10 digits is ranked at 16 positions: the 10 three-digit, 5 four-digit
            // and 1 five-digit choices out of the 5 places.
            Assert.Equal(10 * 16, ranking.Count);
            NoticeInfoExMany seven = ranking.Single(c => c.Details == "7" && c.PositionName == "中三");
            // At 中三 (234, 789, 357, 468, 111, 000) a 7 misses once and is hit twice in a row, then
            // misses three times, giving "1;0;3;". LostEndRank is the newest rank, 006.
            Assert.Equal("1;0;3;", seven.DetailsStr);
            Assert.Equal("006", seven.LostEndRank);
            // a history that ends on a hit closes with a 0 run: one hit, no current gap
            NoticeInfoExMany zero = ranking.Single(c => c.Details == "0" && c.PositionName == "中三");
            Assert.Equal("5;0;", zero.DetailsStr);
            // The single hit, in the last draw, gives one open count, written with two digits as
            // "01".
            Assert.Equal("01", zero.TodayAllOpenTimes);
        }

        [Fact]
        public void ChanceNumbersAreMarkedAndUnmarkedPerType()
        {
            // The chance numbers for HeNeiWu are kept in this Chance_HeNeiWu row, which has to
            // exist before Update can add to it.
            DbEntry.ExecuteNonQuery("insert into AppParams (KeyID, ParamKey, ParamValue, ParamType) values ('c1', 'Chance_HeNeiWu', '无', 'Config')");
            ChanceNumberService.GetInstance().Update(CpType.HeNeiWu, "7", OperateType.Insert);
            ChanceNumberService.GetInstance().Update(CpType.HeNeiWu, "3", OperateType.Insert);
            // 7 was marked before 3, yet the stored value lists 3 first, so marked numbers are
            // kept in digit order.
            Assert.Equal("[3][7]", ChanceNumberService.GetInstance().GetConfigVal(StaticEntity.config, CpType.HeNeiWu));
            Assert.True(ChanceNumberService.GetInstance().IsChanceNum(CpType.HeNeiWu, "7"));
            ChanceNumberService.GetInstance().Update(CpType.HeNeiWu, "7", OperateType.Delete);
            Assert.False(ChanceNumberService.GetInstance().IsChanceNum(CpType.HeNeiWu, "7"));
        }

        /// <summary>
        /// Writes one HeNeiWu row at rank 001 into the named table. NumId is the day as yyyyMMdd
        /// followed by the three-digit rank.
        /// </summary>
        private static void Row(string table, string numId, string number)
        {
            DbEntry.ExecuteNonQuery(string.Format("insert into {0} (TypeIndex, TypeText, NumId, RankId, RankIdStr, Number) values ('{1}', '河内', {2}, 1, '001', '{3}')",
                table, (int)CpType.HeNeiWu, numId, number));
        }

        [Fact]
        public void HistoryToTodayCopiesYesterdaysDrawsAndDropsOlderOnes()
        {
            LotteryDraws.Store("12345");
            // Only yesterday's row and the 2020 row sit in history, and GetList counts exactly
            // these two.
            Row("RENBEDOR_NumberHistory", DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + "001", "99999");
            Row("RENBEDOR_NumberHistory", "20200101001", "88888");
            Row("RENBEDOR_NumberBase", "20200102001", "77777");
            Assert.Equal(2, NumberHistoryDAL.GetInstance().GetList(LotteryDraws.HeNei, 10).Count);
            // Afterwards the day's list holds yesterday's 99999 ahead of today's 12345, while the
            // older base row 77777 is gone.
            HistoryService.GetInstance().HistoryToTodayDB(LotteryDraws.HeNei, null);
            Assert.Equal(new[] { "99999", "12345" }, NumberBaseDAL.GetInstance().GetNumberList(LotteryDraws.HeNei).Select(c => c.Number));
        }

        [Fact]
        public void HistoryUpdateChangesOnlyThatDraw()
        {
            Row("RENBEDOR_NumberHistory", "20200101001", "11111");
            Row("RENBEDOR_NumberHistory", "20200101002", "22222");
            // Update matches on NumId, so only draw 20200101002 changes. GetList returns the
            // newest NumId first, which puts 55555 ahead of 11111.
            NumberHistoryDAL.GetInstance().Update(LotteryDraws.HeNei, new NumberHistory { TypeIndex = LotteryDraws.HeNei.EnumIndexStr, NumId = 20200101002m, Number = "55555" });
            Assert.Equal(new[] { "55555", "11111" }, NumberHistoryDAL.GetInstance().GetList(LotteryDraws.HeNei, 10).Select(c => c.Number));
        }
    }
}
