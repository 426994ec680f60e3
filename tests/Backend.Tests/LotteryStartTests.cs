using System;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.Logic;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The scheduler's start task WinServiceInitSSC: today's date and the type lists it loads.
    /// </summary>
    [Collection("db")]
    public class LotteryStartTests
    {
        [Fact]
        public void StartTaskSetsCurrentDateAsYearMonthDay()
        {
            CommonStatic.currentDate = "";
            LotteryDb.Init();
            // NumIds are built as currentDate + rank and RenbedorHandler compares it with yyyyMMdd
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), CommonStatic.currentDate);
        }

        [Fact]
        public void TypesAreFoundByTheirEnumName()
        {
            LotteryDb.Init();
            CpTypeObj rank = CpTypeObjService.GetInstance().GetObjByType(CpType.tRank);
            Assert.Equal(CpType.tRank, rank.Type);
            Assert.Equal("号牌", rank.ShortName);
            BuyTypeObj buyType = BuyTypeObjService.GetInstance().GetObjByEnumName("MixData_Single_2_2");
            // the type is cast back from its position in Enum.GetValues
            Assert.Equal(BuyType.MixData_Single_2_2, buyType.Type);
            Assert.Equal("混合独胆2_2", buyType.Text);
        }
    }
}
