/*
 * Runs the socket service in this process and drives it with a Python script that plays one
 * device, then checks what the service writes to DeviceTestDB and what the handlers get back.
 * Before each test the constructor rebuilds the database and clears the static heartbeat and
 * message dictionaries. It binds a port and starts the singleton SocketService only once, keeping
 * that port in a static field for all later tests. StartDevice launches the script against that
 * port and Dispose kills it. WaitFor polls the database because the device and the service work on
 * their own threads.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.GalnoVia;
using WebApi_Ashx;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Device communication: SocketService listens on a free port and the device stand-in
    /// (stubs/DeviceStandIn/device.py, device A1 00002 wired) connects to it. DeviceTestDB is made
    /// afresh from db/DeviceDB.sql for each test.
    /// </summary>
    [Collection("db")]
    public class DeviceSocketTests : IDisposable
    {
        /// <summary>
        /// Zero until the first test runs; after that it marks that the service is already
        /// listening, so later instances skip the start.
        /// </summary>
        private static int port;
        private readonly string root;
        /// <summary>
        /// Null in tests that start no device; Dispose checks for that.
        /// </summary>
        private Process device;

        public DeviceSocketTests()
        {
            root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "db", "DeviceDB.sql")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            DbEntry.ExecuteNonQuery("drop database if exists DeviceTestDB", "MySqlDB");
            DbEntry.ExecuteNonQuery("create database DeviceTestDB character set utf8mb4", "MySqlDB");
            DbEntry.ExecuteNonQuery(File.ReadAllText(Path.Combine(root, "db", "DeviceDB.sql")), "DeviceDB");
            // The dictionaries are static and keyed by device, so without clearing them, entries
            // from an earlier test would outlive the database that was just dropped.
            DeviceStatic.heartTimeDic.Clear();
            DeviceStatic.messageDic.Clear();
            if (port == 0)
            {
                // Binding port 0 makes the system pick a free port; the listener is stopped right
                // away so that SocketService can bind that port itself.
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                // The address is set on DeviceStatic before Start, so the service listens on the
                // port just found.
                DeviceStatic.serverIp = "127.0.0.1";
                DeviceStatic.serverPort = port;
                SocketService.GetInstance().Start();
            }
        }

        public void Dispose()
        {
            // Skips tests that started no device or whose script has already ended.
            if (device != null && !device.HasExited)
            {
                device.Kill();
                device.WaitForExit();
            }
        }

        private void StartDevice(string args)
        {
            // Needs python3 on the path; the relative script path resolves against
            // WorkingDirectory, the directory that holds db/DeviceDB.sql.
            device = Process.Start(new ProcessStartInfo("python3", "stubs/DeviceStandIn/device.py --port " + port + " " + args)
            {
                WorkingDirectory = root,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Reading the redirected output asynchronously keeps the pipe drained, so the script
            // cannot block on a full output buffer.
            device.BeginOutputReadLine();
        }

        private static string Scalar(string sql)
        {
            return DbEntry.ExecuteScalar(sql, "DeviceDB");
        }

        private static void WaitFor(string sql, string expected)
        {
            // Up to 100 tries, 100 ms apart, about 10 s in all; the final Assert then reports the
            // last value read if it never matched.
            for (int i = 0; i < 100 && Scalar(sql) != expected; i++)
                Thread.Sleep(100);
            Assert.Equal(expected, Scalar(sql));
        }

        /// <summary>
        /// Takes the handler as an argument so one instance can serve several calls, and so
        /// DeviceWinServiceHandler can be driven the same way.
        /// </summary>
        private static JObject Call(BaseHandler handler, object body)
        {
            var req = new FakeRequest("", JsonConvert.SerializeObject(body));
            handler.ProcessRequest(req.Context);
            return req.Answer();
        }

        [Fact]
        public void HeartbeatsRecordTheDeviceOnline()
        {
            StartDevice("--heart 1 --auto 0");
            // the first heartbeat makes the device record, the next ones set it online
            WaitFor("select count(*) from deviceRecord where LastHeartTime is not null", "1");
            // The bar code, LastLan "Y" and the loopback address the script connects from are all
            // recorded from its messages.
            Assert.Equal("RPCA100002L|Y|127.0.0.1", Scalar("select concat(BarCode,'|',LastLan,'|',LanAddress) from deviceRecord"));
            Assert.Equal("A100002L", Scalar("select distinct heart_info from heart_break"));
            // Unlike the handler tests, a live heartbeat makes the record list show HeartStatus
            // "Y".
            Assert.Equal("Y", (string)Call(new DeviceHandler(), new { action = "GetDeviceRecordList", loginUserId = "1" })["dataList"][0]["HeartStatus"]);

            // a heartbeat after more than 315 s of silence writes the "wired network back" message
            DeviceStatic.heartTimeDic["A1_00002"].LastHeartTimeL = DateTime.Now.AddMinutes(-6);
            // Setting the last heartbeat six minutes back places it 360 s in the past, beyond the
            // 315 s limit, so the script's next heartbeat writes the message.
            WaitFor("select messageContent from deviceMessage where messageType = 'lanConn' and deviceKeyId = 1", "有线网络恢复[A1-00002]");
        }

        [Fact]
        public void StatusFramesAreStored()
        {
            StartDevice("--heart 30 --auto 1 --ui 50");
            // MariaDB yields a comparison as 1 or 0, so "1" means at least one status row has
            // arrived.
            WaitFor("select count(*) > 0 from device_status", "1");
            Assert.Equal("A1|0002|A8|50|12", Scalar("select concat(device_type,'|',device_id_hex,'|',status,'|',UI,'|',DCin1) from device_status limit 1"));
        }

        [Fact]
        public void DeviceHandlerReachesTheDevice()
        {
            StartDevice("--heart 30 --auto 0");
            // Waits until the record exists so that deviceKeyId 1 refers to the connected device.
            WaitFor("select count(*) from deviceRecord", "1");
            var handler = new DeviceHandler();

            // Both commands only report that they were sent; the status frame they cause arrives
            // later, which is why the newest row by measure_id is polled.
            Assert.True((bool)Call(handler, new { action = "HandleChannel", loginUserId = "1", deviceKeyId = "1", channel = "DC_CH1", status = "Y" })["isSuccess"]);
            Assert.True((bool)Call(handler, new { action = "SearchStatus", loginUserId = "1", deviceKeyId = "1" })["isSuccess"]);
            WaitFor("select DC_CH1 from device_status order by measure_id desc limit 1", "1");

            // 161 = 00 A1: a time value whose last byte reads like a work type
            Assert.True((bool)Call(handler, new { action = "SetChannelValue", deviceKeyId = "1", channel = "AC_OP2", setValueType = "interval", setValue = "161" })["isSuccess"]);
            // The value is read back from the device, so this checks that the set reached it and
            // was returned unchanged.
            Assert.Equal("161", (string)Call(handler, new { action = "GetChannelValue", deviceKeyId = "1", channel = "AC_OP2", getValueType = "interval" })["value"]);
            Assert.Equal("自动上传", (string)Call(handler, new { action = "GetChannelValue", deviceKeyId = "1", getValueType = "workType" })["value"]);
            Assert.Equal("24,99", (string)Call(handler, new { action = "GetChannelValue", deviceKeyId = "1", getValueType = "CSQ" })["value"]);

            // a device that is not connected gets no command
            Assert.Equal("请求失败，请再试一次", (string)Call(handler, new { action = "HandleChannel", deviceIdHex = "0009", deviceType = "A1", channel = "DC_CH1", status = "Y" })["msg"]);
        }

        [Fact]
        public void WinServiceHandlerHandsOn()
        {
            // ReceiveMessage takes received text together with the sender's ip and port, as the
            // socket service would pass it on.
            var handler = new DeviceWinServiceHandler();
            // The first message creates the device record whose bar code is checked below.
            Assert.True((bool)Call(handler, new { action = "ReceiveMessage", recvMessage = "A300007C", ip = "127.0.0.1", port = "5000" })["isSuccess"]);
            // The spaced frame's answer is not checked; its effect is the status row read two
            // lines on.
            Call(handler, new { action = "ReceiveMessage", recvMessage = "97 79 00 07 01 04 A3 00 00 00 78 08 00", ip = "127.0.0.1", port = "5000" });
            Assert.Equal("RPCA300007C", Scalar("select BarCode from deviceRecord"));
            Assert.Equal("A3|0007|1", Scalar("select concat(device_type,'|',device_id_hex,'|',DC_CH1) from device_status"));

            StartDevice("--heart 30 --auto 0");
            // The record made by ReceiveMessage is 1, so the script's device becomes record 2 once
            // it connects.
            WaitFor("select count(*) from deviceRecord", "2");
            // The IMEI comes from the connected script through this handler, just as DeviceHandler
            // reaches it.
            Assert.Equal("860000000000002", (string)Call(handler, new { action = "GetChannelValue", deviceKeyId = "2", getValueType = "IMEI" })["value"]);
            Assert.True((bool)Call(handler, new { action = "SearchStatus", loginUserId = "1", deviceKeyId = "2" })["isSuccess"]);
            WaitFor("select count(*) from device_status where device_id_hex = '0002'", "1");
        }
    }
}
