/*
 * Exercises the MainDB table services against a freshly initialised database: xUnit builds a new
 * instance for every test, so each test's constructor calls LotteryDb.Init before it runs. Each
 * test writes rows through a service or straight SQL, reads them back through the service, and
 * checks ordering, filtering and the null-versus-empty results of lookups. Several writes also
 * reload the shared static config or type lists, and tests read those back. The "db" collection
 * keeps these tests from running in parallel with the other database test classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The table services of 010 (reads and writes of one MainDB table each) on a MainDB made from db/MainDB.sql.
    /// </summary>
    [Collection("db")]
    public class TableServiceTests
    {
        public TableServiceTests()
        {
            LotteryDb.Init();
        }

        /// <summary>
        /// Runs the query and returns the first column of every row as strings, in row order.
        /// </summary>
        private static string[] Column(string sql)
        {
            return DbEntry.GetDataTable(sql).AsEnumerable().Select(r => r[0].ToString()).ToArray();
        }

        /// <summary>
        /// Flags "mail" and "mail2" both match the "mail" filter, but "bank" does not. The later
        /// CreateTime comes first in the result ("b" before "a2"). Passwords are stored encrypted
        /// and read back as plain text.
        /// </summary>
        [Fact]
        public void ToolPasswordRowsAreWrittenAndReadBackDecrypted()
        {
            var dal = ToolPasswordDAL.GetInstance();
            dal.Insert(new Tool_Password { KeyID = "1", Flag = "mail", LoginName = "a", LoginPassword = UtilForSZ.EncryptTo64("pw-a"), CreateTime = "2024-01-01" });
            dal.Insert(new Tool_Password { KeyID = "2", Flag = "mail2", LoginName = "b", LoginPassword = UtilForSZ.EncryptTo64("pw-b"), CreateTime = "2024-01-02" });
            dal.Insert(new Tool_Password { KeyID = "3", Flag = "bank", LoginName = "c", LoginPassword = UtilForSZ.EncryptTo64("pw-c"), CreateTime = "2024-01-03" });
            dal.Update(new Tool_Password { KeyID = "1", Flag = "mail", LoginName = "a2", LoginPassword = UtilForSZ.EncryptTo64("pw-a2"), CreateTime = "2024-01-01" });

            List<Tool_Password> mail = dal.GetList(null, "mail");
            Assert.Equal(new[] { "b", "a2" }, mail.Select(c => c.LoginName));
            Assert.Equal("pw-a2", mail[1].LoginPassword);

            dal.Delete("3");
            dal.DeleteMany(new List<string> { "1", "2" });
            // Once every row is gone, GetList returns null, not an empty list.
            Assert.Null(dal.GetList(null, null));
        }

        /// <summary>
        /// Each write through BasicConfigService reloads StaticEntity.config, so the config object
        /// reflects the table right after the call returns.
        /// </summary>
        [Fact]
        public void BasicConfigWritesReloadTheConfig()
        {
            Assert.Equal(1, BasicConfigService.Insert("DetailsCount", "30", "详情数", "Config"));
            Assert.Equal("30", StaticEntity.config.ElseEntity.DetailsCount);
            Assert.True(BasicConfigService.Update("DetailsCount", "40"));
            Assert.Equal("40", StaticEntity.config.ElseEntity.DetailsCount);
            Assert.True(BasicConfigService.Update(new Dictionary<string, string> { { "DetailsCount", "50" }, { "FilterLevel", "2" } }));
            Assert.Equal("50", StaticEntity.config.ElseEntity.DetailsCount);
            // The remark holds a single quote. It must be stored exactly, which checks that the
            // value is quoted correctly in the SQL.
            Assert.True(BasicConfigService.Update("DetailsCount", "60", "详情'数"));
            AppParams row = BasicConfigService.GetConfigItemList(null, "Config").Single(c => c.ParamKey == "DetailsCount");
            Assert.Equal("60|详情'数", row.ParamValue + "|" + row.Remarks);
            // Passing the DetailsCount row's KeyID with a new key and group rewrites that same row
            // as Single_3_Best. This is why deleting by row.KeyID below clears Single_3_Best.
            Assert.True(BasicConfigService.Update("Single_3_Best", "7", "", row.KeyID, "Single"));
            Assert.Equal("7", BasicConfigService.GetConfigValueById("Single_3_Best", "Single"));
            Assert.Equal("7", StaticEntity.config.SingleEntity.Single_3_Best);

            BasicConfigService.DeleteByKeyID(row.KeyID);
            // Deleted keys read back from the reloaded config as an empty string.
            Assert.Equal("", StaticEntity.config.SingleEntity.Single_3_Best);
            BasicConfigService.DeleteByKey("FilterLevel");
            Assert.Equal("", StaticEntity.config.ElseEntity.FilterLevel);
        }

        [Fact]
        public void AppDatabaseListsEnabledConnectionsAndTheirTables()
        {
            // Two enabled connections get OrderIndex 2 and 1; the third is disabled.
            DbEntry.ExecuteNonQuery("insert into AppDatabase (KeyID, ConnectionName, ProviderName, OrderIndex, IsEnabled) values " +
                "('1', 'MainDB', 'SQLite', '2', '是'), ('2', 'SqliteDB', 'SQLite', '1', '是'), ('3', 'OldDB', 'SQLite', '3', '否')");
            var service = AppDatabaseService.GetInstance();
            // GetConnNameList works on CommonStatic.appDatabaseList, so the static list is filled
            // before it is called.
            CommonStatic.appDatabaseList = service.GetAppDatabaseList();
            // Only enabled connections appear, ordered by OrderIndex: SqliteDB (1) before MainDB
            // (2).
            Assert.Equal(new[] { "SqliteDB", "MainDB" }, service.GetConnNameList());
            // With false, the disabled row is included, giving 3.
            Assert.Equal(3, service.GetAppDatabaseList(false).Count);

            // The lower-case filter still matches the three tables whose names start with that
            // text.
            Assert.Equal(new[] { "RENBEDOR_NumberBase", "RENBEDOR_NumberHistory", "RENBEDOR_NumberLatest" }, service.GetTableNameList("MainDB", "renbedor_number"));
            List<string> columns = service.GetColumnNameList("MainDB", "Tool_Password", "");
            // KeyID is moved to the front; the other columns are expected in alphabetical order.
            Assert.Equal(new[] { "KeyID", "CreateTime", "Flag", "LoginName", "LoginPassword", "Remark", "TargetName", "TargetUrl" },
                service.GetColumnNameList_KeyId_First(columns));
        }

        [Fact]
        public void AppMenuTreeIsReadAndDeletedByCode()
        {
            // Builds the tree: sys and num are roots (parent "0"), user is a child of sys, and
            // role is a child of user.
            DbEntry.ExecuteNonQuery("insert into AppMenu (KeyID, MenuCode, MenuName, MenuIndex, ParentMenuCode) values " +
                "('1', 'sys', '系统', '1', '0'), ('2', 'user', '用户', '2', 'sys'), ('3', 'role', '角色', '3', 'user'), ('4', 'num', '号码', '4', '0')");
            var service = AppMenuServiceDB.GetInstance();
            Assert.Equal(new[] { "sys", "user", "role", "num" }, service.GetList().Select(c => c.MenuCode));
            // Collects sys and every descendant, including the grandchild role.
            Assert.Equal(new[] { "sys", "user", "role" }, service.GetList_CurrAndAllSon(null, new MenuCondition { MenuCode = "sys" }).Select(c => c.MenuCode));
            // Looks the parent up by name and returns only its direct children, so role is not
            // included.
            Assert.Equal(new[] { "user" }, service.GetList_Son(null, new MenuCondition { MenuName = "系统" }).Select(c => c.MenuCode));

            // Returns 2: sys and its direct child user are deleted. The grandchild role survives,
            // as the next assertion shows.
            Assert.Equal(2, service.DeleteCurrAndSon("sys"));
            Assert.Equal(new[] { "role", "num" }, service.GetList().Select(c => c.MenuCode));
        }

        [Fact]
        public void BeiShuMoneyRowsAreReadInAccumulatedOrder()
        {
            DbEntry.ExecuteNonQuery("insert into RENBEDOR_BeiShuMoney (KeyID, BeiShu, BenQiTouRu, LeiJiTouRu, LeiJiYingLi) values " +
                "('a', 2, 4, 6, 3.5), ('b', 1, 2, 2, 7.5)");
            var service = BeiInfoMoneyServiceDB.GetInstance();
            // Row "b" has the smaller LeiJiTouRu (2 against 6), so it comes first.
            Assert.Equal(new[] { "b", "a" }, service.GetList().Select(c => c.KeyID));
            // The key list restricts the result to row "a". Its numeric columns come back as
            // doubles.
            BeiShuInfoMoneyDB row = Assert.Single(service.GetList(null, new List<string> { "a" }));
            Assert.Equal(6.0, row.LeiJiTouRu);
            Assert.Equal(3.5, row.LeiJiYingLi);
        }

        [Fact]
        public void BeiShuRowsAreWrittenAndReadBack()
        {
            var service = BeiShuServiceDB.GetInstance();
            service.Insert(new BeiShuInfoDB { KeyID = "1", BeiShu = "1,2,4", Remarks = "翻倍", OrderIndex = "2" });
            service.Insert(new BeiShuInfoDB { KeyID = "2", BeiShu = "1,1,1", Remarks = "平投", OrderIndex = "1" });
            service.Update(new BeiShuInfoDB { KeyID = "1", BeiShu = "1,3,9", Remarks = "三倍", OrderIndex = "2" });
            service.Delete("2");
            // After the update of row 1 and the deletion of row 2, only row 1 with its new values
            // is left.
            BeiShuInfoDB row = Assert.Single(service.GetList(null));
            Assert.Equal("1,3,9|三倍", row.BeiShu + "|" + row.Remarks);
        }

        [Fact]
        public void BuyPlacesAreWrittenAndListedByState()
        {
            var service = BuyPlaceServiceDB.GetInstance();
            service.Insert(new BuyPlaceInfoDB { KeyID = "1", PlaceName = "甲", State = "启用" });
            service.Insert(new BuyPlaceInfoDB { KeyID = "2", PlaceName = "乙", State = "启用" });
            service.Insert(new BuyPlaceInfoDB { KeyID = "3", PlaceName = "丙", State = "停用" });
            // null fields are left as they are
            service.Update(new BuyPlaceInfoDB { KeyID = "1", Award = "1800" });
            service.Delete("2");
            // GetList() counts rows of every state; row 2 is already deleted.
            Assert.Equal(2, service.GetList().Rows.Count);
            // GetList(false) leaves out the row whose state differs from row 1's, so only row 1
            // remains, with its name kept and its Award updated.
            DataRow row = Assert.Single(service.GetList(false).AsEnumerable());
            Assert.Equal("甲|1800", row["PlaceName"] + "|" + row["Award"]);
        }

        [Fact]
        public void BuyTypesAreWrittenListedAndGiveTheirBeiShu()
        {
            var service = BuyTypeServiceDB.GetInstance();
            service.Insert(new BuyTypeDB { KeyID = "1", TypeIndex = 3, PositionTypeIndex = 1, Details = "0,1,2", NumberCount = 3, InsertToNotice = "是", BeiShu = "1,2" });
            service.Insert(new BuyTypeDB { KeyID = "2", TypeIndex = 3, PositionTypeIndex = 1, Details = "3,4,5,6", NumberCount = 4, InsertToNotice = "是" });
            service.Insert(new BuyTypeDB { KeyID = "3", TypeIndex = 4, PositionTypeIndex = 2, NumberCount = 5, InsertToNotice = "否" });
            // null fields are left as they are, the int ones are written
            service.Update(new BuyTypeDB { KeyID = "2", TypeIndex = 3, PositionTypeIndex = 1, BeiShu = "1,3" });
            service.Delete("3");
            Assert.Equal(new[] { "2", "1" }, service.GetList().Select(c => c.KeyID));

            DataTable dt = service.GetTable(false);
            // The lookup matches on type index, position index and Details. "3,4,5,6" finds row 2,
            // whose BeiShu is now "1,3".
            Assert.Equal("1,3", service.GetBeiShu(dt, new NoticeInfoEx { BuyTypeIndex = 3, PositionTypeIndex = 1, BuyKind = BuyKind.FixData, Details = "3,4,5,6" }));
            // No row has Details "7", so the result is an empty string rather than null.
            Assert.Equal("", service.GetBeiShu(dt, new NoticeInfoEx { BuyTypeIndex = 3, PositionTypeIndex = 1, BuyKind = BuyKind.FixData, Details = "7" }));
        }

        [Fact]
        public void CpTypeWritesReloadTheTypeList()
        {
            var service = CpTypeServiceDB.GetInstance();
            // Writes reload the type list, so CpTypeObjService sees the new YunNan entry and,
            // after the update, its new short name.
            service.Insert(new CpTypeInfoDB { KeyID = "4", EnumName = "YunNan", CnName = "云南时时彩", ShortName = "云南", OrderIndex = "4", MaxRank = 48, RankLength = 2 });
            Assert.Equal("云南", CpTypeObjService.GetInstance().GetObjByType(CpType.YunNan).ShortName);
            service.Update(new CpTypeInfoDB { KeyID = "4", EnumName = "YunNan", CnName = "云南时时彩", ShortName = "滇", OrderIndex = "4", MaxRank = 48, RankLength = 2 });
            Assert.Equal("滇", CpTypeObjService.GetInstance().GetObjByType(CpType.YunNan).ShortName);

            // The named types get "是" and every other type gets "否". HeNeiWu and XinJiang were
            // already in the table before this test wrote anything.
            service.SetNormalCpType(new List<string> { "YunNan", "tRank" });
            Assert.Equal(new[] { "tRank|是", "HeNeiWu|否", "XinJiang|否", "YunNan|是" }, service.GetList(null).Select(c => c.EnumName + "|" + c.IsNormalUse));
            service.Delete("4");
            // GetList takes a raw SQL condition string.
            Assert.Equal(new[] { "HeNeiWu", "XinJiang" }, service.GetList("IsNormalUse = '否'").Select(c => c.EnumName));
            // Deleting the row also drops YunNan from the static type list.
            Assert.DoesNotContain(StaticEntity.cpTypeList, c => c.CpType == CpType.YunNan);
        }

        [Fact]
        public void DetailsInDocRowsAreWrittenAndReadByPosition()
        {
            var service = DetailsInDocServiceDB.GetInstance();
            Assert.Equal(1, service.Insert(new DetailsInDocInfoDB { KeyID = "1", PositionIndex = "3", SingleNumber = "7", Details = "1;2" }));
            Assert.Equal(1, service.Insert(new DetailsInDocInfoDB { KeyID = "2", PositionIndex = "4", SingleNumber = "8", Details = "3" }));
            // GetList filters by PositionIndex, so "3" returns only row 1.
            Assert.Equal("7", Assert.Single(service.GetList("3")).SingleNumber);
            Assert.Equal(2, service.GetList(null).Count);
            Assert.Equal(1, service.Delete("1"));
            // With no matching row left, GetList returns null.
            Assert.Null(service.GetList("3"));
        }

        [Fact]
        public void MessagesAreStoredNewestFirstAndExpire()
        {
            var service = MessageServiceDB.GetInstance();
            // Inserts a message stamped two hours ago straight into the table. It must not appear
            // in GetList, which returns only the message written by the service.
            DbEntry.ExecuteNonQuery(string.Format("insert into AppMessage (KeyId, Title, TimeStamp) values ('old', '旧', '{0}')",
                UtilForDateTime.GetTimeStamp(DateTime.Now.AddHours(-2))));
            service.Insert("提醒", "河内 [前三] 遗漏 10");
            AppMessage message = Assert.Single(service.GetList());
            Assert.Equal("提醒|河内 [前三] 遗漏 10", message.Title + "|" + message.Content);
            Assert.Equal("提醒", service.GetInfo(message.KeyId).Title);

            // Delete takes the message object itself, not its key.
            service.Delete(message);
            Assert.Empty(service.GetList());
        }

        [Fact]
        public void NoticesOfATypeAreReplacedOrDeleted()
        {
            var service = NoticeServiceDB.GetInstance();
            var notice = new NoticeInfoDB { KeyID = "1", CpTypeIndex = (int)CpType.HeNeiWu, Details = "0,1", CurrentLost = 5 };
            var other = new NoticeInfoDB { KeyID = "2", CpTypeIndex = (int)CpType.tRank, Details = "2,3", CurrentLost = 1 };
            // Both rows are inserted even though one is of another type; InsertOnly deletes
            // nothing.
            Assert.Equal(2, service.InsertOnly(CpType.HeNeiWu, new List<NoticeInfoDB> { notice, other }));
            // The same object is reused with a new key and a new lost count.
            notice.KeyID = "3";
            notice.CurrentLost = 6;
            // the HeNeiWu row goes, the new one comes in
            Assert.Equal(2, service.InsertAndDelete(CpType.HeNeiWu, new List<NoticeInfoDB> { notice }));
            Assert.Equal(new[] { "2", "3" }, Column("select KeyID from RENBEDOR_Notice order by KeyID"));
            // Deleting by type removes only the tRank row.
            Assert.Equal(1, service.Delete(CpType.tRank));
            Assert.Equal(new[] { "3" }, Column("select KeyID from RENBEDOR_Notice"));
        }

        [Fact]
        public void LatestDrawFollowsTheHighestRank()
        {
            CpTypeObj obj = CpTypeObjService.GetInstance().GetObjByType(CpType.tRank);
            var dal = NumberLatestDAL.GetInstance();
            // Each Update copies the current draw into the latest-draw table. After rank 2 is
            // inserted and Update runs again, GetInfo gives rank 2's number.
            NumberBaseDAL.GetInstance().Insert(obj, "1", "12345");
            dal.Update(obj);
            NumberBaseDAL.GetInstance().Insert(obj, "2", "67890");
            dal.Update(obj);
            Assert.Equal("67890", dal.GetInfo(obj).Number);
            Assert.True(dal.Exist(obj));
            dal.Delete(obj);
            Assert.False(dal.Exist(obj));
        }
    }
}
