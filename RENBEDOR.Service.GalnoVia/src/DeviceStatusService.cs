/*
 * Turns space-separated status frames reported by devices into DeviceStatusEntity values, stores
 * them in the device_status table, and posts messages when a supply reading crosses its threshold.
 * AfterRecvStatusMessage is the entry point: it checks that the frame's last token looks like a
 * status, finds the device's keyId in deviceRecord, parses the frame through ToDeviceStatusEntity,
 * which dispatches on token 6 to the A1, A2 or A3 layout, and compares the readings with the
 * latest stored row. Only after that comparison does it insert the new row and hand the frame to
 * HeartBreakService. Voltages come from pairs of tokens divided by ten, and switch states from the
 * eight-entry lists GetAc returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using RENBEDOR.Service.WELREDEX;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.WeiXin;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 设备状态
    /// </summary>
    public class DeviceStatusService : DeviceBaseService
    {
        private static DeviceStatusService instance;
        /// <summary>
        /// Creates the single instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static DeviceStatusService GetInstance()
        {
            if (instance == null)
            {
                instance = new DeviceStatusService();
            }
            return instance;
        }

        /// <summary>
        /// 将收到的状态string转为实体类
        /// </summary>
        /// <param name="recvMessage"></param>
        /// <returns></returns>
        public DeviceStatusEntity ToDeviceStatusEntity(string recvMessage)
        {
            // A null or empty frame yields null, which AfterRecvStatusMessage treats as "nothing
            // to store".
            if (string.IsNullOrEmpty(recvMessage))
            {
                return null;
            }

            //类似0070 01 00 64 56 00 79 63 00 5D 2F 00 00 01 52 00 6D 00 97 00 01 A1
            List<string> ls = UtilForList.ToList(recvMessage, " ");
            // This check only guarantees that token 6 exists; each layout reads further tokens, up
            // to index 19 for A1, 14 for A2 and 12 for A3.
            if(ls == null || ls.Count < 10)
            {
                return null;
            }

            // Token 6 picks the layout, so the stored device_type comes from the frame itself, not
            // from the caller's DeviceType.
            if(ls[6].Equals("A1"))
            {
                return ToDeviceStatusEntity_A1(ls);
            }
            else if(ls[6].Equals("A2"))
            {
                return ToDeviceStatusEntity_A2(ls);
            }
            else if (ls[6].Equals("A3"))
            {
                return ToDeviceStatusEntity_A3(ls);
            }

            // Any other value at token 6 yields null, and nothing is stored for that frame.
            return null;
        }

        /// <summary>
        /// Target table for Insert; AfterRecvStatusMessage reads the same table under its literal
        /// name device_status.
        /// </summary>
        public string tableName = "device_status";
        /// <summary>
        /// 插入到数据库
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int Insert(DeviceStatusEntity entity)
        {
            // Any failure, including a null device_id_hex at ToUpper, is turned into a return
            // value of 0 by the catch.
            try
            {
                if(entity == null)
                {
                    return 0;
                }

                // Fills the time only when the caller left it empty; AfterRecvStatusMessage sets
                // it from RecvTimeSpecial before calling.
                if(string.IsNullOrEmpty(entity.receive_time))
                {
                    entity.receive_time = GetCurrTime();
                }

                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("device_type", entity.device_type);
                dic.Add("device_id_hex", entity.device_id_hex.ToUpper());
                dic.Add("status", entity.status);
                dic.Add("receive_time", entity.receive_time);
                // A channel the model lacks is null in the entity and is stored as "0", so a later
                // read-back sees 0 for it; e.g. an A3 row's UI comes back as 0.
                dic.Add("UI", entity.UI.HasValue ? entity.UI.Value.ToString() : "0");
                dic.Add("UO", entity.UO.HasValue ? entity.UO.Value.ToString() : "0");
                dic.Add("DCin1", entity.DCin1.HasValue ? entity.DCin1.Value.ToString() : "0");
                dic.Add("DCin2", entity.DCin2.HasValue ? entity.DCin2.Value.ToString() : "0");
                dic.Add("AC_OP1", entity.AC_OP1.HasValue ? entity.AC_OP1.Value.ToString() : "0");
                dic.Add("AC_OP2", entity.AC_OP2.HasValue ? entity.AC_OP2.Value.ToString() : "0");
                dic.Add("AC_OP3", entity.AC_OP3.HasValue ? entity.AC_OP3.Value.ToString() : "0");
                dic.Add("AC_OP4", entity.AC_OP4.HasValue ? entity.AC_OP4.Value.ToString() : "0");
                dic.Add("DC_CH1", entity.DC_CH1.HasValue ? entity.DC_CH1.Value.ToString() : "0");
                dic.Add("DC_CH2", entity.DC_CH2.HasValue ? entity.DC_CH2.Value.ToString() : "0");
                dic.Add("DC_CH3", entity.DC_CH3.HasValue ? entity.DC_CH3.Value.ToString() : "0");
                dic.Add("DC_CH4", entity.DC_CH4.HasValue ? entity.DC_CH4.Value.ToString() : "0");
                dic.Add("DC_CH5", entity.DC_CH5.HasValue ? entity.DC_CH5.Value.ToString() : "0");
                dic.Add("DC_CH6", entity.DC_CH6.HasValue ? entity.DC_CH6.Value.ToString() : "0");
                dic.Add("DC_CH7", entity.DC_CH7.HasValue ? entity.DC_CH7.Value.ToString() : "0");
                dic.Add("DC_CH8", entity.DC_CH8.HasValue ? entity.DC_CH8.Value.ToString() : "0");
                string sql = UtilForInsertSQL.GetInsertSQLByDic(dic, tableName, false);
                // Runs against the connection named by DeviceStatic.connName, and its result is
                // returned as the method's result.
                return DbHelper.ExecuteSql(sql, DeviceStatic.connName);
            }
            catch(Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// 市电输入
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private double GetUI(string str)
        {
            // The joined tokens go through UtilForParse16.To_10, and that value, read as a double
            // with 0d as the fallback argument, is divided by ten; e.g. a converted value of 2205
            // gives 220.5.
            string str10 = UtilForParse16.To_10(str).ToString();
            double val = UtilForParse.ToDouble(str10, 0d);
            return val / 10.0;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Used both for SQL text and for the DataTable.Select filter in
            // AfterRecvStatusMessage, whose expression syntax also escapes a quote by doubling it.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 将A1状态的数据转为实体类
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private DeviceStatusEntity ToDeviceStatusEntity_A1(List<string> list)
        {
            DeviceStatusEntity entity = new DeviceStatusEntity();
            entity.device_type = "A1";
            // The device id is tokens 2 and 3 joined and upper-cased, e.g. "00" and "64" give
            // "0064".
            entity.device_id_hex = (list[2] + list[3]).ToUpper();
            // A1 carries four readings: UI at tokens 9–10, UO at 11–12, DCin1 at 13–14 and DCin2
            // at 15–16.
            entity.UI = GetUI(list[9] + list[10]);
            entity.UO = GetUI(list[11] + list[12]);
            entity.DCin1 = GetUI(list[13] + list[14]);
            entity.DCin2 = GetUI(list[15] + list[16]);
            // Only entries 4–7 of token 17's list are used, as the four AC outputs.
            List<int> ls17 = GetAc(list[17], 8);
            entity.AC_OP1 = ls17[4];
            entity.AC_OP2 = ls17[5];
            entity.AC_OP3 = ls17[6];
            entity.AC_OP4 = ls17[7];
            // All eight entries of token 18's list map to the DC channels 1–8.
            List<int> ls18 = GetAc(list[18], 8);
            entity.DC_CH1 = ls18[0];
            entity.DC_CH2 = ls18[1];
            entity.DC_CH3 = ls18[2];
            entity.DC_CH4 = ls18[3];
            entity.DC_CH5 = ls18[4];
            entity.DC_CH6 = ls18[5];
            entity.DC_CH7 = ls18[6];
            entity.DC_CH8 = ls18[7];

            List<int> ls = GetAc(list[19], 8);
            // status keeps the raw token text; this is what Insert stores, and statusEx holds its
            // eight-entry breakdown.
            entity.status = list[19];
            entity.statusEx = ls;

            entity.receive_time = GetCurrTime();
            return entity;
        }

        /// <summary>
        /// 将A2状态数据转为实体类
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private DeviceStatusEntity ToDeviceStatusEntity_A2(List<string> list)
        {
            DeviceStatusEntity entity = new DeviceStatusEntity();
            entity.device_type = "A2";
            entity.device_id_hex = (list[2] + list[3]).ToUpper();
            // A2 has UI at tokens 9–10 and DCin1 at 11–12; the readings it lacks are set to null
            // and stored as 0.
            entity.UI = GetUI(list[9] + list[10]);
            entity.UO = null;
            entity.DCin1 = GetUI(list[11] + list[12]);
            entity.DCin2 = null;
            // Token 13 is shared: entries 2–3 are the two AC outputs and entries 4–7 are DC
            // channels 1–4.
            List<int> ls13 = GetAc(list[13], 8);
            entity.AC_OP1 = ls13[2];
            entity.AC_OP2 = ls13[3];
            entity.AC_OP3 = null;
            entity.AC_OP4 = null;
            entity.DC_CH1 = ls13[4];
            entity.DC_CH2 = ls13[5];
            entity.DC_CH3 = ls13[6];
            entity.DC_CH4 = ls13[7];
            entity.DC_CH5 = null;
            entity.DC_CH6 = null;
            entity.DC_CH7 = null;
            entity.DC_CH8 = null;
            // The status token sits at index 14 for A2, compared with 19 for A1.
            List<int> ls = GetAc(list[14], 8);
            entity.status = list[14];
            entity.statusEx = ls;
            entity.receive_time = GetCurrTime();
            return entity;
        }


        /// <summary>
        /// 将A3状态数据转为实体类
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private DeviceStatusEntity ToDeviceStatusEntity_A3(List<string> list)
        {
            DeviceStatusEntity entity = new DeviceStatusEntity();
            entity.device_type = "A3";
            entity.device_id_hex = (list[2] + list[3]).ToUpper();
            entity.UI = null;
            entity.UO = null;
            // A3 reports only DCin1, at tokens 9–10, and its only AC or DC states are entries 4–7
            // of token 11, used as DC channels 1–4.
            entity.DCin1 = GetUI(list[9] + list[10]);
            entity.DCin2 = null;
            List<int> ls11 = GetAc(list[11], 8);
            entity.AC_OP1 = null;
            entity.AC_OP2 = null;
            entity.AC_OP3 = null;
            entity.AC_OP4 = null;
            entity.DC_CH1 = ls11[4];
            entity.DC_CH2 = ls11[5];
            entity.DC_CH3 = ls11[6];
            entity.DC_CH4 = ls11[7];
            entity.DC_CH5 = null;
            entity.DC_CH6 = null;
            entity.DC_CH7 = null;
            entity.DC_CH8 = null;
            // The status token sits at index 12 for A3.
            List<int> ls = GetAc(list[12], 8);
            entity.status = list[12];
            entity.statusEx = ls;
            entity.receive_time = GetCurrTime();
            return entity;
        }

        /// <summary>
        /// 将某个状态的值，转换为小窗口类型显示的值
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetMessageTypeEx(string deviceType, char value, int index)
        {
            // Maps a status position and character to the same keys AfterRecvStatusMessage uses:
            // '0' gives the "Conn" key and any other character gives "UnConn". A1 uses positions
            // 4–7 for UI, UO, DCin1 and DCin2; A2 uses 6 for UI and 7 for DCin1; A3 uses 7 for
            // DCin1. Every other position or type returns "".
            if (deviceType.Equals("A1"))
            {
                if (index == 4)
                {
                    if (value == '0')
                    {
                        return "uiConn";
                    }
                    else
                    {
                        return "uiUnConn";
                    }
                }
                if (index == 5)
                {
                    if (value == '0')
                    {
                        return "uoConn";
                    }
                    else
                    {
                        return "uoUnConn";
                    }
                }
                if (index == 6)
                {
                    if (value == '0')
                    {
                        return "dcin1Conn";
                    }
                    else
                    {
                        return "dcin1UnConn";
                    }
                }
                if (index == 7)
                {
                    if (value == '0')
                    {
                        return "dcin2Conn";
                    }
                    else
                    {
                        return "dcin2UnConn";
                    }
                }
            }
            else if (deviceType.Equals("A2"))
            {
                if (index == 6)
                {
                    if (value == '0')
                    {
                        return "uiConn";
                    }
                    else
                    {
                        return "uiUnConn";
                    }
                }
                if (index == 7)
                {
                    if (value == '0')
                    {
                        return "dcin1Conn";
                    }
                    else
                    {
                        return "dcin1UnConn";
                    }
                }
            }
            else if (deviceType.Equals("A3"))
            {
                if (index == 7)
                {
                    if (value == '0')
                    {
                        return "dcin1Conn";
                    }
                    else
                    {
                        return "dcin1UnConn";
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// 收到设备状态数据后的一些操作
        /// </summary>
        /// <param name="recvEntity"></param>
        /// <param name="dtRecord"></param>
        public void AfterRecvStatusMessage(CommandRecvEntity recvEntity, DataTable dtRecord)
        {
            // Every exception ends the call silently, so a failure at any step also skips the
            // insert and the heartbeat record.
            try
            {
                if (recvEntity == null)
                {
                    return;
                }

                // When the caller passes no rows, the whole deviceRecord table is loaded on this
                // call.
                if (dtRecord == null || dtRecord.Rows.Count == 0)
                {
                    dtRecord = DbHelper.Search("select * from deviceRecord", DeviceStatic.connName);
                }

                string recvMessage = recvEntity.RecvMessage;
                string[] recvMessages = recvMessage.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                // Only frames whose last token starts with "A" or equals "00" are treated as
                // status frames; all others return here.
                if (!recvMessages[recvMessages.Length - 1].StartsWith("A") && !recvMessages[recvMessages.Length - 1].Equals("00"))
                {
                    //不是状态的不处理
                    return;
                }

                string deviceKeyId = "";
                if (dtRecord != null && dtRecord.Rows.Count > 0)
                {
                    // The device is matched on both hex id and type; with no match, deviceKeyId
                    // stays "" and any messages below are inserted with that empty key.
                    string filter = "DeviceIdHex = '" + EscapeSql(recvEntity.DeviceIdHex) + "' and DeviceType = '" + EscapeSql(recvEntity.DeviceType) + "'";
                    DataRow[] rows = dtRecord.Select(filter);
                    if (rows != null && rows.Length > 0)
                    {
                        deviceKeyId = UtilForDataTable.GetColumnVal(rows[0], "keyId");
                        string SetUI = UtilForDataTable.GetColumnVal(rows[0], "SetUI");
                        string SetUO = UtilForDataTable.GetColumnVal(rows[0], "SetUO");
                        string SetDCin1 = UtilForDataTable.GetColumnVal(rows[0], "SetDCin1");
                        string SetDCin2 = UtilForDataTable.GetColumnVal(rows[0], "SetDCin2");
                    }
                }

                DeviceStatusEntity entity = GetInstance().ToDeviceStatusEntity(recvMessage);
                if (entity == null)
                {
                    return;
                }
                // Replaces the time set during parsing with the receive time carried by the frame
                // entity.
                entity.receive_time = recvEntity.RecvTimeSpecial;

                string info;
                
                string hexStatus = "";

                // Reads the newest stored row for this device before the new one is inserted; with
                // no earlier row no comparison is made and no message is posted.
                string sql = "select top 1 * from device_status where device_id_hex = '" + EscapeSql(recvEntity.DeviceIdHex) + "' and device_type = '" + EscapeSql(recvEntity.DeviceType) + "'  order by receive_time desc";
                DataTable dtStatus = DbHelper.Search(sql, DeviceStatic.connName);
                if (dtStatus != null && dtStatus.Rows.Count > 0)
                {
                    string hexStatusOld = entity.status;
                    string statusOld = UtilForDataTable.GetColumnVal(dtStatus.Rows[0], "status");
                    string remark = "";

                    // Each old reading has to be numeric text; Insert always writes a number for
                    // these four columns, 0 for absent channels.
                    double UIOld = Convert.ToDouble(dtStatus.Rows[0]["UI"].ToString());
                    double UOOld = Convert.ToDouble(dtStatus.Rows[0]["UO"].ToString());
                    double DCin1Old = Convert.ToDouble(dtStatus.Rows[0]["DCin1"].ToString());
                    double DCin2Old = Convert.ToDouble(dtStatus.Rows[0]["DCin2"].ToString());

                    /*UI*/
                    info = "";
                    // UI messages fire only on a crossing of 100: e.g. old 220.5 and new 0 gives
                    // uiUnConn, old 0 and new 220.5 gives uiConn, and two readings on the same
                    // side give none.
                    if (entity.UI != null && entity.UI > 100 && UIOld <= 100)
                    {
                        info = "恢复";
                        hexStatus = "uiConn";
                    }
                    else if (entity.UI != null && entity.UI <= 100 && UIOld > 100)
                    {
                        info = "市电输入异常";
                        hexStatus = "uiUnConn";
                    }
                    if (!string.IsNullOrEmpty(info))
                    {
                          remark = "UI" + info;
                         // NeedInsertMessage decides from device id, type, status key and receive
                         // time whether to post; the remark then gets "[type-id]" appended, e.g.
                         // "UO" + info + "[A1-<DeviceId>]".
                         if (DeviceMessageService.GetInstance().NeedInsertMessage(recvEntity.DeviceId, recvEntity.DeviceType, hexStatus, recvEntity.RecvTime))
                         {
                              DeviceMessageService.GetInstance().InsertToMessage(deviceKeyId, hexStatus, remark + "[" + recvEntity.DeviceType + "-" + recvEntity.DeviceId + "]", recvEntity.RecvTimeNormal);
                          }
                    }

                    info = "";
                    // The UO check uses the same threshold of 100 and is skipped when the model
                    // reports no UO, since the entity value is then null.
                    if (entity.UO != null && entity.UO > 100 && UOOld <= 100)
                    {
                        info = "恢复";
                        hexStatus = "uoConn";
                    }
                    else if (entity.UO != null && entity.UO <= 100 && UOOld > 100)
                    {
                        info = "异常";
                        hexStatus = "uoUnConn";
                    }
                    if (!string.IsNullOrEmpty(info))
                    {
                        remark = "UO" + info;
                        if (DeviceMessageService.GetInstance().NeedInsertMessage(recvEntity.DeviceId, recvEntity.DeviceType, hexStatus, recvEntity.RecvTime))
                        {
                            DeviceMessageService.GetInstance().InsertToMessage(deviceKeyId, hexStatus, remark + "[" + recvEntity.DeviceType + "-" + recvEntity.DeviceId + "]", recvEntity.RecvTimeNormal);
                        }
                    }

                    info = "";
                    // DC inputs use a threshold of 9: e.g. old 12.0 and new 8.5 gives dcin1UnConn,
                    // while 8.5 and then 9.0 gives nothing because both are ≤ 9.
                    if (entity.DCin1 != null && entity.DCin1 > 9 && DCin1Old <= 9)
                    {
                        info = "恢复";
                        hexStatus = "dcin1Conn";
                    }
                    else if (entity.DCin1 != null && entity.DCin1 <= 9 && DCin1Old > 9)
                    {
                        info = "异常";
                        hexStatus = "dcin1UnConn";
                        
                    }
                    if (!string.IsNullOrEmpty(info))
                    {
                        // Only A1 labels the input "DCin1", because it has a second DC input; the
                        // other models use the plain "DCin" label.
                        remark = (recvEntity.DeviceType.Equals("A1") ? "DCin1" : "DCin") + info;
                        if (DeviceMessageService.GetInstance().NeedInsertMessage(recvEntity.DeviceId, recvEntity.DeviceType, hexStatus, recvEntity.RecvTime))
                        {
                            DeviceMessageService.GetInstance().InsertToMessage(deviceKeyId, hexStatus, remark + "[" + recvEntity.DeviceType + "-" + recvEntity.DeviceId + "]", recvEntity.RecvTimeNormal);
                        }
                    }

                    info = "";
                    // Only A1 fills DCin2, so for A2 and A3 this block never fires.
                    if (entity.DCin2 != null && entity.DCin2 > 9 && DCin2Old <= 9)
                    {
                        info = "恢复";
                        hexStatus = "dcin2Conn";
                    }
                    else if (entity.DCin2 != null && entity.DCin2 <= 9 && DCin2Old > 9)
                    {
                        info = "异常";
                        hexStatus = "dcin2UnConn";
                    }
                    if (!string.IsNullOrEmpty(info))
                    {
                        remark = "DCin2" + info;
                        if (DeviceMessageService.GetInstance().NeedInsertMessage(recvEntity.DeviceId, recvEntity.DeviceType, hexStatus, recvEntity.RecvTime))
                        {
                            DeviceMessageService.GetInstance().InsertToMessage(deviceKeyId, hexStatus, remark + "[" + recvEntity.DeviceType + "-" + recvEntity.DeviceId + "]", recvEntity.RecvTimeNormal);
                        }
                    }
                }


                // The insert comes after the comparison so the query above sees the previous row,
                // not this one; the heartbeat record that follows is written whether or not this
                // insert stored a row.
                GetInstance().Insert(entity);

                //插入到心跳表
                HeartBreakService.GetInstance().InsertByOther(recvEntity);
            }
            catch (Exception ex)
            {

            }
        }
    }
}
