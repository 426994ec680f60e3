/*
 * Drives the web handlers of a project CRM end to end: each test posts JSON bodies with an
 * "action" field to a handler and reads the JSON answer back as a JObject. It also checks side
 * effects with SQL run directly on the database. The constructor rebuilds the database from its
 * script and adds three users through the handler, so they get keyIds 1, 2 and 3 in that order,
 * with roleIds 1 to 3. Most tests first create a project with NewProject, then add, list and
 * remove one kind of record tied to it. They end by calling the remove action without a key to
 * check the failure answer. UploadRequest supplies a hand-built multipart body for the upload
 * handler.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.DataAccess;
using WebApi_Ashx;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// A multipart/form-data upload as the web host hands it over.
    /// </summary>
    internal class UploadRequest : FakeRequest
    {
        /// <summary>
        /// The whole raw request body. It is returned at once as the preloaded entity body, and its
        /// length is given as Content-Length.
        /// </summary>
        private readonly byte[] data;
        /// <summary>
        /// The Content-Type header value, including the multipart boundary.
        /// </summary>
        private readonly string type;

        public UploadRequest(string query, byte[] data, string type) : base(query)
        {
            this.data = data;
            this.type = type;
        }

        public override byte[] GetPreloadedEntityBody() { return data; }
        public override string GetHttpVerbName() { return "POST"; }
        public override string GetKnownRequestHeader(int index)
        {
            if (index == HeaderContentLength) return data.Length.ToString();
            if (index == HeaderContentType) return type;
            // Every other known header is reported as absent.
            return null;
        }
    }

    /// <summary>
    /// The projects CRM (Welredex) through WelredexHandler's dispatch, one test per job group.
    /// The connection WelredexDB (App.config) points at MariaDB's WelredexTestDB, which each test
    /// makes afresh from db/WelredexDB.sql; the default connection stays SqliteDB, so sysuser must
    /// be read through WelredexDB.
    /// </summary>
    [Collection("db")]
    public class WelredexHandlerTests
    {
        public WelredexHandlerTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "db", "WelredexDB.sql")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            // The database is dropped and created through the server-level MySqlDB connection,
            // because the WelredexDB connection targets the database being replaced. The script
            // can only run after the create.
            DbEntry.ExecuteNonQuery("drop database if exists WelredexTestDB", "MySqlDB");
            DbEntry.ExecuteNonQuery("create database WelredexTestDB character set utf8mb4", "MySqlDB");
            DbEntry.ExecuteNonQuery(File.ReadAllText(Path.Combine(dir, "db", "WelredexDB.sql")), "WelredexDB");
            Call(new { action = "UpdateUser", trueName = "张三", mobile = "13800000001", roleId = "1" });  // 1 领导
            Call(new { action = "UpdateUser", trueName = "李四", mobile = "13800000002", roleId = "2" });  // 2
            Call(new { action = "UpdateUser", trueName = "王五", mobile = "13800000003", roleId = "3" });  // 3
        }

        /// <summary>
        /// Posts the serialised body with an empty query string to a fresh WelredexHandler, or to
        /// the given handler, and parses the answer. Anonymous objects and JObjects both serialise
        /// to the same flat JSON.
        /// </summary>
        private static JObject Call(object body, IHttpHandler handler = null)
        {
            var req = new FakeRequest("", JsonConvert.SerializeObject(body));
            (handler ?? new WelredexHandler()).ProcessRequest(req.Context);
            return req.Answer();
        }

        private static string Scalar(string sql)
        {
            return DbEntry.ExecuteScalar(sql, "WelredexDB");
        }

        /// <summary>李四 (2) leads, 李四 and 王五 take part.</summary>
        private static string NewProject(string proName = "京沪高铁桥")
        {
            Assert.True((bool)Call(new { action = "UpdateProRecord", loginUserId = "2", proName, proStatusMainId = "1", proStatusFollowId = "1", proAreaId = "1", proUserMasterId = "2", proUserId = "2,3" })["isSuccess"]);
            // The largest keyId is the project just inserted, because each test starts from an
            // empty database.
            return Scalar("select max(keyId) from proRecord");
        }

        [Fact]
        public void UsersAndLogin()
        {
            // User 2 may change its own password, but user 3 is refused when it tries to change
            // user 2's.
            Assert.True((bool)Call(new { action = "UpdateUserPassword", loginUserId = "2", targetUserId = "2", password = "abc123" })["isSuccess"]);
            Assert.False((bool)Call(new { action = "UpdateUserPassword", loginUserId = "3", targetUserId = "2", password = "xyz789" })["isSuccess"]);
            // After the change, a login by mobile number with "123456" fails with the error
            // message. A login by true name with the new password succeeds and returns user 2.
            Assert.Equal("账号或者密码错误", (string)Call(new { action = "CheckLogin", userName = "13800000002", passWord = "123456" })["msg"]);
            JObject login = Call(new { action = "CheckLogin", userName = "李四", passWord = "abc123" });
            string webToken = (string)login["webToken"];
            Assert.Equal(2, (int)login["dataList"][0]["keyId"]);

            // The webToken from the login identifies the user again, with its role name from
            // roleId 2.
            JObject user = Call(new { action = "GetUserByWebToken", webToken });
            Assert.Equal("2", (string)user["userId"]);
            Assert.Equal("商务对接", (string)user["roleName"]);
            // The login log holds the same time the login answer reported.
            Assert.Equal((string)login["loginTimeWeb"], (string)Call(new { action = "GetLoginLogWeb", webToken })["loginTime"]);

            Assert.True((bool)Call(new { action = "RemoveUser", keyId = "1" })["isSuccess"]);
            Assert.Equal(2, ((JArray)Call(new { action = "GetUserList" })["dataList"]).Count);
            // Without a keyId, RemoveUser answers with msg "0".
            Assert.Equal("0", (string)Call(new { action = "RemoveUser" })["msg"]);
        }

        [Theory]
        [InlineData("Area", "areaName")]
        [InlineData("StatusFollow", "statusName")]
        [InlineData("StatusMain", "statusName")]
        [InlineData("BridgeType", "bridgeTypeName")]
        [InlineData("BridgeKind", "bridgeKindName")]
        public void LookupLists(string list, string column)
        {
            // Built as a JObject because the name of the name column differs per list, which an
            // anonymous type cannot express.
            var item = new JObject { ["action"] = "Update" + list, [column] = "华东", ["orderNum"] = "1" };
            // On a fresh table the first row gets keyId 1, which the remove below relies on.
            Assert.Equal("1", (string)Call(item)["msg"]);
            Assert.Equal("华东", (string)Call(new { action = "Get" + list + "List" })["dataList"][0][column]);
            Assert.True((bool)Call(new { action = "Remove" + list, keyId = "1" })["isSuccess"]);
            Assert.Empty((JArray)Call(new { action = "Get" + list + "List" })["dataList"]);
            Assert.Equal("0", (string)Call(new { action = "Remove" + list })["msg"]);
        }

        [Fact]
        public void ProjectRecords()
        {
            string proId = NewProject();
            NewProject("沪昆城轨桥");
            // The project code is the current year and month plus a three-digit counter, so the
            // second project of the month ends in "-002".
            Assert.Equal(DateTime.Now.ToString("yyyyMM") + "-002", Scalar("select proCode from proRecord where keyId = 2"));
            // the new project is told to its other member and to the leader
            Assert.Equal("1,3", Scalar("select group_concat(recUserId order by recUserId) from proMessageSend where proId = " + proId));

            Call(new { action = "UpdateFocusOn", loginUserId = "3", proId });
            // User 3 follows the first project. The "我关注" filter returns just that one, and
            // proUserName joins the member names with "、".
            JObject mine = Call(new { action = "GetProRecordList", loginUserId = "3", proMy = "我关注", searchProUser = "1" });
            Assert.Single((JArray)mine["dataList"]);
            Assert.Equal("李四、王五", (string)mine["proUserName"]);

            // a talk two years ago is not "within three months"
            Call(new { action = "UpdateTalkOut", loginUserId = "2", proId = "2", companyNameEx = "工程部", talkDate = DateTime.Now.AddYears(-2).ToString("yyyy-MM-dd"), openSendMessage = "N" });
            Assert.Empty((JArray)Call(new { action = "GetProRecordList", loginUserId = "2", proTalkOut = "三个月内有沟通" })["dataList"]);
            // With the old talk outside the three-month window, both projects count as having no
            // recent talk.
            Assert.Equal(2, ((JArray)Call(new { action = "GetProRecordList", loginUserId = "2", proTalkOut = "三个月内无沟通" })["dataList"]).Count);

            Assert.True((bool)Call(new { action = "RemoveProRecord", proId })["isSuccess"]);
            // A removed project is kept and shows up in the deleted list, here as project 1.
            Assert.Equal(1, (int)Call(new { action = "GetProRecordList", loginUserId = "2", isDelete = "1" })["dataList"][0]["keyId"]);
            Assert.Equal("0", (string)Call(new { action = "RemoveProRecord" })["msg"]);
        }

        [Fact]
        public void CompaniesAndTheirProjects()
        {
            string proId = NewProject();
            Call(new { action = "UpdateCompany", companyName = "铁四院", companyFlag = "设计院", companyCode = "TSY" });
            Call(new { action = "UpdateCompany", companyName = "铁四院武汉分院", companyCode = "TSYWH" });
            // The check matches by name fragment, so both companies are found because the second
            // name contains the first.
            Assert.Equal(2, ((JArray)Call(new { action = "CheckRepeatCompany", companyName = "铁四院" })["dataList"]).Count);
            Assert.True((bool)Call(new { action = "InsertCompanyEx", loginUserId = "2", proId, companyId = "2" })["isSuccess"]);
            Call(new { action = "UpdateTalkOut", loginUserId = "2", proId, companyId = "2", talkDate = "2026-12-10" });

            // Merging keeps company 1 and removes company 2. The project link and the talk message
            // move to the kept company, which now has one project and the kept name in the message
            // remark.
            Assert.True((bool)Call(new { action = "MergeCompany", companyIdSave = "1", companyNameSave = "铁四院", companyIdRemove = "2", companyNameRemove = "铁四院武汉分院" })["isSuccess"]);
            Assert.Equal("铁四院", Scalar("select messageRemark_1 from proMessage where messageType = 1"));
            JObject list = Call(new { action = "GetCompanyList" });
            Assert.Single((JArray)list["dataList"]);
            Assert.Equal(1, (int)list["dataList"][0]["proCount"]);

            // The project link now belongs to company 1, so it can be removed through company 1.
            Assert.True((bool)Call(new { action = "RemoveCompanyEx", proId, companyId = "1" })["isSuccess"]);
            Assert.True((bool)Call(new { action = "RemoveCompany", keyId = "1" })["isSuccess"]);
            Assert.Equal("0", (string)Call(new { action = "RemoveCompany" })["msg"]);
        }

        [Fact]
        public void CompanyUsers()
        {
            string proId = NewProject();
            Call(new { action = "UpdateCompany", companyName = "铁四院" });
            // Adding a contact person answers with msg "1".
            Assert.Equal("1", (string)Call(new { action = "UpdateCompanyUser", loginUserId = "2", companyId = "1", userName = "陈工", proId })["msg"]);
            Call(new { action = "UpdateCompanyUserEx", loginUserId = "2", proId, companyUserId = "1", remark = "桥梁负责人" });
            // The "参与" filter lists contacts linked to the project, with the remark given in
            // UpdateCompanyUserEx.
            JObject joined = Call(new { action = "GetCompanyUserList", proId, userFilter = "参与" });
            Assert.Equal("桥梁负责人", (string)joined["dataList"][0]["proRoleRemark"]);

            Assert.True((bool)Call(new { action = "RemoveCompanyUser", keyId = "1" })["isSuccess"]);
            // Listed without a project, nothing is left once the only contact is removed.
            Assert.Empty((JArray)Call(new { action = "GetCompanyUserList" })["dataList"]);
            Assert.Equal("0", (string)Call(new { action = "RemoveCompanyUser" })["msg"]);
        }

        [Fact]
        public void TendersAndTenderLinks()
        {
            string proId = NewProject();
            Call(new { action = "UpdateCompany", companyName = "铁四院" });
            Assert.True((bool)Call(new { action = "UpdateTender", loginUserId = "2", proId, tenderDate = "2026-11-20", tenderResult = "中标", tenderBaoJian = "1,2" })["isSuccess"]);
            Assert.True((bool)Call(new { action = "UpdateTenderEx", loginUserId = "2", proId, tenderId = "1", companyId = "1", tenderMoney = "1200000" })["isSuccess"]);
            // The package list "1,2" is stored with a comma at each end.
            Assert.Equal(",1,2,", (string)Call(new { action = "GetTenderList", proId })["dataList"][0]["tenderBaoJian"]);
            Assert.Equal("铁四院", (string)Call(new { action = "GetTenderExList", proId })["dataList"][0]["companyName"]);
            // The tender link to company 1 is enough for the project list to find the project
            // through that company.
            Assert.Single((JArray)Call(new { action = "GetProRecordList", loginUserId = "2", companyId = "1", companyRelationType = "tender" })["dataList"]);

            Assert.True((bool)Call(new { action = "RemoveTenderEx", keyId = "1" })["isSuccess"]);
            Assert.True((bool)Call(new { action = "RemoveTender", keyId = "1" })["isSuccess"]);
            Assert.Empty((JArray)Call(new { action = "GetTenderList", proId })["dataList"]);
            // Unlike some other remove actions, RemoveTender without a key answers with isSuccess
            // false rather than msg "0".
            Assert.False((bool)Call(new { action = "RemoveTender" })["isSuccess"]);
        }

        [Fact]
        public void Contracts()
        {
            string proId = NewProject();
            Assert.True((bool)Call(new { action = "UpdateContract", loginUserId = "2", proId, contractCode = "HT-001", contractMoney = "1000000", contractDate = "2026-12-01" })["isSuccess"]);
            Assert.Equal("HT-001", (string)Call(new { action = "GetContractList", proId })["dataList"][0]["contractCode"]);
            // Adding a contract copies its date into the project row, and removing it clears that
            // field to an empty string.
            Assert.Equal("2026-12-01", Scalar("select proContractDateFact from proRecord"));

            Assert.True((bool)Call(new { action = "RemoveContract", keyId = "1" })["isSuccess"]);
            Assert.Equal("", Scalar("select proContractDateFact from proRecord"));
            Assert.False((bool)Call(new { action = "RemoveContract" })["isSuccess"]);
        }

        [Fact]
        public void ProductsAndSumPriceFact()
        {
            string proId = NewProject();
            Call(new { action = "UpdateProduct", loginUserId = "2", proId, productId = "1", productSumPrice = "50000" });
            Call(new { action = "UpdateProduct", loginUserId = "2", proId, productId = "2", productSumPrice = "3000" });
            Assert.True((bool)Call(new { action = "SaveSumPriceFact", keyId = "1", proId, productSumPriceFact = "48000" })["isSuccess"]);
            // The product prices add up into the project row: 50000 + 3000 = 53000. The actual
            // total is the value saved separately.
            Assert.Equal("53000|48000", Scalar("select concat(productSumPrice, '|', productSumPriceFact) from proRecord"));
            // The product name comes from the product catalogue loaded by the schema script,
            // looked up by productId 2.
            Assert.Equal("弹性垫层板", (string)Call(new { action = "GetProductList", keyId = "2" })["dataList"][0]["productName"]);

            Assert.True((bool)Call(new { action = "RemoveProduct", keyId = "2" })["isSuccess"]);
            // Removing product 2 takes its 3000 off the total, leaving 50000.
            Assert.Equal("50000", Scalar("select productSumPrice from proRecord"));
            Assert.False((bool)Call(new { action = "SaveSumPriceFact", productSumPriceFact = "1" })["isSuccess"]);
        }

        [Fact]
        public void MonthRemarksAndNotes()
        {
            string proId = NewProject();
            Assert.True((bool)Call(new { action = "UpdateMonthRemark", loginUserId = "2", proId, monthStr = "2026-12", remark = "完成初设" })["isSuccess"]);
            Assert.True((bool)Call(new { action = "UpdateNote", loginUserId = "2", proId, remark = "拜访陈工" })["isSuccess"]);
            // The month remark is listed with the author's true name, joined from the user table.
            Assert.Equal("李四", (string)Call(new { action = "GetMonthRemarkList", proId })["dataList"][0]["trueName"]);
            Assert.Equal("拜访陈工", (string)Call(new { action = "GetNoteList", proId })["dataList"][0]["remark"]);

            Assert.True((bool)Call(new { action = "RemoveMonthRemark", keyId = "1" })["isSuccess"]);
            Assert.True((bool)Call(new { action = "RemoveNote", keyId = "1" })["isSuccess"]);
            Assert.Empty((JArray)Call(new { action = "GetNoteList", proId })["dataList"]);
            Assert.False((bool)Call(new { action = "RemoveNote" })["isSuccess"]);
        }

        [Fact]
        public void TalksAndReminders()
        {
            string proId = NewProject();
            Call(new { action = "UpdateCompany", companyName = "铁四院" });
            // A talk with a company also links that company to the project and sets the project's
            // last talk time to the talk date.
            Assert.True((bool)Call(new { action = "UpdateTalkOut", loginUserId = "2", proId, companyId = "1", talkDate = "2026-12-10", remark = "技术方案", recUserId = "3" })["isSuccess"]);
            Assert.True((bool)Call(new { action = "UpdateTalkIn", loginUserId = "2", proId, remark = "报价", recUserId = "2,3" })["isSuccess"]);
            Assert.True((bool)Call(new { action = "UpdateTargetSend", loginUserId = "2", proId, sendDate = "2026-12-20", remark = "投标" })["isSuccess"]);
            Assert.Equal("2026-12-10", Scalar("select lastTalkTime from proRecord"));
            Assert.Equal("1", Scalar("select count(*) from proCompanyEx"));
            // 外部沟通 to 王五 and the leader, 内部沟通 to 王五 only, 定时提醒 to oneself
            Assert.Equal("1:1,3|2:3|3:2", Scalar("select group_concat(t order by t separator '|') from (select concat(messageType, ':', group_concat(recUserId order by recUserId)) t from proMessageSend where messageType > 0 group by messageType) x"));
            // The search flags add the talk and reminder sub-lists to the answer. The
            // internal-talk list names its recipients joined with "、".
            JObject detail = Call(new { action = "GetProRecordList", loginUserId = "2", proId, searchTalkOut = "1", searchTalkIn = "1", searchTargetSend = "1" });
            Assert.Equal("李四、王五", (string)detail["proTalkInList"][0]["RecUserName"]);
            Assert.Single((JArray)detail["proTargetSendList"]);

            Assert.True((bool)Call(new { action = "RemoveTalkOut", keyId = "1" })["isSuccess"]);
            Assert.True((bool)Call(new { action = "RemoveTalkIn", keyId = "1" })["isSuccess"]);
            Assert.True((bool)Call(new { action = "RemoveTargetSend", keyId = "1" })["isSuccess"]);
            // Removing the three records also removes every message they sent.
            Assert.Equal("0", Scalar("select count(*) from proMessageSend where messageType > 0"));
            Assert.False((bool)Call(new { action = "RemoveTalkOut" })["isSuccess"]);
        }

        [Fact]
        public void Messages()
        {
            NewProject();
            // NewProject sent user 3 one unread new-project message.
            Assert.Equal("1", (string)Call(new { action = "GetUnReadCount", loginUserId = "3" })["msg"]);
            JObject unread = Call(new { action = "GetUserMessageBy", loginUserId = "3", type = "unRead" });
            Assert.Equal("添加新项目", (string)unread["dataList"][0]["messageTitle"]);
            string messageId = (string)unread["dataList"][0]["keyId"];
            Assert.True((bool)Call(new { action = "SetMessageRead", loginUserId = "3", messageId })["isSuccess"]);
            Assert.Equal("0", (string)Call(new { action = "GetUnReadCount", loginUserId = "3" })["msg"]);
            // SetAllToRead clears the leader's copy as well.
            Assert.True((bool)Call(new { action = "SetAllToRead", loginUserId = "1" })["isSuccess"]);
            Assert.Equal("0", (string)Call(new { action = "GetUnReadCount", loginUserId = "1" })["msg"]);
            // Without a messageId, SetMessageRead answers with msg "0".
            Assert.Equal("0", (string)Call(new { action = "SetMessageRead", loginUserId = "3" })["msg"]);
        }

        [Fact]
        public void Reports()
        {
            // Created before the project, so that the project's proStatusMainId "1" refers to this
            // status.
            Call(new { action = "UpdateStatusMain", statusName = "跟踪中", orderNum = "1" });
            NewProject();
            // A reminder one week ahead counts toward targetNoticeCount on the index page.
            Call(new { action = "UpdateTargetSend", loginUserId = "2", proId = "1", sendDate = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd") });
            JObject index = Call(new { action = "GetCountForIndex", loginUserId = "2" });
            Assert.Equal("1", (string)index["masterFollowCount"]);
            Assert.Equal("1", (string)index["targetNoticeCount"]);

            JObject report = Call(new { action = "GetCountForReport", loginUserId = "2" });
            Assert.Equal("1", (string)report["statusMainCountList"][0]["MasterCount"]);
            // Index 2 of personCountList is the third user, who takes part in the project.
            Assert.Equal("1", (string)report["personCountList"][2]["JoinCount"]);   // 王五
            Assert.False((bool)Call(new { action = "GetCountForIndex" })["isSuccess"]);
        }

        [Fact]
        public void DeleteReview()
        {
            string proId = NewProject();
            // Logging a delete request locks the project and puts it in the deleted list with the
            // given remark.
            Assert.True((bool)Call(new { action = "InsertProRecordDeleteLog", loginUserId = "2", proId, remark = "重复录入" })["isSuccess"]);
            JObject bin = Call(new { action = "GetProRecordList", loginUserId = "2", isDelete = "1" });
            Assert.Equal("Y", (string)bin["dataList"][0]["isLock"]);
            Assert.Equal("重复录入", (string)bin["dataList"][0]["deleteRemark"]);
            Assert.True((bool)Call(new { action = "CancelDelete", proId })["isSuccess"]);
            Assert.True((bool)Call(new { action = "RejectDelete", proId })["isSuccess"]);
            // Cancelling and then rejecting leaves the project unlocked and not deleted.
            Assert.Equal("N0", Scalar("select concat(isLock, isDelete) from proRecord"));
            Assert.True((bool)Call(new { action = "AcceptDelete", proId })["isSuccess"]);
            // Accepting marks it deleted, with the lock released.
            Assert.Equal("N1", Scalar("select concat(isLock, isDelete) from proRecord"));
            Assert.Equal("0", (string)Call(new { action = "CancelDelete" })["msg"]);
        }

        [Fact]
        public void BaseData()
        {
            // Uses the base-data handler instead of the default one. The product type list comes
            // from the schema script, and areas and bridge kinds are empty because none were
            // added.
            JObject data = Call(new { action = "GetBaseData", searchUser = "1", searchProduct = "1", searchArea = "1" }, new WelredexBaseDataHandler());
            Assert.Equal(3, ((JArray)data["userList"]).Count);
            Assert.Equal("双筋混凝土板", (string)data["productTypeOneList"][0]["type_1"]);
            Assert.Empty((JArray)data["areaList"]);
            Assert.Empty((JArray)data["bridgeKindList"]);
        }

        [Fact]
        public void UploadAndProFile()
        {
            var png = new MemoryStream();
            // A real 400x300 PNG, so the upload handler has an image it can read and scale.
            using (var bmp = new Bitmap(400, 300)) bmp.Save(png, ImageFormat.Png);
            string boundary = "b6";
            var body = new MemoryStream();
            // Writes one file part: a boundary line, the disposition with field and file name, the
            // content type, a blank line, the bytes and a closing CRLF.
            Action<string, string, byte[]> part = (field, name, bytes) =>
            {
                byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field + "\"; filename=\"" + name + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                body.Write(head, 0, head.Length);
                body.Write(bytes, 0, bytes.Length);
                body.Write(new byte[] { 13, 10 }, 0, 2);
            };
            part("f1", "bridge.png", png.ToArray());
            part("f2", "note.txt", Encoding.UTF8.GetBytes("说明"));
            // The closing boundary ends with "--".
            byte[] tail = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
            body.Write(tail, 0, tail.Length);

            var req = new UploadRequest("action=UploadFileMany", body.ToArray(), "multipart/form-data; boundary=" + boundary);
            new WelredexUploadHandler().ProcessRequest(req.Context);
            JArray files = (JArray)req.Answer()["dataList"];
            // The text file is reported under an .rtf name.
            Assert.Equal("note.rtf", (string)files[1]["fileName"]);
            string guid = (string)files[0]["fileNameGuid"];
            Assert.Equal("file/welredex/" + guid, (string)files[0]["filePath"]);
            // Beside the stored path, two copies prefixed "s_" and "m_" are written under
            // "welredex" relative to the working directory. The folder is deleted so later runs
            // start clean.
            Assert.True(File.Exists("welredex/s_" + guid) && File.Exists("welredex/m_" + guid));   // FileRootDir is empty here
            Directory.Delete("welredex", true);

            string proId = NewProject();
            Assert.True((bool)Call(new { action = "UpdateProFile", loginUserId = "2", proId, fileName = "bridge.png", fileNameGuid = guid, filePath = "file/welredex/" + guid, fileType = "png" })["isSuccess"]);
            Assert.Equal(guid, (string)Call(new { action = "GetProFileList", proId })["dataList"][0]["fileNameGuid"]);

            // An upload with an empty body is answered with the no-file message.
            var empty = new UploadRequest("action=UploadFile", new byte[0], "multipart/form-data; boundary=" + boundary);
            new WelredexUploadHandler().ProcessRequest(empty.Context);
            Assert.Equal("无任何文件", (string)empty.Answer()["msg"]);
        }
    }
}
