/*
 * Checks BaseService's JSON answer helpers, the insert, update and logical-delete SQL it
 * generates, and its counts over filtered DataTable rows. Each answer is written into the context
 * of a fresh FakeRequest, then parsed from what that request flushed. The SQL tests run the
 * generated statements through DbEntry against a table they rebuild each time.
 */
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.DataAccess;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The rules the web services rest on: one JSON shape, insert-or-update and logical delete,
    /// row counts by filter.
    /// </summary>
    [Collection("db")]
    public class BaseServiceTests
    {
        private readonly BaseService service = BaseService.CreateInstance();

        /// <summary>
        /// Each helper call gets its own request, and so its own context and output buffer, with an
        /// empty query. The JSON that was flushed is returned parsed.
        /// </summary>
        private static JObject Answer(System.Action<FakeRequest> write)
        {
            var req = new FakeRequest("");
            write(req);
            return req.Answer();
        }

        [Fact]
        public void EveryAnswerHasStatusMessageAndDataList()
        {
            var dt = new DataTable();
            dt.Columns.Add("Number");
            dt.Rows.Add("12345");
            dt.Rows.Add("67890");
            JObject rows = Answer(r => service.ToJsonResultDt(r.Context, dt));
            Assert.True((bool)rows["isSuccess"]);
            Assert.Equal("67890", (string)rows["dataList"][1]["Number"]);

            JObject fail = Answer(r => service.ToJsonResultFail(r.Context, "失败"));
            // The answer is compared as compact text, so the key order and the empty dataList
            // array are both fixed here.
            Assert.Equal("{\"isSuccess\":false,\"msg\":\"失败\",\"dataList\":[]}", fail.ToString(Newtonsoft.Json.Formatting.None));

            // A count of zero is reported with isSuccess false.
            Assert.False((bool)Answer(r => service.ToJsonResultInt(r.Context, 0))["isSuccess"]);

            // As the asserts show, the first dictionary's values are parsed as JSON arrays, with
            // an empty string giving an empty array. The second dictionary's values stay plain
            // strings, and the third dictionary's values are parsed as objects.
            JObject dic = Answer(r => service.ToJsonResultDic(r.Context,
                new Dictionary<string, string> { { "dataList", "[{\"a\":1}]" }, { "empty", "" } },
                new Dictionary<string, string> { { "webToken", "[x]" } },
                new Dictionary<string, string> { { "user", "{\"id\":7}" } }));
            Assert.Equal(1, (int)dic["dataList"][0]["a"]);
            Assert.Empty((JArray)dic["empty"]);
            Assert.Equal("[x]", (string)dic["webToken"]);
            Assert.Equal(7, (int)dic["user"]["id"]);
        }

        [Fact]
        public void UpdateSqlInsertsWithoutKeyUpdatesWithKeyAndDeleteSqlMarksIsDelete()
        {
            DbEntry.ExecuteNonQuery("drop table if exists bs_note");
            DbEntry.ExecuteNonQuery("create table bs_note (keyId integer primary key autoincrement, remark varchar(50), isDelete varchar(1))");
            var dic = new Dictionary<string, string> { { "remark", "first" }, { "isDelete", "0" } };
            // An empty key makes UpdateSql an insert that affects one row.
            Assert.Equal(1, DbEntry.ExecuteNonQuery(service.UpdateSql(dic, "bs_note", "")));
            string keyId = DbEntry.ExecuteScalar("select max(keyId) from bs_note");

            dic["remark"] = "it's second";
            // The quote in the new value has to survive the generated update.
            Assert.Equal(1, DbEntry.ExecuteNonQuery(service.UpdateSql(dic, "bs_note", keyId, "keyId")));
            // The row stays in the table; only its isDelete is set to "1".
            Assert.Equal(1, DbEntry.ExecuteNonQuery(service.DeleteSql("bs_note", keyId)));

            DataTable dt = DbEntry.GetDataTable("select * from bs_note");
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal("it's second", service.GetColumnVal(dt.Rows[0], "remark"));
            Assert.Equal("1", service.GetColumnVal(dt.Rows[0], "isDelete"));
        }

        [Fact]
        public void RowCountByFilterFillsTheRows()
        {
            var dt = new DataTable();
            dt.Columns.Add("userId");
            dt.Rows.Add("1");
            dt.Rows.Add("2");
            dt.Rows.Add("1");
            DataRow[] rows = null;
            // Rows 0 and 2 match, and both come back through rows.
            Assert.Equal(2, service.GetRowCountBy(dt, "userId = '1'", ref rows));
            Assert.Equal(2, rows.Length);
            // No row matches, so the string variant gives "0".
            Assert.Equal("0", service.GetRowCountStrBy(dt, "userId = '3'", out rows));
        }
    }
}
