using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;
using WebApi_Ashx;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// A request as the web host hands it over: query string and optional JSON body; the answer
    /// is collected in Out.
    /// </summary>
    internal class FakeRequest : HttpWorkerRequest
    {
        private readonly string query;
        private readonly byte[] body;
        private readonly StringBuilder output = new StringBuilder();
        public readonly HttpContext Context;

        static FakeRequest()
        {
            // Mono installs the web config system with the first HttpContext; outside a web host it
            // finds no Web.config, so the tests put back the one that reads Backend.Tests.dll.config.
            FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object exeConfig = field.GetValue(null);
            new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
            field.SetValue(null, exeConfig);
        }

        public FakeRequest(string query, string json = null)
        {
            this.query = query ?? "";
            body = Encoding.UTF8.GetBytes(json ?? "");
            Context = new HttpContext(this);
            HttpContext.Current = Context;
        }

        /// <summary>Flushes the response and parses it.</summary>
        public JObject Answer()
        {
            Context.Response.Flush();
            return JObject.Parse(output.ToString());
        }

        /// <summary>Flushes the response and gives its text.</summary>
        public string Text()
        {
            Context.Response.Flush();
            return output.ToString();
        }

        public override string GetUriPath() { return "/Handler.ashx"; }
        public override string GetFilePath() { return "/Handler.ashx"; }
        public override string GetQueryString() { return query; }
        public override string GetRawUrl() { return "/Handler.ashx?" + query; }
        public override string GetHttpVerbName() { return body.Length > 0 ? "POST" : "GET"; }
        public override string GetHttpVersion() { return "HTTP/1.0"; }
        public override string GetRemoteAddress() { return "127.0.0.1"; }
        public override int GetRemotePort() { return 0; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override int GetLocalPort() { return 80; }
        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override string GetKnownRequestHeader(int index)
        {
            if (index == HeaderContentLength) return body.Length.ToString();
            if (index == HeaderContentType && body.Length > 0) return "application/json";
            return null;
        }
        public override void SendResponseFromMemory(byte[] data, int length) { output.Append(Encoding.UTF8.GetString(data, 0, length)); }
        public override void SendStatus(int statusCode, string statusDescription) { }
        public override void SendKnownResponseHeader(int index, string value) { }
        public override void SendUnknownResponseHeader(string name, string value) { }
        public override void SendResponseFromFile(string filename, long offset, long length) { }
        public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { }
    }

    /// <summary>
    /// BaseHandler's dispatcher: the action named in the query or the JSON body, and its refusals.
    /// In the "db" collection: FakeRequest's first use swaps the config system while no other
    /// database test runs.
    /// </summary>
    [Collection("db")]
    public class BaseHandlerTests
    {
        [Theory]
        [InlineData("", null, "未指定接口函数名称")]
        [InlineData("", "{\"rank\":\"1\"}", "数据接口执行异常")]
        [InlineData("action=NoSuchAction", null, "未找到[ NoSuchAction ]接口函数")]
        [InlineData("", "{\"action\":\"NoSuchAction\",\"rank\":\"1 or 1=1\"}", "[ 1 or 1=1 ]包含有非法字符")]
        [InlineData("", "{\"action\":\"NoSuchAction\",\"remark\":\"updated description, stable charge\"}", "未找到[ NoSuchAction ]接口函数")]
        public void DispatcherRefusals(string query, string json, string msg)
        {
            var req = new FakeRequest(query, json);
            new BaseHandler().ProcessRequest(req.Context);
            JObject answer = req.Answer();
            Assert.False((bool)answer["isSuccess"]);
            Assert.Equal(msg, (string)answer["msg"]);
        }
    }
}
