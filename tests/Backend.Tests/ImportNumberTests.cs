/*
 * Checks that ImportNumberMainService.GetNumberList reads pasted text into HeNeiWu draws keyed by
 * today's date and rank. Each test reloads the lottery tables first. The second test changes the
 * type's rank length and reruns WinServiceInitSSC so the change is loaded before parsing.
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
    /// Pasted draws (ImportNumberMainService.GetNumberList): today's date, the rank and the number.
    /// </summary>
    [Collection("db")]
    public class ImportNumberTests
    {
        public ImportNumberTests()
        {
            LotteryDb.Init();
        }

        [Fact]
        public void EachFormatReadsTheDrawsAndStopsAtAMalformedOne()
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            // Three lines, out of rank order, with mixed line endings and separators and one
            // two-digit year.
            string pasted = today + "-002-54321\r\n" + today + "001 12345\n" + DateTime.Now.ToString("yyMMdd") + "003期67890";
            // For this text every format name gives the same three draws, sorted by rank.
            foreach (string format in new[] { "格式一", "格式二", "格式三", "基础" })
            {
                var list = ImportNumberMainService.GetInstance().GetNumberList(format, LotteryDraws.HeNei, pasted);
                Assert.Equal(new[] { "001:12345", "002:54321", "003:67890" }, list.Select(c => c.RankIdStr + ":" + c.Number));
                Assert.Equal(decimal.Parse(today + "002"), list[1].NumId);
                Assert.Equal("河内", list[1].TypeText);
            }
            // the draws before the malformed one are kept
            var cut = ImportNumberMainService.GetInstance().GetNumberList("格式一", LotteryDraws.HeNei, today + "001-12345\n" + today + "00-9\n" + today + "003-67890");
            Assert.Equal("12345", Assert.Single(cut).Number);
        }

        [Fact]
        public void FourDigitRankTypesTakeFourRankDigits()
        {
            DbEntry.ExecuteNonQuery("update RENBEDOR_CpType set RankLength = 4 where EnumName = 'HeNeiWu'");
            // The rank length change only takes effect once doHandle reloads the type data.
            WinServiceInitSSC.GetInstance().doHandle();
            // With RankLength 4, the four digits after the date form the rank 0012.
            var list = ImportNumberMainService.GetInstance().GetNumberList("格式一", LotteryDraws.HeNei, DateTime.Now.ToString("yyyyMMdd") + "0012-12345");
            Assert.Equal("0012:12345", list.Select(c => c.RankIdStr + ":" + c.Number).Single());
        }
    }
}
