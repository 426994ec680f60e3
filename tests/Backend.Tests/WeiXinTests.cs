/*
 * A class fixture starts a python3 WeChat API stub, and each test drives the WeChat services or
 * handlers against it. The results are checked in two places: the rows in the SqliteDB tables and
 * the stub's log of calls with their errcodes. The constructor resets the stub, reruns
 * db/WeiXin.sql and empties the token and user tables, so each test starts with no cached token
 * and no followers. Calls() leaves out the stub's own /stub/ control paths, so the asserted
 * sequences list only the API traffic the code under test produced, in order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using RENBEDOR.Service.WeiXin;
using RENBEDOR.Service.WinService;
using WebApi_Ashx;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The WeChat API stand-in (stubs/WeiXinApi/weixin_api.py) as a process on the port of the
    /// test config's WeiXinApiUrl, for the whole class.
    /// </summary>
    public class WeiXinStandIn : IDisposable
    {
        /// <summary>
        /// The URL comes from the same static setting the services use, so starting the stub on its
        /// port is what points the service calls at the stub.
        /// </summary>
        public readonly string Url = GongZhongHaoStatic.weiXinApiUrl;
        public readonly string Root;
        private readonly Process process;

        public WeiXinStandIn()
        {
            // Walks up from the test binary's directory until it finds a folder that holds
            // db/WeiXin.sql. Both the stub script and the schema are found from that folder.
            Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "db", "WeiXin.sql")))
                Root = Path.GetDirectoryName(Root.TrimEnd('/'));
            string script = Path.Combine(Root, "stubs", "WeiXinApi", "weixin_api.py");
            // With UseShellExecute off, python3 is started directly as a child process that
            // Dispose can kill.
            process = Process.Start(new ProcessStartInfo("python3", script + " --port " + new Uri(Url).Port) { UseShellExecute = false });
            // Polls the status path up to 50 times, 100 ms apart (about 5 seconds). If the stub
            // never answers, the constructor still returns and the tests fail on their first
            // request.
            for (int i = 0; i < 50; i++)
            {
                try { Get("/stub/status"); return; }
                catch (WebException) { System.Threading.Thread.Sleep(100); }
            }
        }

        public JObject Get(string pathAndQuery)
        {
            // Every request uses a new WebClient. The UTF-8 encoding keeps the Chinese values in
            // the stub's JSON intact.
            return JObject.Parse(new WebClient { Encoding = Encoding.UTF8 }.DownloadString(Url + pathAndQuery));
        }

        /// <summary>The calls the stand-in got, as "path errcode".</summary>
        public List<string> Calls()
        {
            // Each entry becomes something like "/cgi-bin/token 0", which the tests compare as
            // whole sequences.
            return Get("/stub/status")["calls"].Where(c => !((string)c["path"]).StartsWith("/stub/"))
                .Select(c => (string)c["path"] + " " + (string)c["errcode"]).ToList();
        }

        public void Dispose()
        {
            // The fixture is disposed once, after the last test of the class, which ends the stub
            // process.
            process.Kill();
        }
    }

    /// <summary>
    /// WeChat: the access token (011 WeiXinServiceToken), followers, user info, template messages,
    /// the scheduler row WinServiceDemo, the mini-program logins (DeviceHandler, WelredexHandler)
    /// and the server callback wxinterface, against the stand-in. The WeChat tables are made from
    /// db/WeiXin.sql in the default connection SqliteDB.
    /// </summary>
    [Collection("db")]
    public class WeiXinTests : IClassFixture<WeiXinStandIn>
    {
        /// <summary>
        /// The token cache is looked up and filled with this AppId and Secret pair.
        /// </summary>
        private const string AppId = "YOUR_GZH_APPID_ZHIHUIQIAOLIANG";
        private const string Secret = "YOUR_GZH_APPSECRET_ZHIHUIQIAOLIANG";
        /// <summary>
        /// Names the connection that every WeChat table in these tests is read from and written to.
        /// </summary>
        private const string Conn = "SqliteDB";
        private readonly WeiXinStandIn wx;

        public WeiXinTests(WeiXinStandIn wx)
        {
            this.wx = wx;
            // Resetting before each test keeps the stub's logs limited to that test, which the
            // exact call-sequence asserts depend on.
            wx.Get("/stub/reset");
            // Reloading the schema and emptying the token and user tables means each test's first
            // CachedToken call has to fetch a new token.
            DbEntry.ExecuteNonQuery(File.ReadAllText(Path.Combine(wx.Root, "db", "WeiXin.sql")), Conn);
            DbEntry.ExecuteNonQuery("delete from GongZhongHaoToken", Conn);
            DbEntry.ExecuteNonQuery("delete from GongZhongHaoUser", Conn);
        }

        private string Subscribe(string openId, string query = "")
        {
            // Registers a follower with the stub and returns the openid it echoes. The extra query
            // can add a remark or a QR ticket.
            return (string)wx.Get("/stub/subscribe?appid=" + AppId + "&openid=" + openId + query)["openid"];
        }

        private string CachedToken()
        {
            return WeiXinServiceBase.GetInstance().GetAccessTokenDB(AppId, Secret, "", Conn);
        }

        [Fact]
        public void TokenIsFetchedCachedCheckedAndRefreshedWhenOld()
        {
            // With the token table empty, this call fetches from /cgi-bin/token and stores the
            // result under AppId.
            string token = CachedToken();
            Assert.Equal(token, DbEntry.ExecuteScalar("select Token from GongZhongHaoToken where AppId = '" + AppId + "'", Conn));
            // still young: checked by making a QR code, and kept
            Assert.Equal(token, CachedToken());
            // Backdating CreateTime by 111 minutes makes the cached token old. The next call then
            // fetches a new one straight away, without checking the old one through a QR code
            // first.
            DbEntry.ExecuteNonQuery("update GongZhongHaoToken set CreateTime = '" + DateTime.Now.AddMinutes(-111).ToString("yyyy-MM-dd HH:mm:ss") + "'", Conn);
            string newToken = CachedToken();
            Assert.NotEqual(token, newToken);
            Assert.Equal(newToken, DbEntry.ExecuteScalar("select Token from GongZhongHaoToken", Conn));
            Assert.Equal(new[] { "/cgi-bin/token 0", "/cgi-bin/qrcode/create 0", "/cgi-bin/token 0" }, wx.Calls());
        }

        [Fact]
        public void SchedulerRowRunsWinServiceDemoWithTheTokenUrlToken()
        {
            // The scheduler table is created here when missing, since WeiXin.sql is not relied on
            // to provide it.
            DbEntry.ExecuteNonQuery("create table if not exists AppServicesForm (KeyID text, DllName text, NameSpace text, ClassName text, MethodName text, " +
                "ExecuteTargetTime text, ExecuteHours text, ExecuteMinutes text, ExecuteSeconds text, LastExecuteTime text, NextExecuteTime text, State text, " +
                "OrderIndex text, Remarks text, Param_1 text, Param_2 text, Param_3 text, Param_4 text, Param_5 text)", Conn);
            DbEntry.ExecuteNonQuery("delete from AppServicesForm", Conn);
            // One active ('Y') row points the scheduler at WinServiceDemo.doHandle in the
            // RENBEDOR.Service.WeiXin assembly.
            DbEntry.ExecuteNonQuery("insert into AppServicesForm (KeyID, DllName, NameSpace, ClassName, MethodName, ExecuteMinutes, State, OrderIndex) " +
                "values ('1', 'RENBEDOR.Service.WeiXin', 'RENBEDOR.Service.WeiXin', 'WinServiceDemo', 'doHandle', '100', 'Y', '1')", Conn);
            WinServiceMain main = WinServiceMain.GetInstance();
            // Pointing the scheduler at this table and marking it as a first run that is neither
            // sleeping nor busy lets Start run the row right away.
            WindowsServiceStatic.paramTableName = "AppServicesForm";
            WindowsServiceStatic.isFirstRunning = true;
            WindowsServiceStatic.isSleeping = WindowsServiceStatic.isMethodRunning = false;
            main.Start();
            // TokenUrl (test config) hands the token, a QR code checks it; the send list is empty
            Assert.Equal(new[] { "/cgi-bin/qrcode/create 0" }, wx.Calls());
            // The token fetch goes to /stub/gettoken, so it is excluded from Calls() and has to be
            // read from the unfiltered log, where it is the second entry.
            Assert.Equal("/stub/gettoken", (string)wx.Get("/stub/status")["calls"][1]["path"]);
            // A filled LastExecuteTime shows the scheduler ran the row and recorded it.
            Assert.NotEqual("", DbEntry.ExecuteScalar("select LastExecuteTime from AppServicesForm", Conn));
        }

        [Fact]
        public void FollowersListGoesIntoGongZhongHaoUserOnce()
        {
            Subscribe("oFollower1");
            Subscribe("oFollower2");
            string token = CachedToken(), newToken;
            WeiXinServiceBase.GetInstance().RefreshUserList(Conn, null, token, "", AppId, out newToken);
            // Refreshing twice still leaves exactly two rows, so the refresh adds no duplicate
            // followers. Each row carries the AppId it came from.
            WeiXinServiceBase.GetInstance().RefreshUserList(Conn, null, token, "", AppId, out newToken);
            DataTable dt = DbEntry.GetDataTable("select OpenId, AppId from GongZhongHaoUser order by OpenId", Conn);
            Assert.Equal(new[] { "oFollower1", "oFollower2" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["OpenId"]));
            Assert.Equal(AppId, dt.Rows[0]["AppId"]);
        }

        [Fact]
        public void FollowersListWithABadTokenAndNoTokenToBeHadEnds()
        {
            // the refresh updates no row here, so it gives no token: one retry, then an empty list
            string newToken;
            Assert.Empty(WeiXinServiceBase.GetInstance().GetBindOpenIdList("stale", out newToken));
            // The stale token is refused at user/get with errcode 40001, and the single token
            // refetch that follows is not followed by a second user/get.
            Assert.Equal(new[] { "/cgi-bin/user/get 40001", "/cgi-bin/token 0" }, wx.Calls());
        }

        [Fact]
        public void UserInfoUpdateStoresRemarkAndTheQrCodesScene()
        {
            string token = CachedToken(), newToken;
            // The follower subscribes through this QR code's ticket. After the user-info update,
            // QrScene holds the scene that the stub tied to that ticket.
            QrCodeEntity qr = UtilForWeiXinGZH.GetQrCodeImage(token);
            Subscribe("oFollower3", "&remark=桥梁科&ticket=" + qr.ticket);
            WeiXinServiceBase.GetInstance().RefreshUserList(Conn, null, token, "", AppId, out newToken);
            WeiXinServiceBase.GetInstance().UpdateUserData(null, token, "", AppId);
            DataTable dt = DbEntry.GetDataTable("select QrScene, Remark from GongZhongHaoUser where OpenId = 'oFollower3'", Conn);
            Assert.Equal("123", dt.Rows[0]["QrScene"]);
            Assert.Equal("桥梁科", dt.Rows[0]["Remark"]);
        }

        [Fact]
        public void TemplateMessageIsRetriedWithARefreshedToken()
        {
            Subscribe("oFollower4");
            // Caching a token first gives the token table a row, which the refresh after the 40001
            // refusal can update.
            CachedToken();
            var entity = new WeiXinEntitySend { ToUser = "oFollower4", TemplateId = "T1", FirstStr = "您好", KeyWord_1 = "消息提醒", Remark = "查看详情" };
            string json = WeiXinTemplateBase.GetInstance().GetSendDataStr(entity), returnMsg, newToken;
            Assert.True(WeiXinServiceBase.GetInstance().SendMessageByEx("stale", "oFollower4", json, out returnMsg, out newToken, Conn, AppId, Secret));
            Assert.Equal(newToken, DbEntry.ExecuteScalar("select Token from GongZhongHaoToken", Conn));
            // The first send, with "stale", is refused with 40001. A new token is then fetched and
            // stored, and the send is repeated with it.
            Assert.Equal(new[] { "/cgi-bin/token 0", "/cgi-bin/message/template/send 40001", "/cgi-bin/token 0", "/cgi-bin/message/template/send 0" }, wx.Calls());
            // Only the send that succeeded appears in the stub's sent list.
            JToken sent = wx.Get("/stub/status")["sent"].Single();
            Assert.Equal("oFollower4", (string)sent["touser"]);
            Assert.Equal("消息提醒", (string)sent["msg"]["data"]["keyword1"]["value"]);

            // quotes in a value reach the follower as written
            entity.Remark = "张三's \"桥\"";
            // The follow-up send uses the token refreshed above.
            Assert.True(WeiXinServiceBase.GetInstance().SendMessageByEx(newToken, "oFollower4", WeiXinTemplateBase.GetInstance().GetSendDataStr(entity), out returnMsg, out newToken, Conn, AppId, Secret));
            // The remark is checked after parsing on the stub's side, so quotes and apostrophes
            // have to survive GetSendDataStr's JSON.
            Assert.Equal(entity.Remark, (string)wx.Get("/stub/status")["sent"].Last()["msg"]["data"]["remark"]["value"]);
        }

        [Fact]
        public void DeviceMiniProgramCodeGivesTheOpenId()
        {
            // The stub issues a login code for the device mini-program's app id. The handler
            // trades that code for the openid and returns it in msg.
            JObject login = wx.Get("/stub/jscode?appid=" + GongZhongHaoStatic.mini_AppId_Device + "&user=zhang");
            var req = new FakeRequest("", JsonConvert.SerializeObject(new { action = "GetWeiXinOpenId", code = (string)login["code"] }));
            new DeviceHandler().ProcessRequest(req.Context);
            Assert.Equal((string)login["openid"], (string)req.Answer()["msg"]);
        }

        [Fact]
        public void WelredexMiniProgramCodeGivesThePhoneNumberThatLogsInOnce()
        {
            // A non-empty body makes FakeRequest a JSON POST, which is how WelredexHandler
            // receives the action.
            Func<object, JObject> call = body =>
            {
                var req = new FakeRequest("", JsonConvert.SerializeObject(body));
                new WelredexHandler().ProcessRequest(req.Context);
                return req.Answer();
            };
            new WelredexHandlerTests();  // WelredexTestDB, 李四's mobile is 13800000002
            var mobileLogin = new { action = "CheckLogin", userName = "13800000002", loginByMobile = "true" };
            // Before any phone-number check, logging in by mobile alone is refused.
            Assert.Equal("账号或者密码错误", (string)call(mobileLogin)["msg"]);

            // The stub issues a phone code for the mini-program's app id. GetWeiXinMobile
            // exchanges it for the number it carries.
            string code = (string)wx.Get("/stub/phonecode?appid=" + GongZhongHaoStatic.mini_AppId_GalreRo + "&phone=13800000002")["code"];
            JObject answer = call(new { action = "GetWeiXinMobile", code = code });
            Assert.True((bool)answer["isSuccess"]);
            Assert.Equal("13800000002", (string)answer["msg"]);
            // After the phone check, exactly one mobile login succeeds (keyId 2). The next attempt
            // is refused again, so each verification allows a single login.
            Assert.Equal(2, (int)call(mobileLogin)["dataList"][0]["keyId"]);
            Assert.Equal("账号或者密码错误", (string)call(mobileLogin)["msg"]);
        }

        [Theory]
        [InlineData("wxgzh-test", "e1c0ffee")]
        [InlineData("wxgzh", "")]
        public void ServerCheckEchoesEchostrOnlyForTheConfiguredToken(string token, string echo)
        {
            // Builds the signature the way WeChat signs server checks: sort the token, timestamp
            // and nonce by ordinal, concatenate them, take the SHA-1 and write it as lowercase
            // hex.
            string[] parts = { token, "1700000000", "n1" };
            Array.Sort(parts, StringComparer.Ordinal);
            string signature = BitConverter.ToString(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(string.Concat(parts)))).Replace("-", "").ToLower();
            var req = new FakeRequest("signature=" + signature + "&timestamp=1700000000&nonce=n1&echostr=e1c0ffee");
            new wxinterface().ProcessRequest(req.Context);
            // The handler answers with echostr only when the signature matches the configured
            // token. Signed with any other token, it writes an empty body.
            Assert.Equal(echo, req.Text());
        }

        [Fact]
        public void SubscribeEventSendsTheMiniProgramCard()
        {
            Subscribe("oFollower5");
            string token = CachedToken();
            // A subscribe event sent by the follower as the XML body, which makes the request a
            // POST.
            string xml = "<xml><ToUserName><![CDATA[gh_1]]></ToUserName><FromUserName><![CDATA[oFollower5]]></FromUserName>" +
                "<MsgType><![CDATA[event]]></MsgType><Event><![CDATA[subscribe]]></Event></xml>";
            var req = new FakeRequest("", xml);
            new wxinterface().ProcessRequest(req.Context);
            // The event is acknowledged with "success", and the card goes out separately through
            // the stub's send API.
            Assert.Equal("success", req.Text());
            JToken sent = wx.Get("/stub/status")["sent"].Single();
            Assert.Equal("oFollower5", (string)sent["touser"]);
            Assert.Equal("YOUR_MINI_APPID_ZHIHUIQIAOLIANG", (string)sent["msg"]["miniprogrampage"]["appid"]);
            Assert.Equal("pages/tab/index?gzhopenid=oFollower5", (string)sent["msg"]["miniprogrampage"]["pagepath"]);
            // The send used the token that CachedToken had stored, with no new fetch.
            Assert.Equal(token, (string)wx.Get("/stub/status")["calls"].Last()["query"]["access_token"]);
        }
    }
}
