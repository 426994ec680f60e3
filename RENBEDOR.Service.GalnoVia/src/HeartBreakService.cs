/*
 * Stores device heartbeats in the heart_break table and keeps per-device online state in step with
 * them. Incoming text is parsed by RecvMessageTransfer into a CommandRecvEntity and inserted. Only
 * after a successful insert does AfterInsertHeartBreak update deviceRecord and the shared
 * DeviceStatic.heartTimeDic cache, raising a reconnect message through DeviceMessageService when a
 * link's heartbeats resume after a gap. The table is also read back to rebuild entities by IP or
 * to replay a device's last heartbeat, and the ToEntity methods turn heartbeat text into
 * DeviceHeartEntity objects. SQL text is built by concatenation, with values passed through
 * SqlValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.GalnoVia;
using RENBEDOR.Service.WELREDEX;
using RENBEDOR.Service.CommonAshx;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 心跳服务
    /// </summary>
    public class HeartBreakService
    {
        private static HeartBreakService instance = null;

        public static HeartBreakService GetInstance()
        {
            if (instance == null)
            {
                return new HeartBreakService();
            }

            return instance;
        }

        /// <summary>
        /// Every insert and lookup here targets this table, except HasWifiHeartBreak, which names
        /// heart_break directly.
        /// </summary>
        private string tableName = "heart_break";

        /// <summary>
        /// The constructor is private, so callers obtain objects only through GetInstance.
        /// </summary>
        private HeartBreakService()
        {

        }

        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        private static string SqlValue(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        #region Insert

        public int Insert(string recvMessage, string ip, int port)
        {
            try
            {
                if (string.IsNullOrEmpty(recvMessage))
                {
                    return 0;
                }
                // The full string length is passed, so ToRecvEntity keeps it rather than computing
                // one. An unrecognised message gives null, and this returns 0 without touching the
                // database.
                var recvEntity = RecvMessageTransfer.ToRecvEntity(recvMessage, recvMessage.Length, ip, port);
                if (recvEntity == null)
                {
                    return 0;
                }
                return Insert(recvEntity);
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("【InsertHeart 异常】:" + ex.ToString());
                return 0;
            }
        }

        public int Insert(CommandRecvEntity recvEntity)
        {
            try
            {
                if (recvEntity == null)
                {
                    return 0;
                }

                // Maps entity fields to heart_break columns; receive_time uses RecvTimeSpecial,
                // the yyyy-MM-dd-HH-mm-ss.ffffff form.
                int result = DbHelper.ExecuteNonQuery(UtilForInsertSQL.GetInsertSQLByDic(new Dictionary<string, string>
                {
                    {"device_type",recvEntity.DeviceType},
                    {"device_id",recvEntity.DeviceId},
                    {"device_id_hex",recvEntity.DeviceIdHex},
                    {"heart_info",recvEntity.RecvMessage},
                    {"address",recvEntity.Ip},
                    {"port",recvEntity.Port.ToString()},
                    {"receive_time",recvEntity.RecvTimeSpecial}
                }, tableName, false),DeviceStatic.connName);
                // The online-state update runs only when the insert reported affected rows, so a
                // failed insert leaves deviceRecord and the cache untouched.
                if (result > 0)
                {
                    AfterInsertHeartBreak(recvEntity);
                }
                return result;
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("【InsertHeart 异常】:" + ex.ToString());
                return 0;
            }
        }

        public void InsertByOther(CommandRecvEntity recvEntity)
        {
            try
            {
                if (recvEntity == null)
                {
                    return;
                }
                // Looks for the device's newest heartbeat from the same address first. If there is
                // none, the retry below drops the address condition and takes the newest heartbeat
                // from any address.
                string sql1 = " select top 1 * from "+tableName+" where device_id_hex = '" + SqlValue(recvEntity.DeviceIdHex) + "' and device_type = '" + SqlValue(recvEntity.DeviceType) + "' and address = '" + SqlValue(recvEntity.Ip) + "' order by receive_time desc";

                DataTable dt = DbHelper.Search(sql1, DeviceStatic.connName);

                if (dt == null || dt.Rows.Count == 0)
                {
                    // 根据设备类型和设备id查找离线之前上一个ip的信息
                    sql1 = " select top 1 * from " + tableName + " where device_id_hex = '" + SqlValue(recvEntity.DeviceIdHex) + "' and device_type = '" + SqlValue(recvEntity.DeviceType) + "' order by receive_time desc";
                    dt = DbHelper.Search(sql1, DeviceStatic.connName);

                    if (dt == null || dt.Rows.Count == 0)
                    {
                        return;
                    }
                }

                string heartInfo = UtilForString.ToString(dt.Rows[0]["heart_info"], "");

                // The stored heartbeat text replaces the entity's message, so the insert below
                // replays that old text with the entity's own address, port and time.
                recvEntity.RecvMessage = heartInfo;

                // Classification here needs both a leading A and a trailing L to count as wired;
                // anything else counts as wireless.
                if (
                    heartInfo.StartsWith("A")
                    && heartInfo.EndsWith("L")
                    )
                {
                    recvEntity.MessageType = "GetHeartBreakLan";
                    recvEntity.MessageTypeEnum = DeviceMessageType.GetHeartBreakLan;
                }
                else
                {
                    recvEntity.MessageType = "GetHeartBreakWifi";
                    recvEntity.MessageTypeEnum = DeviceMessageType.GetHeartBreakWifi;
                }

                // Insert also runs AfterInsertHeartBreak, so a replay refreshes online state like
                // a real heartbeat.
                Insert(recvEntity);
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("【InsertByOther 异常】:" + ex.ToString());
            }
        }

        public CommandRecvEntity GetRecvEntityByIp(string ip)
        {
            try
            {
                string sql = " select top 1 * from " + tableName + " where address = '" + SqlValue(ip) + "' order by receive_time desc";

                DataTable dt = DbHelper.Search(sql, DeviceStatic.connName);

                if (dt == null || dt.Rows.Count == 0)
                {
                    return null;
                }

                // Only id and type fields are filled; address, port, time and message stay unset
                // for the caller to fill, as RecvMessageTransfer.ToRecvEntity does.
                CommandRecvEntity recvEntity = new CommandRecvEntity()
                {
                    DeviceId = UtilForDataTable.GetColumnVal(dt.Rows[0], "device_id"),
                    DeviceIdHex = UtilForDataTable.GetColumnVal(dt.Rows[0], "device_id_hex")
                };
                recvEntity.DeviceIdHexBlank = DeviceIdTransfer.GetDeviceIdHexBlankBy(recvEntity.DeviceIdHex);
                recvEntity.DeviceType = UtilForDataTable.GetColumnVal(dt.Rows[0], "device_type");

                return recvEntity;
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("【GetRecvEntityByIp 异常】:" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// 插入心跳包之后 设置设备为在线
        /// </summary>
        public void AfterInsertHeartBreak(CommandRecvEntity recvEntity)
        {
            try
            {
                // The cache key is type plus decimal id, e.g. "A3_00300", while deviceRecord rows
                // are matched by hex id and type instead.
                string keyId = recvEntity.DeviceType + "_" + recvEntity.DeviceId;
                string whereStr = " deviceIdHex = '" + SqlValue(recvEntity.DeviceIdHex) + "' and deviceType = '" + SqlValue(recvEntity.DeviceType) + "' ";
                // Both link branches below run only for devices already in heartTimeDic. A
                // device's first heartbeat therefore updates no addresses or times and only
                // registers the key further down; its next heartbeat starts the timing.
                string isOnlineStr = "";

                //字典中是否包含此key并且此时心跳包信息以L结尾
                if (DeviceStatic.heartTimeDic.ContainsKey(keyId) && recvEntity.RecvMessage.EndsWith("L"))
                {
                    UtilForLog.Insert("【heartTimeDic包含L】:" + keyId);

                    //更新设备表中的有线地址和端口
                    DbHelper.ExecuteSql(string.Format("update deviceRecord set LanAddress = '{0}',LanPort = '{1}',LastLan = 'Y' where {2}",
                        SqlValue(recvEntity.Ip),
                        recvEntity.Port,
                        whereStr),DeviceStatic.connName);

                    //心跳包最新时间
                    HeartTimeEntity timeEntity = DeviceStatic.heartTimeDic[keyId];

                    //是否为第一次心跳
                    if (timeEntity.LastHeartTimeL.HasValue)
                    {
                        //如果不是第一次心跳
                        if (timeEntity.LastHeartTimeL.HasValue)
                        {
                            // RecvTime must be set, because the nullable difference is cast to
                            // TimeSpan and a null would throw into the outer catch. Example: a
                            // previous L heartbeat at 10:00:00 and this one at 10:06:00 give 360
                            // s, above 315, so a lanConn message is inserted; at 10:05:00 the 300
                            // s gap raises nothing.
                            TimeSpan tsTimeSpan = (TimeSpan)(recvEntity.RecvTime - timeEntity.LastHeartTimeL.Value);

                            UtilForLog.Insert("【timeEntity值L】:" + timeEntity.LastHeartTimeL.ToString());

                            if (tsTimeSpan.TotalSeconds > 315.00F)
                            {
                                //更新上一次心跳时间
                                DeviceStatic.heartTimeDic[keyId].LastHeartTimeL = recvEntity.RecvTime;
                                //插入L API消息
                                DeviceMessageService.GetInstance().InsertToMessage(
                                    timeEntity.DeviceKeyId,
                                    "lanConn",
                                    "有线网络恢复[" + recvEntity.DeviceType + "-" + recvEntity.DeviceId + "]",
                                    recvEntity.RecvTimeNormal
                                    );
                            }

                        }
                    }

                    // The time is stored whether or not a message was raised, so each gap is
                    // measured from the previous L heartbeat; LastHeartTime and LastHeartTimeL
                    // both receive this heartbeat's time.
                    DeviceStatic.heartTimeDic[keyId].LastHeartTimeL = recvEntity.RecvTime;
                    isOnlineStr = "LastHeartTime = '" + recvEntity.RecvTimeNormal + "',";

                    DbHelper.ExecuteSql("update deviceRecord set "+isOnlineStr+"LastHeartTimeL = '" + recvEntity.RecvTimeNormal + "' where " + whereStr, DeviceStatic.connName);
                }

                //字典中是否包含此key并且心跳包信息以C结尾
                if (DeviceStatic.heartTimeDic.ContainsKey(keyId) && recvEntity.RecvMessage.EndsWith("C"))
                {
                    UtilForLog.Insert("【heartTimeDic包含C】:" + keyId);

                    //更新设备表中的无线地址和端口
                    DbHelper.ExecuteSql(string.Format("update deviceRecord set WifiAddress = '{0}',WifiPort = '{1}',LastWifi = 'Y' where {2}",
                        SqlValue(recvEntity.Ip),
                        recvEntity.Port,
                        whereStr),DeviceStatic.connName);

                    //心跳包最新时间
                    HeartTimeEntity timeEntity = DeviceStatic.heartTimeDic[keyId];

                    //是否为第一次心跳
                    if (timeEntity.LastHeartTimeC.HasValue)
                    {
                        //如果不是第一次心跳
                        if (timeEntity.LastHeartTimeC.HasValue)
                        {
                            // Same rule for the wireless link: a gap above 315 seconds since the
                            // last C heartbeat inserts a wifiConn message for the cached keyid.
                            TimeSpan tsTimeSpan = (TimeSpan)(recvEntity.RecvTime - timeEntity.LastHeartTimeC.Value);

                            UtilForLog.Insert("【timeEntity值C】:" + timeEntity.LastHeartTimeC.ToString());

                            if (tsTimeSpan.TotalSeconds > 315.00F)
                            {
                                //更新上一次心跳时间
                                DeviceStatic.heartTimeDic[keyId].LastHeartTimeC = recvEntity.RecvTime;
                                //插入C API消息
                                DeviceMessageService.GetInstance().InsertToMessage(
                                    timeEntity.DeviceKeyId,
                                    "wifiConn",
                                    "无线网络恢复[" + recvEntity.DeviceType + "-" + recvEntity.DeviceId + "]",
                                    recvEntity.RecvTimeNormal
                                    );
                            }

                        }
                    }

                    // As with L, the C time is refreshed on every C heartbeat, and the shared
                    // LastHeartTime column is overwritten as well.
                    DeviceStatic.heartTimeDic[keyId].LastHeartTimeC = recvEntity.RecvTime;
                    isOnlineStr = "LastHeartTime = '" + recvEntity.RecvTimeNormal + "',";
                    DbHelper.ExecuteSql("update deviceRecord set "+ isOnlineStr + "LastHeartTimeC = '" + recvEntity.RecvTimeNormal + "' where " + whereStr, DeviceStatic.connName);
                }

                //字典中是否包含此key
                bool isContain = DeviceStatic.heartTimeDic.ContainsKey(keyId);
                // A new key first lets DeviceRecordService register the device from the heartbeat
                // text. Its keyid and barcode are then read back from DeviceRecord for the cache
                // entry, and both stay "" when no row is found.
                if (!isContain)
                {
                    UtilForLog.Insert("【heartTimeDic不包含,新增key】:" + keyId);

                    DeviceRecordService.GetInstance().InsertByHeartInfo(recvEntity.RecvMessage);

                    string barCode = "";
                    string deviceKeyId = Getdevicekeyid(recvEntity.DeviceIdHex, recvEntity.DeviceType, ref barCode);

                    HeartTimeEntity timeEntity = new HeartTimeEntity();
                    timeEntity.DeviceKeyId = deviceKeyId;
                    timeEntity.BarCode = barCode;

                    DeviceStatic.heartTimeDic.Add(keyId, timeEntity);
                }
                else
                {
                    // A cached barcode ending in L together with a C heartbeat rewrites the
                    // barcode in devicerecord. string.Replace swaps every L in it, not only the
                    // last one, and the cache follows only when the update touched rows.
                    if (isContain && DeviceStatic.heartTimeDic[keyId].BarCode.EndsWith("L") && recvEntity.RecvMessage.EndsWith("C"))
                    {
                        int result = DbHelper.ExecuteSql("update devicerecord set barCode = '" + SqlValue(DeviceStatic.heartTimeDic[keyId].BarCode.Replace("L","C")) + "' where barCode = '" + SqlValue(DeviceStatic.heartTimeDic[keyId].BarCode) + "'", DeviceStatic.connName);
                        if (result > 0)
                        {
                            DeviceStatic.heartTimeDic[keyId].BarCode = DeviceStatic.heartTimeDic[keyId].BarCode.Replace("L", "C");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("【AfterInsertHeartBreak 异常】:" + ex.ToString());
            }


        }

        public void AfterInsertHeartBreakOld(CommandRecvEntity recvEntity)
        {
        }

        private string Getdevicekeyid(string strDeviceIdHex, string DeviceType, ref string strbarcode)
        {
            string strkeyid = "";

            try
            {
                // Takes the first matching row's keyid and barcode; with no row, or on any
                // exception, it returns "" and leaves strbarcode as passed in.
                DataTable dtTime = DbHelper.GetDataTable(" select keyid,barcode from DeviceRecord where DeviceIdHex='" + SqlValue(strDeviceIdHex) + "' and DeviceType='" + SqlValue(DeviceType) + "'", DeviceStatic.connName);

                if (dtTime.Rows.Count > 0)
                {
                    strkeyid = dtTime.Rows[0][0].ToString();
                    strbarcode = dtTime.Rows[0][1].ToString();
                }

            }
            catch (Exception)
            {

            }

            return strkeyid;
        }

        /// <summary>
        /// 初始化设备内存表，查询数据库中的信息放入内存
        /// </summary>
        public void InitStaticDeviceDT()
        {
            try
            {
                // Loads the whole deviceRecord table only when the cache is missing or empty;
                // RefreshStaticDeviceDT below reloads unconditionally.
                if (DeviceStatic.dtDeviceRecord == null || DeviceStatic.dtDeviceRecord.Rows.Count == 0)
                {
                    DeviceStatic.dtDeviceRecord = DbHelper.Search("select * from deviceRecord", DeviceStatic.connName);
                }
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("【InitStaticDeviceDT 异常】:" + ex.ToString());
            }
        }

        /// <summary>
        /// 刷新缓存
        /// </summary>
        public void RefreshStaticDeviceDT()
        {
            try
            {
                DeviceStatic.dtDeviceRecord = DbHelper.Search("select * from deviceRecord", DeviceStatic.connName);
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("【RefreshStaticDeviceDT 异常】:" + ex.ToString());
            }
        }

        /// <summary>
        /// 是否存在wifi心跳包
        /// </summary>
        private bool HasWifiHeartBreak(string deviceType, string deviceIdHex)
        {
            // Counts rows whose id is stored in either all-lower or all-upper form and whose
            // heart_info has a C anywhere; an id stored in mixed case is not counted.
            return DbHelper.ExecuteScalarInt(@"select count(*) as count from heart_break 
                where device_type = '" + SqlValue(deviceType) + @"' 
                and ( device_id_hex = '" + SqlValue(deviceIdHex.ToLower()) + @"' or device_id_hex = '" + SqlValue(deviceIdHex.ToUpper()) + @"' ) 
                and heart_info like '%C%'",DeviceStatic.connName) > 0;
        }

        #endregion

        #region ToEntity

        public DeviceHeartEntity ToHeartEntityByBarCode(string barCode)
        {
            if (string.IsNullOrEmpty(barCode))
            {
                return null;
            }

            barCode = barCode.ToUpper();
            // Everything before the first A is dropped after upper-casing, e.g. "x1a300300c"
            // parses as "A300300C". A barcode with no A gives null.
            int A_index = barCode.IndexOf("A");

            //居然没找到A,无法转换
            if (A_index < 0)
            {
                return null;
            }

            string heartInfo = barCode.Remove(0, A_index);

            return ToHeartEntity(heartInfo);
        }

        public CommandRecvEntity ToRecvEntity(string recvMessage)
        {
            return RecvMessageTransfer.GetEntityByHeartInfo(recvMessage);
        }

        /// <summary>
        /// 报文转心跳包
        /// </summary>
        public DeviceHeartEntity ToHeartEntity(CommandRecvEntity recvEntity)
        {
            if (recvEntity == null)
            {
                return null;
            }

            DeviceHeartEntity heartEntiy = new DeviceHeartEntity();
            heartEntiy.heart_info = recvEntity.RecvMessage;
            heartEntiy.device_type = recvEntity.DeviceType;
            heartEntiy.device_type_enum = new DeviceBaseService().GetDeviceTypeEnum(heartEntiy.device_type);
            heartEntiy.device_id = recvEntity.DeviceId;
            heartEntiy.device_id_hex = recvEntity.DeviceIdHex;
            heartEntiy.device_id_hex_blank = recvEntity.DeviceIdHexBlank;
            // wifiType is the final character when it is L or C, e.g. a message ending in C gives
            // "C"; any other ending gives "".
            if (recvEntity.RecvMessage.EndsWith("L") || recvEntity.RecvMessage.EndsWith("C"))
            {
                heartEntiy.wifiType = recvEntity.RecvMessage.Remove(0, recvEntity.RecvMessage.Length - 1);
            }
            else
            {
                heartEntiy.wifiType = "";
            }

            return heartEntiy;
        }

        /// <summary>
        /// 报文转心跳包
        /// </summary>
        public DeviceHeartEntity ToHeartEntity(string recvMessage)
        {
            if (string.IsNullOrEmpty(recvMessage))
            {
                return null;
            }
            
            //报文转报文实体解析
            CommandRecvEntity recvEntity = ToRecvEntity(recvMessage);

            // ToRecvEntity uses GetEntityByHeartInfo, so a message too short for the fixed layout
            // yields null here too.
            return ToHeartEntity(recvEntity);
        }

        #endregion

    }
}
