/*
 * Sends query-string actions through FakeRequest to a new RenbedorHandler for each call and checks
 * the parsed JSON answer (isSuccess, msg, dataList), or reads the tRank rows back through
 * NumberBaseDAL. Within a test, draws inserted by earlier calls are what later calls list, delete
 * or analyse.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using WebApi_Ashx;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// RenbedorHandler's jobs (the hand-entered tRank draws on MainDB) through BaseHandler's
    /// dispatch; each test's first request loads the settings with InitBaseService as on a new day.
    /// </summary>
    [Collection("db")]
    public class RenbedorHandlerTests
    {
        public RenbedorHandlerTests()
        {
            LotteryDb.Init();
            // An empty date matches no real day, so the first request of every test goes through
            // the settings load.
            CommonStatic.currentDate = "";
        }

        /// <summary>
        /// Each call gets its own request and handler. The answer is flushed and parsed as JSON, so
        /// an action that writes no JSON makes this throw.
        /// </summary>
        private static JObject Call(string query)
        {
            var req = new FakeRequest(query);
            new RenbedorHandler().ProcessRequest(req.Context);
            return req.Answer();
        }

        [Fact]
        public void InsertNumberStoresTheDrawUnderItsRank()
        {
            JObject answer = Call("action=InsertNumber&rank=5&number=12345");
            Assert.True((bool)answer["isSuccess"]);
            // A successful insert answers with msg "1".
            Assert.Equal("1", (string)answer["msg"]);
            NumberInfo row = Assert.Single(NumberBaseDAL.GetInstance().GetNumberList(CpTypeObjService.GetInstance().GetObjByType(CpType.tRank)));
            // The rank is stored zero-padded to three digits, so 5 becomes "005".
            Assert.Equal("005", row.RankIdStr);
            Assert.Equal("12345", row.Number);
        }

        [Fact]
        public void GetNumberListGivesTheDrawsNewestFirst()
        {
            // The ranks are inserted out of order, and each number ends in its rank (12342, 12341,
            // 12343), so the list order can be checked against the numbers.
            foreach (string rank in new[] { "2", "1", "3" })
                Call("action=InsertNumber&rank=" + rank + "&number=1234" + rank);
            JObject answer = Call("action=GetNumberList");
            // The list is sorted by rank, highest first, whatever the insert order was, so 003 and
            // its number 12343 come first.
            Assert.Equal(new[] { "003", "002", "001" }, answer["dataList"].Select(c => (string)c["RankIdStr"]));
            Assert.Equal("12343", (string)answer["dataList"][0]["Number"]);
        }

        [Fact]
        public void DeleteNumberRemovesTheRank()
        {
            Call("action=InsertNumber&rank=1&number=12345");
            Call("action=InsertNumber&rank=2&number=67890");
            // DeleteNumber answers "1" just as InsertNumber does. Only rank 002 remains
            // afterwards.
            Assert.Equal("1", (string)Call("action=DeleteNumber&rank=1")["msg"]);
            Assert.Equal(new[] { "002" }, Call("action=GetNumberList")["dataList"].Select(c => (string)c["RankIdStr"]));
        }

        [Fact]
        public void GetDetailListGivesTheMissesOfOneNumberPerPosition()
        {
            Call("action=InsertNumber&rank=1&number=12345");
            Call("action=InsertNumber&rank=3&number=13579");
            string details = (string)Call("action=GetDetailList&singleNumber=7")["msg"];
            // 7 is missing from 123 and 135 (前三), and from 234 before it comes in 357 (中三),
            // the last draw, so no miss follows
            Assert.StartsWith("[前三]2;\r\n[中三]1;0;\r\n", details);
            // At 五星, 12345 misses the 7 and 13579 then hits it in the last draw, giving "1;0;".
            Assert.EndsWith("[五星]1;0;", details);
        }

        [Fact]
        public void GetPasswordGivesThePasswordRows()
        {
            // Only LoginName is compared, so the stored password value is not read by this test.
            DbEntry.ExecuteNonQuery("insert into Tool_Password (KeyID, Flag, LoginName, LoginPassword) values ('p1', 'mail', 'demo', 'ZGVtbw==')");
            JToken row = Assert.Single(Call("action=GetPassword")["dataList"]);
            Assert.Equal("demo", (string)row["LoginName"]);
        }
    }
}
