using System;
using System.Collections.Generic;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// Device identity shared by sent and received commands. DeviceId is the decimal form, while
    /// DeviceIdHex and DeviceIdHexBlank hold the same id in hex.
    /// </summary>
    public class CommandBaseEntity
    {
        /// <summary>
        /// 设备编号
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// 设备号hex格式
        /// A300,C026
        /// </summary>
        public string DeviceIdHex { get; set; }

        /// <summary>
        /// 设备号hex格式,每字节之间有空格
        /// A3 00,C0 26
        /// </summary>
        public string DeviceIdHexBlank { get; set; }

        /// <summary>
        /// 设备类型(A2/A3/B7)
        /// </summary>
        public string DeviceType { get; set; }

        /// <summary>
        /// 接收消息
        /// </summary>
        public string RecvMessage { get; set; }

        /// <summary>
        /// 接收消息的长度
        /// </summary>
        public int RecvMessageLength { get; set; }
    }

    /// <summary>
    /// 发送报文实体
    /// </summary>
    public class CommandSendEntity : CommandBaseEntity
    {

    }

    /// <summary>
    /// 接收报文实体
    /// </summary>
    public class CommandRecvEntity : CommandBaseEntity
    {
        /// <summary>
        /// Ip地址
        /// </summary>
        public string Ip { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// 接收时间
        /// </summary>
        public DateTime? RecvTime { get; set; }
        /// <summary>
        /// 接收时间(正常)
        /// </summary>
        public string RecvTimeNormal { get {
                // With no RecvTime the current time is used, so two reads can give different
                // values.
                if(RecvTime!=null&&RecvTime.HasValue)
                {
                    return ((DateTime)(RecvTime.Value)).ToString(("yyyy-MM-dd HH:mm:ss"));
                }
                return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            } }
        /// <summary>
        /// 接收时间(特殊)
        /// </summary>
        public string RecvTimeSpecial 
        { 
            get {
                if (RecvTime != null && RecvTime.HasValue)
                {
                    // Date parts joined by hyphens plus six fractional-second digits. Insert
                    // stores this form in heart_break.receive_time, and "latest row" queries sort
                    // on that text. Because every field is fixed-width and zero-padded, text order
                    // equals time order.
                    return ((DateTime)(RecvTime.Value)).ToString(("yyyy-MM-dd-HH-mm-ss.ffffff"));
                }
                return DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss.ffffff");
            } 
        }

        /// <summary>
        /// 是否处理过
        /// Y N
        /// </summary>
        private string _isHandle = "N";
        /// <summary>
        /// Null or empty reads back as "N"; any other value is returned exactly as set.
        /// </summary>
        public string IsHandle
        {
            get {
                if (string.IsNullOrEmpty(_isHandle))
                {
                    return "N";
                }
                return _isHandle;
            }
            set {
                _isHandle = value;
            }
        }

        /// <summary>
        /// 消息类型
        /// </summary>
        public string MessageType { get; set; }


        /// <summary>
        /// 消息类型 枚举
        /// </summary>
        public DeviceMessageType MessageTypeEnum { get; set; }
    }

    /// <summary>
    /// Member names follow the heart_break column names. ToHeartEntity fills only type, id, hex
    /// forms, heart_info and wifiType.
    /// </summary>
    public class DeviceHeartEntity
    {
        /// <summary>
        /// 通断测试记录Id
        /// </summary>
        public string measure_id { get; set; }

        /// <summary>
        /// 设备类型(A2/A3/B7)
        /// </summary>
        public string device_type { get; set; }

        /// <summary>
        /// 设备类型(A2/A3/B7) 枚举
        /// </summary>
        public DeviceTypeEnum? device_type_enum { get; set; }

        /// <summary>
        /// 设备编号
        /// </summary>
        public string device_id { get; set; }

        public int? device_id_intVal { get; set; }

        /// <summary>
        /// 设备号hex格式
        /// A300,C026
        /// </summary>
        public string device_id_hex { get; set; }

        /// <summary>
        /// 设备号hex格式,每字节之间有空格
        /// A3 00,C0 26
        /// </summary>
        public string device_id_hex_blank { get; set; }

        /// <summary>
        /// 心跳报文
        /// </summary>
        public string heart_info { get; set; }

        /// <summary>
        /// Ip地址
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// 端口
        /// </summary>
        public int port { get; set; }

        /// <summary>
        /// 接收时间
        /// </summary>
        public string receive_time { get; set; }

        /// <summary>
        /// 网络类型(C无线L有线)
        /// </summary>
        public string wifiType { get; set; }

    }

    public class DeviceStatusEntity
    {
        /// <summary>
        /// 通断测试记录Id
        /// </summary>
        public string measure_id { get; set; }
        /// <summary>
        /// 设备类型(A2/A3)
        /// </summary>
        public string device_type { get; set; }
        /// <summary>
        /// 设备类型(A2/A3) 枚举
        /// </summary>
        public DeviceTypeEnum? device_type_enum { get; set; }
        /// <summary>
        /// 设备编号
        /// </summary>
        public string device_id { get; set; }

        public int? device_id_intVal { get; set; }

        /// <summary>
        /// 设备号hex格式
        /// A300,C026
        /// </summary>
        public string device_id_hex { get; set; }

        /// <summary>
        /// 设备号hex格式,每字节之间有空格
        /// A3 00,C0 26
        /// </summary>
        public string device_id_hex_blank { get; set; }

        /// <summary>
        /// 输入电压(输入交流电压)
        /// xxx.xx V
        /// 最左/最右一个字节主动避让方位，工作中避让方位为高
        /// x(x x x x) （x x x x x x x x）
        /// </summary>
        public double? UI { get; set; }

        /// <summary>
        /// 输出交流电压
        /// xxx.xx V
        /// </summary>
        public double? UO { get; set; }

        /// <summary>
        /// 直流电压
        /// xxx.xx V
        /// </summary>
        public double? DCin1 { get; set; }

        /// <summary>
        /// 电池电压
        /// xxx.xx V
        /// </summary>
        public double? DCin2 { get; set; }

        /// <summary>
        /// 控制回路1状态(控制回路接点：0 1 2 4 5 6 7 8)
        /// </summary>
        public int? AC_OP1 { get; set; }

        /// <summary>
        /// 控制回路2状态(控制回路接点：0 1 2 4 5 6 7 8)
        /// </summary>
        public int? AC_OP2 { get; set; }

        /// <summary>
        /// 控制回路3状态(控制回路接点：0 1 2 4 5 6 7 8)
        /// </summary>
        public int? AC_OP3 { get; set; }

        /// <summary>
        /// 控制回路4状态(控制回路接点：0 1 2 4 5 6 7 8)
        /// </summary>
        public int? AC_OP4 { get; set; }


        /// <summary>
        /// 手动回路1状态(手动回路通断：0 1)
        /// </summary>
        public int? DC_CH1 { get; set; }


        /// <summary>
        /// 手动回路2状态(手动回路通断：0 1)
        /// </summary>
        public int? DC_CH2 { get; set; }


        /// <summary>
        /// 手动回路3状态(手动回路通断：0 1)
        /// </summary>
        public int? DC_CH3 { get; set; }


        /// <summary>
        /// 手动回路4状态(手动回路通断：0 1)
        /// </summary>
        public int? DC_CH4 { get; set; }


        /// <summary>
        /// 手动回路5状态(手动回路通断：0 1)
        /// </summary>
        public int? DC_CH5 { get; set; }


        /// <summary>
        /// 手动回路6状态(手动回路通断：0 1)
        /// </summary>
        public int? DC_CH6 { get; set; }


        /// <summary>
        /// 手动回路7状态(手动回路通断：0 1)
        /// </summary>
        public int? DC_CH7 { get; set; }


        /// <summary>
        /// 手动回路8状态(手动回路通断：0 1)
        /// </summary>
        public int? DC_CH8 { get; set; }

        /// <summary>
        /// 工作状态
        /// 示例:0(0 0 0 0) （0 0 0 0） ->前面的0后面的0数量为了凑一个字节（1个字节8位）
        /// 0(1个)：当前是否处于避让时间段位，1/0 处于/不处于
        /// 0(1个)：系统是否得到执行权力，1/0 有权/无权
        /// 0(1个)：系统是否允许避让，1/0 允许/不允许
        /// 0(1个)：后台自动推送设置（T=0关闭自动,T=1开启自动）
        /// Ⅰ：  控制  直通 （外接控制信号线）（0/1）
        /// [0(1个)],为了保持同样的位数,全0填充
        /// 0(1个)：透传信号输入点-保电模式存储
        /// 0(1个)：间隔模式，1/0 处于/关闭
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// status中每一位的文本值组装成一个List
        /// 0表示 01表示 1
        /// 数组在右表示 前一个字节右边开始
        /// </summary>
        public List<int> statusEx { get; set; }

        /// <summary>
        /// 接收时间(特殊)
        /// </summary>
        public string receive_time { get; set; }
    }
}
