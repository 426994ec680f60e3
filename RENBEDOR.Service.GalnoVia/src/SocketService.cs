using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 与设备的通讯：在 DeviceStatic.serverIp:serverPort 监听设备连接，按心跳包/报文中的设备号登记连接，
    /// 收到的报文交给接收流程(心跳 HeartBreakService.Insert，状态 DeviceStatusService.AfterRecvStatusMessage)，
    /// 向设备(按16进制设备号)发送指令并取回复
    /// 16进制帧(0x97开头)按字节转为 "97 96 ..." 文本，其余(心跳包、CSQ/IMEI/ICCID回复)按ASCII文本
    /// </summary>
    public class SocketService
    {
        private static SocketService instance;
        private static readonly object instanceLock = new object();
        public static SocketService GetInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new SocketService();
                }
                return instance;
            }
        }

        /// <summary>
        /// 等待设备回复的毫秒数
        /// </summary>
        private int replyTimeout = 5000;

        private TcpListener listener;

        /// <summary>
        /// 设备连接：16进制设备号(大写) -> 连接
        /// </summary>
        private Dictionary<string, DeviceConnection> connDic = new Dictionary<string, DeviceConnection>();

        /// <summary>
        /// 收到的报文依次交给接收流程(DeviceStatic 的字典不是线程安全的)
        /// </summary>
        private readonly object recvLock = new object();

        /// <summary>
        /// 开始监听 DeviceStatic.serverIp:serverPort，已开始则不再重复
        /// </summary>
        public void Start()
        {
            // Sharing instanceLock means concurrent calls create only one listener. A second call
            // returns without starting another accept thread.
            lock (instanceLock)
            {
                if (listener != null)
                {
                    return;
                }
                IPAddress ip = string.IsNullOrEmpty(DeviceStatic.serverIp) ? IPAddress.Any : IPAddress.Parse(DeviceStatic.serverIp);
                listener = new TcpListener(ip, DeviceStatic.serverPort);
                listener.Start();
            }
            UtilForLog.Insert("【SocketService】监听:" + DeviceStatic.serverIp + ":" + DeviceStatic.serverPort);
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    // Any exception from AcceptTcpClient ends the loop for good, including the one
                    // thrown when the listener is stopped.
                    client = listener.AcceptTcpClient();
                }
                catch (Exception ex)
                {
                    UtilForLog.Insert("【SocketService 监听结束】:" + ex.Message);
                    return;
                }
                DeviceConnection conn = new DeviceConnection(client);
                Thread thread = new Thread(() => RecvLoop(conn));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private void RecvLoop(DeviceConnection conn)
        {
            // Each Read is handled as one whole message, so at most 2048 bytes reach the parsers
            // at a time.
            byte[] buffer = new byte[2048];
            try
            {
                NetworkStream stream = conn.Client.GetStream();
                int length;
                while ((length = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // The first byte alone decides between hex-to-text and ASCII decoding.
                    string recvMessage = buffer[0] == 0x97
                        ? HexTransfer.HexBytesToString(buffer, length)
                        : Encoding.ASCII.GetString(buffer, 0, length);

                    string deviceIdHex = GetDeviceIdHex(recvMessage);
                    if (!string.IsNullOrEmpty(deviceIdHex))
                    {
                        lock (connDic)
                        {
                            // The latest message for a device number wins, so a reconnect replaces
                            // the older connection's entry.
                            connDic[deviceIdHex] = conn;
                        }
                    }

                    // The waiting sender is released before ReceiveMessage, which may block on
                    // recvLock while other connections are being processed.
                    conn.OnRecv(recvMessage);
                    ReceiveMessage(recvMessage, conn.Ip, conn.Port);
                }
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("【SocketService 连接断开】:" + conn.Ip + ":" + conn.Port + " " + ex.Message);
            }
            // This removes only entries still pointing at this connection, so a newer connection
            // already registered for the same device stays.
            lock (connDic)
            {
                List<string> keys = new List<string>();
                foreach (KeyValuePair<string, DeviceConnection> kv in connDic)
                {
                    if (kv.Value == conn)
                    {
                        keys.Add(kv.Key);
                    }
                }
                foreach (string key in keys)
                {
                    connDic.Remove(key);
                }
            }
            conn.Client.Close();
        }

        /// <summary>
        /// 报文中的设备号：心跳包 A100002L 的5位设备号，16进制帧的第2-3个
        /// </summary>
        private string GetDeviceIdHex(string recvMessage)
        {
            if (RecvCheckService.IsLanHeartBreakData(recvMessage) || RecvCheckService.IsWifiHeartBreakData(recvMessage))
            {
                // Heartbeats carry the device number in ASCII. RecvMessageTransfer turns it into
                // the hex key.
                return RecvMessageTransfer.GetEntityByHeartInfo(recvMessage.Trim()).DeviceIdHex;
            }
            if (recvMessage.StartsWith("97 96") || recvMessage.StartsWith("97 79"))
            {
                List<string> items = UtilForList.ToList(recvMessage, " ");
                if (items != null && items.Count > 3)
                {
                    return (items[2] + items[3]).ToUpper();
                }
            }
            return "";
        }

        /// <summary>
        /// 收到的报文交给接收流程：心跳包存心跳表并置设备在线，状态帧存状态表并写状态变化消息
        /// </summary>
        public void ReceiveMessage(string recvMessage, string ip, int port)
        {
            if (string.IsNullOrEmpty(recvMessage))
            {
                return;
            }
            // A single lock serializes processing across all connection threads.
            lock (recvLock)
            {
                try
                {
                    if (RecvCheckService.IsLanHeartBreakData(recvMessage) || RecvCheckService.IsWifiHeartBreakData(recvMessage))
                    {
                        HeartBreakService.GetInstance().Insert(recvMessage.Trim(), ip, port);
                        // Heartbeats skip frame parsing entirely.
                        return;
                    }
                    List<CommandRecvEntity> recvEntityList = RecvMessageTransfer.ToRecvEntityMany(recvMessage, 0, ip, port);
                    if (recvEntityList == null)
                    {
                        return;
                    }
                    foreach (CommandRecvEntity recvEntity in recvEntityList)
                    {
                        // Only status entities go further. Other replies reach callers only
                        // through OnRecv and Send.
                        if (recvEntity.MessageTypeEnum == DeviceMessageType.GetWorkStatus)
                        {
                            DeviceStatusService.GetInstance().AfterRecvStatusMessage(recvEntity, null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    UtilForLog.Insert("【SocketService ReceiveMessage 异常】:" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// 向设备发送指令，返回设备的回复；设备未连接或超时未回复时返回空串
        /// </summary>
        public string SendMessageByIdHex(string deviceIdHex, string command, DeviceMessageType messageType, string deviceType)
        {
            if (string.IsNullOrEmpty(deviceIdHex) || string.IsNullOrEmpty(command))
            {
                return "";
            }
            DeviceConnection conn;
            lock (connDic)
            {
                // Keys are stored upper-case, so the lookup upper-cases too.
                if (!connDic.TryGetValue(deviceIdHex.ToUpper(), out conn))
                {
                    return "";
                }
            }
            // CSQ/IMEI/ICCID commands go out as ASCII text. All others are hex text converted to
            // bytes.
            bool isText = messageType == DeviceMessageType.GetCSQ || messageType == DeviceMessageType.GetIMEI || messageType == DeviceMessageType.GetICCID;
            byte[] bytes = isText ? Encoding.ASCII.GetBytes(command) : HexTransfer.StringToHexBytes(command);
            try
            {
                return conn.Send(bytes, recvMessage => IsReplyOf(deviceIdHex, command, messageType, recvMessage), replyTimeout);
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("【SendMessageByIdHex 异常】:" + ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// 收到的报文是否为该指令的回复
        /// </summary>
        private bool IsReplyOf(string deviceIdHex, string command, DeviceMessageType messageType, string recvMessage)
        {
            switch (messageType)
            {
                case DeviceMessageType.GetWorkStatus:
                    // IsStatusData does not check the device, so the device number is compared
                    // here.
                    return RecvCheckService.IsStatusData(recvMessage) && RecvContainService.ContainDeviceIdHex(recvMessage, deviceIdHex);
                case DeviceMessageType.GetPowerInterval:
                case DeviceMessageType.GetPowerTime:
                case DeviceMessageType.GetAutoSendInterval:
                    return RecvCheckService.IsTimeData(recvMessage, command);
                case DeviceMessageType.GetWorkType:
                    return RecvCheckService.IsWorkTypeData(recvMessage, command);
                case DeviceMessageType.GetCSQ:
                    return RecvCheckService.IsCSQ(recvMessage);
                case DeviceMessageType.GetIMEI:
                    return RecvCheckService.IsIMEI(recvMessage);
                case DeviceMessageType.GetICCID:
                    return RecvCheckService.IsICCID(recvMessage);
                default:
                    return DeviceStatusService.GetInstance().SendIsEqualRecv(command, recvMessage);
            }
        }

        /// <summary>
        /// 一个设备连接：同一时间只发一条指令，等待其回复
        /// </summary>
        private class DeviceConnection
        {
            public TcpClient Client { get; private set; }
            public string Ip { get; private set; }
            public int Port { get; private set; }

            private readonly object sendLock = new object();
            private Func<string, bool> waitFor;
            private string reply;
            private readonly AutoResetEvent replyEvent = new AutoResetEvent(false);

            public DeviceConnection(TcpClient client)
            {
                Client = client;
                // The remote endpoint is read once, so Ip and Port stay available for logging
                // after the socket closes.
                IPEndPoint endPoint = (IPEndPoint)client.Client.RemoteEndPoint;
                Ip = endPoint.Address.ToString();
                Port = endPoint.Port;
            }

            public string Send(byte[] bytes, Func<string, bool> isReply, int timeout)
            {
                // sendLock keeps one outstanding command per connection. lock(this) guards waitFor
                // and reply, which the receive thread also touches.
                lock (sendLock)
                {
                    lock (this)
                    {
                        reply = null;
                        waitFor = isReply;
                        // Reset clears a Set from a reply that matched after the previous wait had
                        // timed out.
                        replyEvent.Reset();
                    }
                    Client.GetStream().Write(bytes, 0, bytes.Length);
                    // The WaitOne result is not used. A reply stored just after the timeout, but
                    // before the lock below, is still returned.
                    replyEvent.WaitOne(timeout);
                    lock (this)
                    {
                        waitFor = null;
                        // An empty string means no matching reply arrived in time.
                        return reply ?? "";
                    }
                }
            }

            public void OnRecv(string recvMessage)
            {
                lock (this)
                {
                    // reply == null keeps the first matching message. Later matches are ignored
                    // until the next Send.
                    if (waitFor != null && reply == null && waitFor(recvMessage))
                    {
                        reply = recvMessage;
                        replyEvent.Set();
                    }
                }
            }
        }
    }
}
