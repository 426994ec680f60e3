/*
 * Checks the draw table's data access on the SQLite file. One test writes rows directly with SQL
 * in scrambled rank order, to show that the list's order comes from the query and not from
 * insertion. The other test inserts the same rank twice through the DAL. Each test starts from
 * LotteryDb.Init, and the Single assertion relies on no other rows being left for that type.
 */
using System.Linq;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The draw table (NumberBaseDAL) on the SQLite file.
    /// </summary>
    [Collection("db")]
    public class NumberDalTests
    {
        [Fact]
        public void NumberListIsOldestFirstByDefaultAndNewestFirstWhenAsked()
        {
            LotteryDb.Init();
            CpTypeObj obj = CpTypeObjService.GetInstance().GetObjByType(CpType.HeNeiWu);
            // Inserted as ranks 2, 3, 1, so neither insertion order nor its reverse matches the
            // expected results.
            foreach (int rank in new[] { 2, 3, 1 })
                DbEntry.ExecuteNonQuery(string.Format("insert into RENBEDOR_NumberBase (TypeIndex, NumId, RankId, RankIdStr, Number) values ('{0}', {1}, {2}, '00{2}', '1234{2}')",
                    obj.EnumIndex, "20240105" + "00" + rank, rank));
            Assert.Equal(new[] { 1, 2, 3 }, NumberBaseDAL.GetInstance().GetNumberList(obj).Select(c => c.RankId));
            Assert.Equal(new[] { 3, 2, 1 }, NumberBaseDAL.GetInstance().GetNumberList(obj, SortType.Desc).Select(c => c.RankId));
        }

        [Fact]
        public void InsertingARankAgainReplacesItsRow()
        {
            LotteryDb.Init();
            CpTypeObj obj = CpTypeObjService.GetInstance().GetObjByType(CpType.tRank);
            Assert.True(NumberBaseDAL.GetInstance().Insert(obj, "7", "12345") > 0);
            // Same rank 7 again; the call must still report a written row, and the list must then
            // hold only the new number.
            Assert.True(NumberBaseDAL.GetInstance().Insert(obj, "7", "54321") > 0);
            var list = NumberBaseDAL.GetInstance().GetNumberList(obj);
            Assert.Equal("54321", Assert.Single(list).Number);
            // Rank 7 is stored with RankIdStr padded to three digits.
            Assert.Equal("007", list[0].RankIdStr);
        }
    }
}
