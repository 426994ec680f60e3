using System;
using System.Collections.Generic;
using System.Data;
using RENBEDOR.Service.WELREDEX;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System.Net.Sockets;
using System.Web;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.CommonAshx;
using System.Data.SqlClient;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 设备静态变量与枚举
    /// </summary>
    public class DeviceStatic
    {
        /// <summary>
        /// 数据库连接
        /// </summary>
        public static string connName = "DeviceDB";

        /// <summary>
        /// 服务器Ip
        /// </summary>
        public static string serverIp = RENBEDOR.Service.CommonUtil.UtilForAppConfig.GetAppSettingVal("ServerIp", "");
        /// <summary>
        /// 服务器监听端口,默认12022
        /// </summary>
        public static int serverPort = 12022;


        public static int heartMinutes = 5;

        public static double heartMinutesFloat = 5.0;



        /// <summary>
        /// 目录:发送
        /// </summary>
        public static string dirSend = "Send";
        /// <summary>
        /// 目录:接收
        /// </summary>
        public static string dirRecv = "Recv";
        /// <summary>
        /// 目录:心跳
        /// </summary>
        public static string dirHeart = "Heart";
        /// <summary>
        /// 目录:状态
        /// </summary>
        public static string dirStatus = "Status";
        
        /// <summary>
        /// 目录:Other
        /// </summary>
        public static string dirOther = "Other";


        /// <summary>
        /// 分割字符串
        /// </summary>
        public static string splitStr = "@###@";

        /// <summary>
        /// 存储消息的集合，避免重复消息推送
        /// </summary>
        public static Dictionary<string, DateTime> messageDic = new Dictionary<string, DateTime>();

        public static Dictionary<string, HeartTimeEntity> heartTimeDic = new Dictionary<string, HeartTimeEntity>();

        public static DataTable dtDeviceRecord = null;

    }


    /// <summary>
    /// 用于判断设备是否在线的计时器
    /// </summary>
    public class HeartTimeEntity
    {
        public DateTime? LastHeartTimeL { get; set; }
        public DateTime? LastHeartTimeC { get; set; }
        public DateTime? LastHeartTime { get; set; }
        public string BarCode { get; set; } = "";
        public string DeviceKeyId { get; set; }
    }


    public enum DeviceTypeEnum
    {
        A1 = 0,
        A2 = 1,
        A3 = 2
    }

    /// <summary>
    /// 指令类型
    /// </summary>
    public enum DeviceMessageType
    {
        /// <summary>
        /// 查看心跳
        /// </summary>
        GetHeartBreak = 0,

        /// <summary>
        /// 查看Wi-Fi心跳
        /// </summary>
        GetHeartBreakWifi = 1,

        /// <summary>
        /// 查看Lan心跳
        /// </summary>
        GetHeartBreakLan = 2,

        /// <summary>
        /// 查看设备ID
        /// </summary>
        GetDeviceId = 3,

        /// <summary>
        /// 查看工作状态
        /// </summary>
        GetWorkStatus = 4,

        /// <summary>
        /// 查看报警项目
        /// </summary>
        GetAlarmProject = 5,

        /// <summary>
        /// 查看工作类型
        /// </summary>
        GetWorkType = 6,

        /// <summary>
        /// 查看自动下发间隔
        /// </summary>
        GetAutoSendInterval = 7,

        /// <summary>
        /// 查看启用周期
        /// </summary>
        GetPowerInterval = 8,

        /// <summary>
        /// 查看启用时长
        /// </summary>
        GetPowerTime = 9,

        /// <summary>
        /// 查看信号值
        /// </summary>
        GetCSQ = 10,

        /// <summary>
        /// 查看IMEI号
        /// </summary>
        GetIMEI = 11,

        /// <summary>
        /// 查看ICCID号
        /// </summary>
        GetICCID = 12,

        /// <summary>
        /// 设置报警项目
        /// </summary>
        SetAlarmProject = 13,

        /// <summary>
        /// 设置工作类型
        /// </summary>
        SetWorkType = 14,

        /// <summary>
        /// 新增/修改自动下发间隔
        /// </summary>
        SetAutoSendInterval = 15,

        /// <summary>
        /// 新增/修改启用周期
        /// </summary>
        SetPowerInterval = 16,

        /// <summary>
        /// 设置启动时长
        /// </summary>
        SetPowerTime = 17,

        /// <summary>
        /// 设置启动
        /// </summary>
        SetPowerStatus = 18,

        /// <summary>
        /// 其他操作
        /// </summary>
        Other = 19
    }


    /// <summary>
    /// 工作类型：A1 自动上传，A2 应答模式
    /// </summary>
    public enum SendTypeEnum
    {
        A1,
        A2
    }

    /// <summary>
    /// 开启方式枚举
    /// </summary>
    public enum PowerTypeEnum
    {
        /// <summary>
        /// 交流
        /// </summary>
        AC,

        /// <summary>
        /// 直流
        /// </summary>
        DC
    }
}
