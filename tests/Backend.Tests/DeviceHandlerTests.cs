/*
 * Exercises the device API by serializing anonymous objects to JSON, passing each through a
 * FakeRequest into a new DeviceHandler, and reading the JObject that the request answers. The
 * constructor rebuilds DeviceTestDB before every test and adds a second user through the same Call
 * path, so each test starts with the admin as user 1 and one extra user. Within a test, the calls
 * form a chain: later assertions depend on keys and rows that earlier calls created, so their
 * order matters. Scalar reads tables directly to check what the handler wrote.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.DataAccess;
using WebApi_Ashx;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The device API through DeviceHandler's dispatch, one test per job group. The connection
    /// DeviceDB (App.config) points at MariaDB's DeviceTestDB, which each test makes afresh from
    /// db/DeviceDB.sql (admin = user 1); the default connection stays SqliteDB, so users must be
    /// read through DeviceDB.
    /// </summary>
    [Collection("db")]
    public class DeviceHandlerTests
    {
        /// <summary>
        /// xUnit creates a new instance for every Fact, so this rebuild runs before each test; the
        /// shared "db" collection keeps these classes from running at the same time against one
        /// database.
        /// </summary>
        public DeviceHandlerTests()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output directory until an ancestor holds db/DeviceDB.sql. The
            // trailing '/' is trimmed so that GetDirectoryName moves to the parent instead of only
            // dropping the slash. If no ancestor has the file, dir becomes null above the root and
            // Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "db", "DeviceDB.sql")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            // Drop and create run on the MySqlDB connection, since DeviceDB targets the very
            // database being dropped; the script then runs through DeviceDB so its tables land in
            // the new database.
            DbEntry.ExecuteNonQuery("drop database if exists DeviceTestDB", "MySqlDB");
            DbEntry.ExecuteNonQuery("create database DeviceTestDB character set utf8mb4", "MySqlDB");
            DbEntry.ExecuteNonQuery(File.ReadAllText(Path.Combine(dir, "db", "DeviceDB.sql")), "DeviceDB");
            // Called by the admin without a keyId, UpdateUser adds the user that the tests address
            // as key 2; that user logs in with its mobile number and, as the first CheckLogin
            // below shows, the password 123456.
            Call(new { action = "UpdateUser", loginUserId = "1", trueName = "张三", mobile = "13900000002", departmentId = "1" });  // user 2
        }

        /// <summary>
        /// Each call uses a fresh handler and request, with an empty first argument and the
        /// serialized body; the tests read isSuccess, msg and dataList from the returned JObject.
        /// </summary>
        private static JObject Call(object body)
        {
            var req = new FakeRequest("", JsonConvert.SerializeObject(body));
            new DeviceHandler().ProcessRequest(req.Context);
            return req.Answer();
        }

        /// <summary>
        /// The DeviceDB connection name is passed on every query; without it, the query would run
        /// on the default connection.
        /// </summary>
        private static string Scalar(string sql)
        {
            return DbEntry.ExecuteScalar(sql, "DeviceDB");
        }

        [Fact]
        public void LoginAndUsers()
        {
            // A successful login returns the user's row as dataList[0].
            Assert.Equal("张三", (string)Call(new { action = "CheckLogin", userName = "13900000002", passWord = "123456" })["dataList"][0]["trueName"]);
            // After the password change, the old password must be refused with the
            // account-or-password message, and only the new one must log user 2 in.
            Assert.True((bool)Call(new { action = "UpdateUserPassword", loginUserId = "2", password = "abc123" })["isSuccess"]);
            Assert.Equal("账号或者密码错误", (string)Call(new { action = "CheckLogin", userName = "13900000002", passWord = "123456" })["msg"]);
            Assert.Equal(2, (int)Call(new { action = "CheckLogin", userName = "13900000002", passWord = "abc123" })["dataList"][0]["keyId"]);

            Assert.True((bool)Call(new { action = "UpdateUser", keyId = "2", trueName = "张三丰" })["isSuccess"]);
            Assert.Equal("张三丰", (string)Call(new { action = "GetUserList", searchText = "张" })["dataList"][0]["trueName"]);
            // State 1 blocks login: CheckLogin with the now-correct password returns isSuccess
            // false.
            Assert.True((bool)Call(new { action = "UpdateUserState", targetUserId = "2", state = "1" })["isSuccess"]);
            Assert.False((bool)Call(new { action = "CheckLogin", userName = "13900000002", passWord = "abc123" })["isSuccess"]);
            // After the delete only the admin is left, so the list holds exactly one row.
            Assert.True((bool)Call(new { action = "DeleteUser", targetUserId = "2" })["isSuccess"]);
            Assert.Single((JArray)Call(new { action = "GetUserList" })["dataList"]);
        }

        [Fact]
        public void Departments()
        {
            // InsertDep returns the new key in msg; it is "2" because the script seeds department
            // 1, which user 2 was given.
            Assert.Equal("2", (string)Call(new { action = "InsertDep", departmentName = "一分公司" })["msg"]);
            Assert.True((bool)Call(new { action = "UpdateDep", keyId = "2", departmentName = "二分公司" })["isSuccess"]);
            // The seeded department comes first, so the renamed one is at index 1.
            Assert.Equal("二分公司", (string)Call(new { action = "GetDepList" })["dataList"][1]["departmentName"]);
            Assert.True((bool)Call(new { action = "RemoveDep", keyId = "2" })["isSuccess"]);
            Assert.Single((JArray)Call(new { action = "GetDepList" })["dataList"]);
        }

        [Fact]
        public void BindAskAndGrant()
        {
            // the admin's first scan makes the device and its bind row and shows it, as the second does
            Assert.Equal("1", (string)Call(new { action = "BindDevice", loginUserId = "1", BarCode = "RPCA100002L" })["deviceKeyId"]);
            JObject device = Call(new { action = "ScanCode", loginUserId = "1", barCode = "RPCA100002L" });
            // The handler fills deviceIdHex and deviceType from the scanned bar code; no separate
            // device data is sent.
            Assert.Equal("0002", (string)device["deviceIdHex"]);
            Assert.Equal("A1", (string)device["deviceType"]);
            Call(new { action = "ScanCode", loginUserId = "1", barCode = "RPCA200015C" });
            // Scanning an already known bar code again returns the existing key, 2, without
            // creating a third device.
            Assert.Equal("2", (string)Call(new { action = "ScanCode", loginUserId = "1", barCode = "RPCA200015C" })["deviceKeyId"]);

            // User 2 holds no bind to device 1 yet, so its scan is refused and canSet reads "N".
            Assert.False((bool)Call(new { action = "ScanCode", loginUserId = "2", barCode = "RPCA100002L" })["isSuccess"]);
            Assert.Equal("N", (string)Call(new { action = "GetLatestCanSet", loginUserId = "2", deviceKeyId = "1" })["canSet"]);
            Assert.True((bool)Call(new { action = "AskForOperate", loginUserId = "2", deviceKeyId = "1" })["isSuccess"]);
            // The admin's apply list carries the requester's name and the apply's KeyId, which
            // HandleApply needs to answer that request.
            JObject apply = (JObject)Call(new { action = "GetApplyList", loginUserId = "1" })["dataList"][0];
            Assert.Equal("张三", (string)apply["TrueName"]);
            Assert.True((bool)Call(new { action = "HandleApply", loginUserId = "1", userId = "2", deviceKeyId = "1", applyKeyId = (string)apply["KeyId"], canSet = "Y", remark = "同意" })["isSuccess"]);
            // Once canSet "Y" is granted, the same scan that failed before returns device 1.
            Assert.Equal("1", (string)Call(new { action = "ScanCode", loginUserId = "2", barCode = "RPCA100002L" })["deviceKeyId"]);
            // group_concat in keyId order shows that the request and the answer each wrote one
            // message, in that order.
            Assert.Equal("apply,applyResult", Scalar("select group_concat(messageType order by keyId) from deviceMessage"));

            // CancelBind leaves user 2's bind row in place with canSet "N", whereas RemoveBind
            // deletes it, and GetLatestCanSet then answers an empty string.
            Assert.True((bool)Call(new { action = "CancelBind", loginUserId = "1", targetUserId = "2" })["isSuccess"]);
            Assert.Equal("N", (string)Call(new { action = "GetLatestCanSet", loginUserId = "2", deviceKeyId = "1" })["canSet"]);
            Assert.True((bool)Call(new { action = "RemoveBind", loginUserId = "1", targetUserId = "2", deviceKeyId = "1" })["isSuccess"]);
            Assert.Equal("", (string)Call(new { action = "GetLatestCanSet", loginUserId = "2", deviceKeyId = "1" })["canSet"]);
        }

        [Fact]
        public void DeviceRecords()
        {
            Call(new { action = "ScanCode", loginUserId = "1", barCode = "RPCA100002L" });
            // The second save sends only AC_OP1, and the check below shows DC_CH1 keeps the value
            // from the first save rather than being cleared.
            Assert.True((bool)Call(new { action = "SaveNameData", deviceKeyId = "1", deviceIdHex = "0002", deviceName = "水泵房", AC_OP1 = "水泵", DC_CH1 = "风机" })["isSuccess"]);
            Assert.True((bool)Call(new { action = "SaveNameData", deviceKeyId = "1", deviceIdHex = "0002", deviceName = "水泵房", AC_OP1 = "一号水泵" })["isSuccess"]);
            Assert.Equal("一号水泵|风机", Scalar("select concat(AC_OP1,'|',DC_CH1) from deviceNameEx where deviceKeyId = 1"));
            // typeStr names the setting to change and typeVal its new value; the record list below
            // reads it back as SetUO.
            Assert.True((bool)Call(new { action = "EditSetValue", deviceKeyId = "1", typeStr = "SetUO", typeVal = "N" })["isSuccess"]);

            JObject record = (JObject)Call(new { action = "GetDeviceRecordList", loginUserId = "1" })["dataList"][0];
            Assert.Equal("水泵房", (string)record["DeviceName"]);
            Assert.Equal("N", (string)record["SetUO"]);
            Assert.Equal("Y", (string)record["CanSet"]);
            // No device has sent a heartbeat in these tests, so HeartStatus is "N"; CanSet is "Y"
            // for the admin, who made the device by scanning it.
            Assert.Equal("N", (string)record["HeartStatus"]);

            // State 1 disables the device: later scans get the disabled-device message instead of
            // the device.
            Assert.True((bool)Call(new { action = "UpdateRecordIsDelete", deviceKeyId = "1", state = "1" })["isSuccess"]);
            Assert.Equal("该设备已被禁用", (string)Call(new { action = "ScanCode", loginUserId = "1", barCode = "RPCA100002L" })["msg"]);
            // DeleteDevice removes the record row itself, not just a flag, so the count drops to
            // 0.
            Assert.True((bool)Call(new { action = "DeleteDevice", deviceKeyId = "1" })["isSuccess"]);
            Assert.Equal("0", Scalar("select count(*) from deviceRecord"));
        }

        [Fact]
        public void SysInfoNoticeFeedbackCounts()
        {
            Call(new { action = "UpdateSysInfo", loginUserId = "1", content = "v1" });
            // A second UpdateSysInfo replaces the first text, which is why GetSysInfo returns a
            // single row, and that row holds "v2".
            Call(new { action = "UpdateSysInfo", loginUserId = "1", content = "v2" });
            Call(new { action = "UpdateSysNotice", loginUserId = "1", content = "周六停机维护" });
            Assert.Equal("v2", (string)Call(new { action = "GetSysInfo" })["dataList"].Single()["content"]);
            Assert.Equal("周六停机维护", (string)Call(new { action = "GetSysNotice" })["dataList"].Single()["content"]);

            // The feedback list joins each entry to its writer's name.
            Assert.True((bool)Call(new { action = "UpdateSysFeedback", loginUserId = "2", content = "希望增加定时开关" })["isSuccess"]);
            Assert.Equal("张三", (string)Call(new { action = "GetSysFeedBack" })["dataList"][0]["trueName"]);

            Call(new { action = "ScanCode", loginUserId = "1", barCode = "RPCA100002L" });
            // User 2's scan is refused because it holds no bind, but AskForOperate still records
            // one pending apply for applyCount.
            Call(new { action = "ScanCode", loginUserId = "2", barCode = "RPCA100002L" });
            Call(new { action = "AskForOperate", loginUserId = "2", deviceKeyId = "1" });
            JObject counts = Call(new { action = "GetCountData" });
            // One device and no heartbeats give onlineCount 0; userCount counts the admin and user
            // 2.
            Assert.Equal("1", (string)counts["deviceCount"]);
            Assert.Equal("0", (string)counts["onlineCount"]);
            Assert.Equal("2", (string)counts["userCount"]);
            Assert.Equal("1", (string)counts["applyCount"]);
        }
    }
}
