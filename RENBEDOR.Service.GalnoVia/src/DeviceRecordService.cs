/*
 * Serves device-record requests: it lists devices with live status, reads and sets channel values
 * on a device through the socket service, saves device and channel names, deletes records, and
 * creates records from heartbeat data. Request handlers read parameters from the HttpContext and
 * JSON body, build SQL text with the GetWhereStr overloads, GetBindRecordDT and GetBaseRecordDT,
 * and then write either a JSON result or a failure response. For listing, AppendDtRecord joins
 * each record in memory with the status rows received in the last five minutes. GetStatusListNew
 * and GetStatusListBy both return a seven-item Y/N list in the order device, UI, UO, DCin1, DCin2,
 * LAN, WiFi, and callers read that list by position. Heartbeat handling uses ExistBy to find a bar
 * code and Insert to create a record with default channel flags for its device type.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using System;
using System.Collections.Generic;

using System.Data;
using System.Diagnostics;

using System.Linq;

using System.Web;

namespace RENBEDOR.Service.GalnoVia
{
     //deviceIdHex 和 deivce_id_hex 只有大小写区别，没有任何关系
    /// 设备记录  
     public class DeviceRecordService: DeviceBaseService
    {
        // 单例模式
        private static DeviceRecordService instance;

        // 获取单例
        public static DeviceRecordService GetInstance()
        {
            // The instance is created on the first call and the same object is returned
            // afterwards, so its instance fields such as tableName are shared by every caller.
            if (instance == null)
            {
                instance = new DeviceRecordService();
            }
            return instance;
        }
        /// <summary>
        /// The update, delete and insert statements in this class use this name; the other queries
        /// write deviceRecord or devicerecord directly.
        /// </summary>
        string tableName = "DeviceRecord";

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, so a'b
        /// becomes a''b. A null input stays null, and string concatenation then adds it as an empty
        /// string.
        /// </summary>
        private static string ToSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// 获取设备列表 
        public void GetDeviceRecordList(HttpContext context, JObject jsonObj)
        {
            try
            {
                // The stopwatch is restarted between phases, so the three log lines below record
                // the milliseconds spent reading parameters, running the record query, and merging
                // status and serializing, in that order.
                Stopwatch watch = new Stopwatch();
                watch.Start();
                // 参数
                string whereStr = GetWhereStr(context, jsonObj);//必传
                string userId = GetUserId(context, jsonObj);//必传

                string targetUserId = GetParamVal(context, jsonObj, "targetUserId");
                // When no targetUserId is sent, the requesting user's own bindings are listed.
                if (string.IsNullOrEmpty(targetUserId))
                {
                    targetUserId = userId;
                }

                //取值
                DataTable dt = null;
                string searchText = GetParamVal(context, jsonObj, "searchText");
                string isAllDevice = GetParamVal(context, jsonObj, "isAllDevice");
                string companyId = GetParamVal(context, jsonObj, "companyId");
                string topCount = GetParamVal(context, jsonObj, "topCount");
                string deviceType = GetDeviceType(context, jsonObj);
                watch.Stop();
                UtilForLog.InsertMiniLog("加载列表，耗时111：" + watch.ElapsedMilliseconds.ToString(), "C");
                watch.Restart();
                // companyId takes priority over isAllDevice. With a companyId, only non-deleted
                // records whose binding user belongs to that department (with isDelete '0') are
                // returned, and no single-user binding filter is applied. With isAllDevice empty,
                // the records bound to targetUserId are returned. Otherwise the whole table is
                // read through GetBaseRecordDT, filtered only by deviceType and searchText, and
                // the whereStr built above is not used.
                if (!string.IsNullOrEmpty(companyId))
                {
                    whereStr = whereStr + " and ( r.IsDelete = '0' or r.IsDelete is null ) and b.UserId in ( select keyId from sysuser where DepartmentId = '" + ToSqlValue(companyId) + "' and isDelete = '0')";
                    dt = GetBindRecordDT(whereStr, "", topCount);
                }
                else if (string.IsNullOrEmpty(isAllDevice))
                {
                    //绑定设备dt=====
                    dt = GetBindRecordDT(whereStr, targetUserId, topCount);
                }
                else
                {
                    //全部设备dt=====
                    dt = GetBaseRecordDT(null, null, deviceType, searchText);
                }
                watch.Stop();
                UtilForLog.InsertMiniLog("加载列表，耗时222：" + watch.ElapsedMilliseconds.ToString(), "C");
                watch.Restart();
                // The table returned here carries the added status columns, or it is the original
                // table if the merge failed; it is sent back as JSON under "dataList".
                DataTable dt1 = AppendDtRecord(dt);
                string recordDataList = GetJsonStr(dt1);
                watch.Stop();
                UtilForLog.InsertMiniLog("加载列表，耗时333：" + watch.ElapsedMilliseconds.ToString(), "C");
                Dictionary<string, string> data = new Dictionary<string, string>();
                data.Add("dataList", recordDataList);
                ToJsonResultDic(context, data);
            }
            catch (Exception e)
            {
                // Any exception in the steps above ends here as a generic failure response. This
                // includes int.Parse rejecting a non-numeric topCount inside GetBindRecordDT.
                ToJsonResultFail(context);
            }
        }


        /// <summary>
        /// Returns a copy of the record table with ten text columns added. HeartStatus and HasWifi
        /// are filled for every record. The remaining status columns are filled only for records
        /// that have a matching status row from the last five minutes.
        /// </summary>
        public DataTable AppendDtRecord(DataTable dtRecord)
        {
            try
            {
                DateTime todayTime = DateTime.Now;
                // The cutoff is five minutes before now, formatted as yyyy-MM-dd-HH-mm-ss and
                // compared as text against receive_time. For example, a query at 14:30:00 uses a
                // cutoff that ends in -14-25-00.
                todayTime = todayTime.AddMinutes(-5);
                string fiveTime = todayTime.ToString("yyyy-MM-dd-HH-mm-ss");

                Stopwatch watch = new Stopwatch();
                watch.Start();
                // Recent status rows for all devices are loaded once and then filtered in memory
                // for each record, so the database is queried once per call rather than once per
                // record.
                string sql = "select * from device_status where receive_time >= '" + fiveTime + "' order by receive_time desc";
                DataTable dtStatus = SearchBySql(sql);
                watch.Stop();
                UtilForLog.InsertMiniLog("加载列表，耗时8888：" + sql, "C");
                UtilForLog.InsertMiniLog("加载列表，耗时8888：" + watch.ElapsedMilliseconds.ToString(), "C");
                // Working on a copy leaves the caller's table unchanged. If an exception is
                // thrown, the catch returns that original table, which does not have the added
                // columns.
                DataTable nDt = dtRecord.Copy();
                nDt.Columns.Add("DeviceStatus", typeof(System.String));
                nDt.Columns.Add("UiStatus", typeof(System.String));
                nDt.Columns.Add("UoStatus", typeof(System.String));
                nDt.Columns.Add("Dcin1Status", typeof(System.String));
                nDt.Columns.Add("Dcin2Status", typeof(System.String));
                nDt.Columns.Add("HeartStatus", typeof(System.String));
                nDt.Columns.Add("LanStatus", typeof(System.String));
                nDt.Columns.Add("WifiStatus", typeof(System.String));
                nDt.Columns.Add("HasWifi", typeof(System.String));
                nDt.Columns.Add("LatestSearchTime", typeof(System.String));
                string recvHex = "";
                string whereStr = "";
                string lastHeartTime = "";
                string lastHeartTimeL = "";
                string lastHeartTimeC = "";
                string barCode = "";
                string deviceType = "";
                DataRow[] rows = null;

                foreach (DataRow row in nDt.Rows)
                {
                    string deviceKeyId = GetColumnVal(row, "KeyId");
                    string deviceIdHex = GetColumnVal(row, "DeviceIdHex");
                    deviceType = GetColumnVal(row, "DeviceType");
                    barCode = GetColumnVal(row, "barCode");
                    lastHeartTime = GetColumnVal(row, "LastHeartTime");
                    lastHeartTimeL = GetColumnVal(row, "LastHeartTimeL");
                    lastHeartTimeC = GetColumnVal(row, "LastHeartTimeC");
                    string strSetUI = GetColumnVal(row, "SetUI");
                    string strSetUO = GetColumnVal(row, "SetUO");
                    string strSetDCin1 = GetColumnVal(row, "SetDCin1");
                    string strSetDCin2 = GetColumnVal(row, "SetDCin2");
                    string strSetLan = GetColumnVal(row, "SetLan");
                    string strSetWifi = GetColumnVal(row, "SetWifi");

                    // The main, LAN and WiFi heartbeat times are each checked against the same age
                    // limit. The LAN and WiFi results stay in local variables and are passed into
                    // GetStatusListNew.
                    row["HeartStatus"] = GetHeartStatus(lastHeartTime);
                    string lanStatus = GetHeartStatus(lastHeartTimeL);
                    string wifiStatus = GetHeartStatus(lastHeartTimeC);
                    row["HasWifi"] = HasWifi(barCode);
                    // The in-memory filter matches device_type exactly and device_id_hex only in
                    // its upper-case form.
                    whereStr = "device_type = '" + deviceType + "' and device_id_hex = '" + deviceIdHex.ToUpper() + "'";
                    rows = dtStatus.Select(whereStr);
                    // When no recent status row matches, the status columns for that record are
                    // left unset (DBNull).
                    if (rows != null && rows.Length > 0)
                    {

                        recvHex = GetColumnVal(rows[0], "status");

                        List<string> newNameList = GetStatusListBy(recvHex, deviceType, row["LanStatus"].ToString(), row["WifiStatus"].ToString(), row["HasWifi"].ToString());

                        // A missing reading is counted as 0. That is below both thresholds in
                        // GetStatusListNew, so an enabled channel without a reading reports "N".
                        double dtuivalue = GetColumnVal(rows[0], "UI") == null ? 0 : Convert.ToDouble(GetColumnVal(rows[0], "UI"));
                        double dtuovalue = GetColumnVal(rows[0], "UO") == null ? 0 : Convert.ToDouble(GetColumnVal(rows[0], "UO"));
                        double dtdcin1value = GetColumnVal(rows[0], "DCin1") == null ? 0 : Convert.ToDouble(GetColumnVal(rows[0], "DCin1"));
                        double dtdcin2value = GetColumnVal(rows[0], "DCin2") == null ? 0 : Convert.ToDouble(GetColumnVal(rows[0], "DCin2"));

                        List<string> statusList = GetStatusListNew(strSetLan,strSetWifi,lanStatus,wifiStatus,strSetUI, strSetUO, strSetDCin1, strSetDCin2, dtuivalue, dtuovalue, dtdcin1value, dtdcin2value, barCode);
                        // The columns are filled by position from the seven-item list: device, UI,
                        // UO, DCin1, DCin2, LAN, WiFi.
                        row["DeviceStatus"] = statusList[0];
                        row["UiStatus"] = statusList[1];
                        row["UoStatus"] = statusList[2];
                        row["Dcin1Status"] = statusList[3];
                        row["Dcin2Status"] = statusList[4];
                        row["LanStatus"] = statusList[5];
                        row["WifiStatus"] = statusList[6];

                        // LatestSearchTime is the receive_time of the matched status row,
                        // converted by ToDateTime.
                        row["LatestSearchTime"] = ToDateTime(GetColumnVal(rows[0], "receive_time"));
                    }
                }
                return nDt;
            }
            catch (Exception e)
            {
                return dtRecord;
            }
        }

        /// <summary>
        /// Changes the list passed in, because statusListNew is the same reference and not a copy.
        /// Position 0 is forced to "Y" so it does not count. Each channel whose Set flag is exactly
        /// "N" is forced to "Y", and the result is "Y" only if no "N" is left. For example,
        /// {N,Y,N,Y,Y,Y,N} with SetUO and SetWifi set to "N" becomes all "Y" and returns "Y". The
        /// list needs at least seven items.
        /// </summary>
        public string GetDeviceStatus(DataRow row, List<string> statusList)
        {
            List<string> statusListNew = statusList;
            statusListNew[0] = "Y";

            string strSetLan = GetColumnVal(row, "SetLan");
            if (!string.IsNullOrEmpty(strSetLan) && strSetLan.Equals("N"))
            {
                statusListNew[5] = "Y";
            }

            string strSetWifi = GetColumnVal(row, "SetWifi");
            if (!string.IsNullOrEmpty(strSetWifi) && strSetWifi.Equals("N"))
            {
                statusListNew[6] = "Y";
            }

            string strSetUI = GetColumnVal(row, "SetUI");
            if (!string.IsNullOrEmpty(strSetUI) && strSetUI.Equals("N"))
            {
                statusListNew[1] = "Y";
            }

            string strSetUO = GetColumnVal(row, "SetUO");
            if (!string.IsNullOrEmpty(strSetUO) && strSetUO.Equals("N"))
            {
                statusListNew[2] = "Y";
            }

            string strSetDCin1 = GetColumnVal(row, "SetDCin1");
            if (!string.IsNullOrEmpty(strSetDCin1) && strSetDCin1.Equals("N"))
            {
                statusListNew[3] = "Y";
            }

            string strSetDCin2 = GetColumnVal(row, "SetDCin2");
            if (!string.IsNullOrEmpty(strSetDCin2) && strSetDCin2.Equals("N"))
            {
                statusListNew[4] = "Y";
            }

            if (!statusListNew.Contains("N"))
            {
                return "Y";
            }

            return "N";
        }

        /// <summary>
        /// Returns "N" for an empty time or for an age above DeviceStatic.heartMinutesFloat
        /// minutes, as measured by UtilForDateTime.GetTimeSpanMinutes. An age exactly equal to the
        /// limit still returns "Y".
        /// </summary>
        public string GetHeartStatus(string timeStr)
        {
            if (string.IsNullOrEmpty(timeStr))
            {
                return "N";
            }

            double minutes = UtilForDateTime.GetTimeSpanMinutes(timeStr);
            if (minutes > DeviceStatic.heartMinutesFloat)
            {
                return "N";
            }

            return "Y";
        }

        /// <summary>
        /// Only a bar code ending in upper-case "C" returns "Y"; any other ending returns "N". A
        /// null bar code throws.
        /// </summary>
        public string HasWifi(string barCode)
        {
            if (!barCode.EndsWith("C"))
            {
                return "N";
            }

            return "Y";
        }

        /// 设置记录删除状态
        public void UpdateRecordIsDelete(HttpContext context, JObject jsonObj)
        {
            // Marks the record as deleted without removing it, storing the state parameter
            // unchanged in isDelete. The GetWhereStr listing filter keeps only '0' or null, so any
            // other value hides the record from those lists.
            string deviceKeyId = GetDeviceKeyId(context, jsonObj);
            // 参数取值
            string state = GetParamVal(context, jsonObj, "state");

            sql = "update " + tableName + " set isDelete = '" + ToSqlValue(state) + "' where keyId = '" + ToSqlValue(deviceKeyId) + "'";
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        /// 删除一个设备记录
        public void DeleteDevice(HttpContext context, JObject jsonObj)
        {
            string deviceKeyId = GetDeviceKeyId(context, jsonObj);
            // 参数取值

            sql = "delete from " + tableName + " where keyId = '" + ToSqlValue(deviceKeyId) + "'";
            // Removes the DeviceRecord row permanently. The devicenameex and deviceBind rows for
            // the device are not changed here.
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        /// 查询当前状态
        public List<string> GetStatusListBy(string statusStr, string deviceType, string lanStatus, string wifiStatus, string hasWifi)
        {
            // The status text is passed to GetAc with 8, and a 1 at a read position means "N".
            // Type A1 reads positions 4 to 7, A2 reads 6 and 7, and A3 reads 7; channels a type
            // does not read are set to "Y". For any other type all four channel statuses stay
            // empty, so none of them counts as "N".
            List<int> ac = GetAc(statusStr, 8);
            string uiStatus = "";
            string uoStatus = "";
            string dcin1Status = "";
            string dcin2Status = "";

            if (deviceType.Equals("A1"))
            {
                uiStatus = ac[4] == 1 ? "N" : "Y";
                uoStatus = ac[5] == 1 ? "N" : "Y";
                dcin1Status = ac[6] == 1 ? "N" : "Y";
                dcin2Status = ac[7] == 1 ? "N" : "Y";
            }
            else if (deviceType.Equals("A2"))
            {
                uiStatus = ac[6] == 1 ? "N" : "Y";
                dcin1Status = ac[7] == 1 ? "N" : "Y";
                uoStatus = "Y";
                dcin2Status = "Y";
            }
            else if (deviceType.Equals("A3"))
            {
                dcin1Status = ac[7] == 1 ? "N" : "Y";
                uiStatus = "Y";
                uoStatus = "Y";
                dcin2Status = "Y";
            }

            // The device is "N" if any channel is "N", if the LAN heartbeat is "N", or if a device
            // with WiFi has a WiFi heartbeat of "N".
            string deviceYesNo = "Y";
            if (uiStatus.Equals("N") || uoStatus.Equals("N") || dcin1Status.Equals("N") || dcin2Status.Equals("N"))
            {
                deviceYesNo = "N";
            }

            if (lanStatus.Equals("N"))
            {
                deviceYesNo = "N";
            }

            if (hasWifi.Equals("Y") && wifiStatus.Equals("N"))
            {
                deviceYesNo = "N";
            }

            // A device without WiFi reports WiFi as "Y", so a missing module is not shown as a
            // fault.
            if (hasWifi.Equals("N"))
            {
                wifiStatus = "Y";
            }
            List<string> statusList = new List<string> { deviceYesNo, uiStatus, uoStatus, dcin1Status, dcin2Status, lanStatus, wifiStatus };
            return statusList;
        }

        /// 是否在线  
        public void SearchStatus(HttpContext context, JObject jsonObj)
        {
            // Returns the device record, recent status rows, channel names and bound users in the
            // first dictionary. Computed statuses go in the second dictionary. Any exception,
            // including an empty record result, becomes a failure response.
            try
            {
                string deviceKeyId = GetParamVal(context, jsonObj, "deviceKeyId");//必传
                string userId = GetUserId(context, jsonObj);
                string whereStr = GetWhereStr(context, jsonObj);

                string strSetUI = "";
                string strSetUO = "";
                string strSetDCin1 = "";
                string strSetDCin2 = "";
                string strSetLan = "";
                string strSetWifi = "";
                string barCode = "";

                // The binding join is filtered by the requesting user. Row 0 of the result
                // supplies the type, settings, bar code and heartbeat times used below.
                DataTable dtRecord = GetBindRecordDT(whereStr, userId, "");
                string recordDataList = GetJsonStr(dtRecord);
                string deviceType = GetColumnVal(dtRecord.Rows[0], "DeviceType");
                if (string.IsNullOrEmpty(deviceType) && dtRecord != null && dtRecord.Rows.Count > 0)
                {
                    deviceType = GetColumnVal(dtRecord.Rows[0], "DeviceType");
                }

                // A deviceIdHex sent in the request takes precedence over the one stored in the
                // record.
                string deviceIdHex = GetParamVal(context, jsonObj, "deviceIdHex");
                if (dtRecord != null && dtRecord.Rows.Count > 0 && string.IsNullOrEmpty(deviceIdHex))
                {
                    deviceIdHex = GetColumnVal(dtRecord.Rows[0], "DeviceIdHex");
                }

                strSetUI = GetColumnVal(dtRecord.Rows[0], "SetUI");
                strSetUO = GetColumnVal(dtRecord.Rows[0], "SetUO");
                strSetDCin1 = GetColumnVal(dtRecord.Rows[0], "SetDCin1");
                strSetDCin2 = GetColumnVal(dtRecord.Rows[0], "SetDCin2");
                strSetLan = GetColumnVal(dtRecord.Rows[0], "SetLan");
                strSetWifi = GetColumnVal(dtRecord.Rows[0], "SetWifi");
                barCode = GetColumnVal(dtRecord.Rows[0], "BarCode");

                string heartStatus = GetHeartStatus(GetColumnVal(dtRecord.Rows[0], "LastHeartTime"));
                string lanStatus = GetHeartStatus(GetColumnVal(dtRecord.Rows[0], "LastHeartTimeL"));
                string wifiStatus = GetHeartStatus(GetColumnVal(dtRecord.Rows[0], "LastHeartTimeC"));
                string hasWifi = HasWifi(GetColumnVal(dtRecord.Rows[0], "BarCode"));


                DeviceTypeEnum typeEnum = GetDeviceTypeEnum(deviceType);
                // Asks the device for its work status through SocketService. An empty reply
                // selects the stored-status branch further below.
                string command_send = CommandTextService.GetInstance().GetStr_SearchStatus(deviceIdHex, typeEnum);
                string recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.GetWorkStatus, deviceType);

                // Takes the newest status row from the last five minutes, matching the hex id in
                // either lower or upper case. This cutoff format includes six fractional-second
                // digits.
                sql = "select top 1 * from device_status where "
                    + "  ( device_id_hex = '" + ToSqlValue(deviceIdHex.ToLower()) + "' or device_id_hex = '" + ToSqlValue(deviceIdHex.ToUpper()) + "' ) "
                    + "and device_Type = '" + ToSqlValue(deviceType) + "' and receive_time >= '" + DateTime.Now.AddMinutes(-5).ToString("yyyy-MM-dd-HH-mm-ss.000000") + "' order by receive_time desc";
                DataTable dtStatus = SearchBySql(sql);
                string statusList = GetJsonStr(dtStatus);

                sql = "select * from deviceNameEx where deviceKeyId = '" + ToSqlValue(deviceKeyId) + "'";
                DataTable dtNames = SearchBySql(sql);
                string nameDataList = GetJsonStr(dtNames);

                // Lists non-deleted users who have a deviceBind row for this device, together with
                // their department name and the CanSet value of that binding.
                sql = "select us.*,d.DepartmentName,b.CanSet from sysUser us\r\n" 
                    + "left join sysDepartment d on us.DepartmentId = d.keyId\r\n"
                    + "left join deviceBind b on us.keyId = b.UserId and b.deviceKeyId = '"+ ToSqlValue(deviceKeyId) + "'\r\n"
                    + "where us.isDelete = '0' and us.keyId in ( select userId from devicebind where deviceKeyId = '"+ ToSqlValue(deviceKeyId) + "' )";
                DataTable dtBind = SearchBySql(sql);
                string bindUserList = GetJsonStr(dtBind);

                List<string> statusListNew = null;
                // With no reply, the newest stored status row of any age is decoded. With a reply,
                // its last space-separated token is decoded.
                if (string.IsNullOrEmpty(recvMessage))
                {
                    sql = "select top 1 status from device_status where device_id_hex = '"
                        + ToSqlValue(deviceIdHex) + "' and device_Type = '" + ToSqlValue(deviceType) + "' order by receive_time desc";
                    DataTable dtTempStatus = SearchBySql(sql);
                    if (dtTempStatus != null && dtTempStatus.Rows.Count > 0)
                    {
                        string tempStatus = GetColumnVal(dtTempStatus.Rows[0], "status");
                        statusListNew = GetStatusListBy(tempStatus, deviceType, lanStatus, wifiStatus, hasWifi);
                    }
                }
                else
                {
                    List<string> recvHexList = UtilForList.ToList(recvMessage, " ");
                    if (recvHexList != null && recvHexList.Count > 0)
                    {
                        statusListNew = GetStatusListBy(recvHexList[recvHexList.Count - 1], deviceType, lanStatus, wifiStatus, hasWifi);
                    }
                    else
                    {
                        statusListNew = new List<string> { "N", "N", "N", "N", "N" };
                    }
                    UtilForLog.InsertAppLog("报警：" + statusListNew.ToString(), "C");
                }

                Dictionary<string, string> data = new Dictionary<string, string>();
                data.Add("dataList", recordDataList);
                data.Add("statusList", statusList);
                data.Add("nameDataList", nameDataList);
                data.Add("bindUserList", bindUserList);

                Dictionary<string, string> data2 = new Dictionary<string, string>();
                // Readings come from the recent status row, or are 0 when there is none.
                // GetStatusListNew turns them into every status in data2 except heartStatus and
                // hasWifi.
                double dtuivalue = dtStatus == null || dtStatus.Rows.Count == 0 ? 0 : Convert.ToDouble(dtStatus.Rows[0]["UI"].ToString());
                double dtuovalue = dtStatus == null || dtStatus.Rows.Count == 0 ? 0 : Convert.ToDouble(dtStatus.Rows[0]["UO"].ToString());
                double dtdcin1value = dtStatus == null || dtStatus.Rows.Count == 0 ? 0 : Convert.ToDouble(dtStatus.Rows[0]["DCin1"].ToString());
                double dtdcin2value = dtStatus == null || dtStatus.Rows.Count == 0 ? 0 : Convert.ToDouble(dtStatus.Rows[0]["DCin2"].ToString());

                List<string> list = GetStatusListNew(strSetLan, strSetWifi, lanStatus, wifiStatus, strSetUI, strSetUO, strSetDCin1, strSetDCin2, dtuivalue, dtuovalue, dtdcin1value, dtdcin2value, barCode);
                data2.Add("uiStatus", list[1]);
                data2.Add("uoStatus", list[2]);
                data2.Add("dcin1Status", list[3]);
                data2.Add("dcin2Status", list[4]);
                data2.Add("deviceStatus", list[0]);

                data2.Add("heartStatus", heartStatus);
                data2.Add("lanStatus", list[5]);
                data2.Add("wifiStatus", list[6]);
                data2.Add("hasWifi", hasWifi);

                ToJsonResultDic(context, data, data2);
            }
            catch (Exception e)
            {
                ToJsonResultFail(context);
            }
        }


        /// 设置通道和值
        public void SetChannelValue(HttpContext context, JObject jsonObj)
        {
            try
            {
                // Parses the channel as its power kind and number. "AC3" gives AC and 3, and any
                // text without "AC" gives DC. Only the last character is read as the number, and a
                // missing channel leaves AC and 0.
                PowerTypeEnum powerType = PowerTypeEnum.AC;
                int powerCount = 0;
                string frontChannel = GetParamVal(context, jsonObj, "channel");
                if (!string.IsNullOrEmpty(frontChannel))
                {
                    powerType = frontChannel.Contains("AC") ? PowerTypeEnum.AC : PowerTypeEnum.DC;
                    powerCount = UtilForParse.ToInt(frontChannel.Remove(0, frontChannel.Length - 1), 0);
                }
                string deviceKeyId = GetDeviceKeyId(context, jsonObj);
                string deviceIdHex = GetDeviceIdHex(context, jsonObj);
                // When the hex id is not sent, it is read from the record with the given keyId
                // through DbHelper on DeviceStatic.connName.
                if (string.IsNullOrEmpty(deviceIdHex))
                {
                    DataTable dtTemp = DbHelper.Search("select DeviceIdHex from devicerecord where keyId = '" + ToSqlValue(deviceKeyId) + "'", DeviceStatic.connName);
                    if (dtTemp != null && dtTemp.Rows.Count > 0)
                    {
                        deviceIdHex = UtilForDataTable.GetColumnVal(dtTemp.Rows[0], "DeviceIdHex");
                    }
                }
                string deviceType = GetParamVal(context, jsonObj, "deviceType");
                if (string.IsNullOrEmpty(deviceType))
                {
                    // Here GetBaseRecordDT is called with isAllDevice true, so deleted records are
                    // found as well. An empty result makes Rows[0] throw, and the catch returns
                    // the retry failure message.
                    DataTable dtRecord = GetBaseRecordDT(deviceKeyId, deviceIdHex, deviceType, null);
                    deviceType = GetColumnVal(dtRecord.Rows[0], "DeviceType");
                }
                DeviceTypeEnum typeEnum = GetDeviceTypeEnum(deviceType);
                string setValue = GetParamVal(context, jsonObj, "setValue");
                int setValueInt = 0;
                setValueInt = UtilForParse.ToInt(setValue, 0);
                string status = GetParamVal(context, jsonObj, "status");
                bool statusBool = false;
                if (!string.IsNullOrEmpty(status))
                {
                    // Only an exact "Y" means true; any other value, including empty, means false.
                    statusBool = status.Equals("Y") ? true : false;
                }

                string command_send = "", recvMessage = "";
                string setValueType = GetParamVal(context, jsonObj, "setValueType");
                // A missing setValueType is treated as openOrClose. Each branch builds one command
                // for its DeviceMessageType and sends it. An unrecognized type sends nothing and
                // leaves both strings empty.
                if (string.IsNullOrEmpty(setValueType) || setValueType.Equals("openOrClose"))
                {
                    command_send = CommandTextService.GetInstance().GetStr_SetSinglePowerStatus(deviceIdHex, typeEnum, powerType, powerCount, statusBool);
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.SetPowerStatus, deviceType);
                }
                else if (setValueType.Equals("interval"))
                {
                    command_send = CommandTextService.GetInstance().GetStr_SetPowerInterval(deviceIdHex, typeEnum, powerType, powerCount, setValueInt);
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.SetPowerInterval, deviceType);
                }
                else if (setValueType.Equals("time"))
                {
                    command_send = CommandTextService.GetInstance().GetStr_SetPowerTime(deviceIdHex, typeEnum, powerType, powerCount, setValueInt);
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.SetPowerTime, deviceType);
                }
                else if (setValueType.Equals("statusInterval"))
                {
                    command_send = CommandTextService.GetInstance().GetStr_SetAutoSendInterval(deviceIdHex, typeEnum, setValueInt);
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.SetAutoSendInterval, deviceType);
                }
                else if (setValueType.Equals("workType"))
                {
                    // A setValue that contains "自动" selects SendTypeEnum.A1; any other value
                    // selects A2. GetChannelValueBy maps replies ending in "A1" back to "自动上传".
                    SendTypeEnum sendType = setValue.Contains("自动") ? SendTypeEnum.A1 : SendTypeEnum.A2;
                    command_send = CommandTextService.GetInstance().GetStr_SetWorkType(deviceIdHex, typeEnum, sendType);
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.SetWorkType, deviceType);
                }

                // The request succeeds only when SendIsEqualRecv accepts the sent command and the
                // reply as a pair. Any other outcome, including an exception, returns the retry
                // failure message.
                if (SendIsEqualRecv(command_send, recvMessage))
                {
                    ToJsonResultOk(context);
                }
                else
                {
                    ToJsonResultFail(context, "请求失败，请再试一次");
                }
            }
            catch (Exception e)
            {
                ToJsonResultFail(context,"请求失败，请再试一次");
            }
        }

        /// 获取通道和值
        public string GetChannelValueBy(HttpContext context, JObject jsonObj)
        {
            try
            {
                // The channel is parsed the same way as in SetChannelValue: the AC or DC kind plus
                // the last character as the number.
                PowerTypeEnum powerType = PowerTypeEnum.AC;
                int powerCount = 0;
                string frontChannel = GetParamVal(context, jsonObj, "channel");
                if (!string.IsNullOrEmpty(frontChannel))
                {
                    powerType = frontChannel.Contains("AC") ? PowerTypeEnum.AC : PowerTypeEnum.DC;
                    powerCount = UtilForParse.ToInt(frontChannel.Remove(0, frontChannel.Length - 1), 0);
                }
                string deviceKeyId = GetDeviceKeyId(context, jsonObj);
                string deviceIdHex = GetDeviceIdHex(context, jsonObj);
                string deviceType = GetParamVal(context, jsonObj, "deviceType");
                // If either the hex id or the type is missing, both are read from deviceRecord by
                // keyId, with no delete filter. A value that was sent is still replaced by the
                // stored one when the record is found.
                if (string.IsNullOrEmpty(deviceIdHex) || string.IsNullOrEmpty(deviceType))
                {
                    string sql = "select * from deviceRecord where keyId = '" + ToSqlValue(deviceKeyId) + "'";
                    DataTable dtTemp = SearchBySql(sql);
                    if (dtTemp != null && dtTemp.Rows.Count > 0)
                    {
                        deviceIdHex = GetColumnVal(dtTemp.Rows[0], "DeviceIdHex");
                        deviceType = GetColumnVal(dtTemp.Rows[0], "DeviceType");
                    }
                }
                string handleType = GetParamVal(context, jsonObj, "handleType");
                if (string.IsNullOrEmpty(deviceType))
                {
                    DataTable dtRecord = GetBaseRecordDT(deviceKeyId, deviceIdHex, deviceType, null);
                    deviceType = GetColumnVal(dtRecord.Rows[0], "DeviceType");
                }
                // An empty string returned from this method means failure. GetChannelValue reports
                // that as a retry failure.
                DeviceTypeEnum typeEnum = GetDeviceTypeEnum(deviceType);
                string recvValue = "";
                string command_send = "", recvMessage = "";
                string getValueType = GetParamVal(context, jsonObj, "getValueType");


                // Each getValueType sends one query command. workType returns a label directly,
                // CSQ, IMEI and ICCID return text, and the other types return a number built from
                // the reply bytes.
                if (getValueType.Equals("interval"))
                {
                    command_send = CommandTextService.GetInstance().GetStr_SearchPowerInterval(deviceIdHex, typeEnum, powerType, powerCount);
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.GetPowerInterval, deviceType);
                }
                else if (getValueType.Equals("time"))
                {
                    command_send = CommandTextService.GetInstance().GetStr_SearchPowerTime(deviceIdHex, typeEnum, powerType, powerCount);
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.GetPowerTime, deviceType);
                }
                else if (getValueType.Equals("statusInterval"))
                {
                    command_send = CommandTextService.GetInstance().GetStr_SearchAutoSendInterval(deviceIdHex, typeEnum);
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.GetAutoSendInterval, deviceType);
                }
                else if (getValueType.Equals("workType"))
                {
                    command_send = CommandTextService.GetInstance().GetStr_SearchWorkType(deviceIdHex, typeEnum);
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.GetWorkType, deviceType);
                    // A reply ending in "A1" gives "自动上传", one ending in "A2" gives "应答模式", and
                    // anything else gives an empty string, which is treated as failure.
                    if (recvMessage.EndsWith("A1"))
                    {
                        return "自动上传";
                    }
                    else if (recvMessage.EndsWith("A2"))
                    {
                        return "应答模式";
                    }

                    return "";
                }
                else if (getValueType.Equals("CSQ"))
                {
                    command_send = CommandTextService.GetInstance().GetStr_SearchCSQ();
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.GetCSQ, deviceType);
                }
                else if (getValueType.Equals("IMEI"))
                {
                    command_send = CommandTextService.GetInstance().GetStr_SearchIMEI();
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.GetIMEI, deviceType);
                }
                else if (getValueType.Equals("ICCID"))
                {
                    command_send = CommandTextService.GetInstance().GetStr_SearchICCID();
                    recvMessage = SocketService.GetInstance().SendMessageByIdHex(deviceIdHex, command_send, DeviceMessageType.GetICCID, deviceType);
                }

                if (string.IsNullOrEmpty(recvMessage))
                {
                    return "";
                }

                // These three replies are text rather than byte values, so GetSpecialData cuts the
                // value out of them.
                if (getValueType.Equals("CSQ") || getValueType.Equals("IMEI") || getValueType.Equals("ICCID"))
                {
                    return GetSpecialData(recvMessage);
                }

                // Joins the last two space-separated tokens of the reply and passes them to
                // UtilForParse16.To_10, returning its result as text. For example, a reply ending
                // "01 2C" passes "012C". A reply with fewer than two tokens throws, and the catch
                // returns an empty string.
                List<string> recvMessageList = UtilForList.ToList(recvMessage, " ");
                recvValue = UtilForParse16.To_10(recvMessageList[recvMessageList.Count - 2] + recvMessageList[recvMessageList.Count - 1]).ToString();
                return recvValue;
            }
            catch (Exception e)
            {
                return "";
            }
        }




        /// 获取通道和值
        public void GetChannelValue(HttpContext context, JObject jsonObj)
        {
            // Wraps GetChannelValueBy for HTTP. It sends only a second dictionary holding "value",
            // and an empty result becomes the retry failure message.
            string recvValue = GetChannelValueBy(context, jsonObj);
            if (string.IsNullOrEmpty(recvValue))
            {
                ToJsonResultFail(context, "请求失败，请再试一次");
                return;
            }

            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("value", recvValue.ToString());
            ToJsonResultDic(context, null, data);


        }

        /// 保存名称 
        public void SaveNameData(HttpContext context, JObject jsonObj)
        {
            try
            {
                // Renames the device in DeviceRecord, then stores the channel names in
                // devicenameex. One devicenameex row is kept per deviceKeyId.
                string deviceKeyId = GetDeviceKeyId(context, jsonObj);
                string deviceIdHex = GetDeviceIdHex(context, jsonObj);
                // 参数取值
                string deviceName = GetParamVal(context, jsonObj, "deviceName");

                string AC_OP1 = GetParamVal(context, jsonObj, "AC_OP1");
                string AC_OP2 = GetParamVal(context, jsonObj, "AC_OP2");
                string AC_OP3 = GetParamVal(context, jsonObj, "AC_OP3");
                string AC_OP4 = GetParamVal(context, jsonObj, "AC_OP4");

                string DC_CH1 = GetParamVal(context, jsonObj, "DC_CH1");
                string DC_CH2 = GetParamVal(context, jsonObj, "DC_CH2");
                string DC_CH3 = GetParamVal(context, jsonObj, "DC_CH3");
                string DC_CH4 = GetParamVal(context, jsonObj, "DC_CH4");
                string DC_CH5 = GetParamVal(context, jsonObj, "DC_CH5");
                string DC_CH6 = GetParamVal(context, jsonObj, "DC_CH6");
                string DC_CH7 = GetParamVal(context, jsonObj, "DC_CH7");
                string DC_CH8 = GetParamVal(context, jsonObj, "DC_CH8");

                sql = "update " + tableName + " set deviceName = '" + ToSqlValue(deviceName) + "' where keyId = '" + ToSqlValue(deviceKeyId) + "'";
                // This result is replaced by the devicenameex statement below, so the response
                // reflects only that second statement.
                result = ExecuteBySql(sql);

                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("DeviceKeyId", deviceKeyId);
                dic.Add("DeviceIdHex", deviceIdHex);
                dic.Add("AC_OP1", AC_OP1);
                dic.Add("AC_OP2", AC_OP2);
                dic.Add("AC_OP3", AC_OP3);
                dic.Add("AC_OP4", AC_OP4);
                dic.Add("DC_CH1", DC_CH1);
                dic.Add("DC_CH2", DC_CH2);
                dic.Add("DC_CH3", DC_CH3);
                dic.Add("DC_CH4", DC_CH4);
                dic.Add("DC_CH5", DC_CH5);
                dic.Add("DC_CH6", DC_CH6);
                dic.Add("DC_CH7", DC_CH7);
                dic.Add("DC_CH8", DC_CH8);

                sql = "select count(*) as count from devicenameex where deviceKeyId = '" + ToSqlValue(deviceKeyId) + "'";
                // If no devicenameex row exists for this device, one is inserted from the
                // dictionary. Otherwise every dictionary column, including any empty names, is
                // written over the existing row.
                int count = (int)ExecuteScalarIntBySql(sql);
                if (count == 0)
                {
                    sql = GetInsertSQLByDic(dic, "devicenameex");
                }
                else
                {
                    updateSetStr = GetUpdateSetStrByDic(dic);
                    sql = "update devicenameex set " + updateSetStr + " where deviceKeyId = '" + ToSqlValue(deviceKeyId) + "'";
                }
                result = ExecuteBySql(sql);
                ToJsonResultInt(context, result);
            }
            catch (Exception e)
            {
                ToJsonResultFail(context);
            }
        }


        /// 特殊数据过滤使用
        public string GetSpecialData(string recvMessage)
        {
            // Keeps the text after the first colon and before the first line break, with all
            // spaces removed. For example, "CSQ: 23,99\r\nOK" becomes "CSQ:23,99@@OK" and then
            // "23,99". If there is no colon, IndexOf returns -1, so nothing is removed from the
            // front.
            if (string.IsNullOrEmpty(recvMessage))
            {
                return "";
            }
            recvMessage = recvMessage.Replace("\r\n", "@@");
            recvMessage = recvMessage.Replace(" ", "");
            recvMessage = recvMessage.Remove(0, recvMessage.IndexOf(":")+1);
            // The check is > 0, so a line break directly after the colon leaves the whole
            // remaining text, including the "@@" marker.
            if (recvMessage.IndexOf("@@") > 0)
            {
                recvMessage = recvMessage.Substring(0, recvMessage.IndexOf("@@"));
            }
            return recvMessage;
        }

        /// 条码对应的设备记录是否存在
        public bool Exist(string barCode)
        {
            // Counts every record with this bar code, including records marked deleted.
            sql = "select count(*) from deviceRecord r where 1=1 and barCode = '" + ToSqlValue(barCode) + "'";
            result = (int)ExecuteScalarIntBySql(sql);
            return result > 0;
        }

        /// <summary>
        /// Looks up a heartbeat string in the cached DeviceStatic.dtDeviceRecord table. It returns
        /// true with the bar code of the first record whose bar code starts with "RPC" and contains
        /// the first seven characters. It returns false only when no such record exists.
        /// </summary>
        public bool ExistBy(string heartBreakStr, out string barCode)
        {
            barCode = "";
            try
            {
                // Only an 8-character input is looked up, so "12345678" is searched as "1234567".
                // Any other length returns true without a lookup and leaves barCode empty.
                if (heartBreakStr.Length == 8)
                {
                    heartBreakStr = heartBreakStr.Substring(0, 7);
                }
                else
                {
                    return true;
                }
                // An empty cache is reloaded through HeartBreakService before the search.
                if (DeviceStatic.dtDeviceRecord == null || DeviceStatic.dtDeviceRecord.Rows.Count == 0)
                {
                    UtilForLog.Insert("静态变量为空2222");
                    HeartBreakService.GetInstance().RefreshStaticDeviceDT();
                }
                DataRow[] rows = DeviceStatic.dtDeviceRecord.Select("barCode like '%" + heartBreakStr + "%' and barCode like 'RPC%'");
                if (rows == null || rows.Length == 0)
                {
                    UtilForLog.Insert("未找到设备：" + heartBreakStr);
                    return false;
                }
                barCode = GetColumnVal(rows[0], "barCode");
                return true;
            }
            catch (Exception e)
            {
                // An exception is logged and also returns true, so the caller treats it the same
                // as a found device.
                UtilForLog.Insert("ExistBy:" + e.ToString());
                return true;
            }
        }

        /// <summary>
        /// Builds and inserts a new DeviceRecord row from heartbeat data. It returns the
        /// ExecuteBySql result, or 0 for a null entity or when an exception is thrown.
        /// </summary>
        public int Insert(string barCode, DeviceHeartEntity entity, out string deviceIdHex, out string deviceType)
        {
            deviceIdHex = "";
            deviceType = "";
            try
            {
                string barCodeLast = "";
                if (entity == null)
                {
                    return 0;
                }
                if (string.IsNullOrEmpty(barCode))
                {
                    // Without a bar code, one is made as "RPC" plus the heartbeat info, so the
                    // last-character check below always has at least three characters to work
                    // with.
                    barCode = "RPC" + entity.heart_info;
                }
                barCodeLast = barCode.Substring(barCode.Length - 1);
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("DeviceId", entity.device_id);
                dic.Add("DeviceIdHex", entity.device_id_hex);
                dic.Add("DeviceType", entity.device_type);
                dic.Add("DeviceName", "设备");
                dic.Add("BarCode", barCode);
                dic.Add("IsDelete", "0");
                dic.Add("CreateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                // Sets default channel flags by device type, compared case-insensitively: A1
                // enables all four, A2 enables UI and DCin1, and A3 enables only DCin1. Other
                // types get no channel flags, and GetStatusListNew treats a missing flag as
                // enabled.
                if (!string.IsNullOrEmpty(entity.device_type) && entity.device_type.ToUpper() == "A1")
                {
                    dic.Add("SetUI", "Y");
                    dic.Add("SetUO", "Y");
                    dic.Add("SetDCin1", "Y");
                    dic.Add("SetDCin2", "Y");
                }
                else if (!string.IsNullOrEmpty(entity.device_type) && entity.device_type.ToUpper() == "A2")
                {
                    dic.Add("SetUI", "Y");
                    dic.Add("SetUO", "N");
                    dic.Add("SetDCin1", "Y");
                    dic.Add("SetDCin2", "N");
                }
                else if (!string.IsNullOrEmpty(entity.device_type) && entity.device_type.ToUpper() == "A3")
                {
                    dic.Add("SetUI", "N");
                    dic.Add("SetUO", "N");
                    dic.Add("SetDCin1", "Y");
                    dic.Add("SetDCin2", "N");
                }
                // A bar code ending in L, in either case, is stored without WiFi. Every other bar
                // code is stored with both LAN and WiFi enabled.
                if (!string.IsNullOrEmpty(barCodeLast) && barCodeLast.ToUpper() == "L")
                {
                    dic.Add("SetLan", "Y");
                    dic.Add("SetWifi", "N");
                }
                else
                {
                    dic.Add("SetLan", "Y");
                    dic.Add("SetWifi", "Y");
                }
                // The out values are set only here, so every early return leaves them empty.
                deviceIdHex = entity.device_id_hex;
                deviceType = entity.device_type;
                sql = GetInsertSQLByDic(dic, tableName);
                return ExecuteBySql(sql);
            }
            catch (Exception e)
            {
                return 0;
            }
        }

        /// <summary>
        /// Adds the "RPC" prefix to the heartbeat text, turns it into a heartbeat entity, and
        /// inserts it. The out values from Insert are not used here.
        /// </summary>
        public int InsertByHeartInfo(string hearBreakStr)
        {
            if (string.IsNullOrEmpty(hearBreakStr))
            {
                return 0;
            }
            string barCode = "RPC" + hearBreakStr;
            DeviceHeartEntity entity = HeartBreakService.GetInstance().ToHeartEntityByBarCode(barCode);
            string deviceIdHex = "";
            string deviceType = "";
            return Insert(barCode, entity, out deviceIdHex, out deviceType);
        }
        /// <summary>
        /// Builds the filter with isAllDevice true, so deleted records are included. Results are
        /// ordered by record creation time and the elapsed times are logged.
        /// </summary>
        public DataTable GetBaseRecordDT(string deviceKeyId, string deviceIdHex, string deviceType, string searchText)
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();
            string whereStr = GetWhereStr(deviceKeyId, deviceIdHex, null, null, searchText, null, null,true, deviceType);
            sql = "select * from deviceRecord r where " + whereStr + " order by r.createTime";
            watch.Stop();
            UtilForLog.InsertMiniLog("加载列表，耗时AAAAAA：" + watch.ElapsedMilliseconds.ToString(), "C");
            watch.Restart();

            DataTable dt = SearchBySql(sql);
            watch.Stop();
            UtilForLog.InsertMiniLog("加载列表，耗时BBBB SQL：" + sql, "C");
            UtilForLog.InsertMiniLog("加载列表，耗时BBBB：" + watch.ElapsedMilliseconds.ToString(), "C");
            return dt;
        }

        /// <summary>
        /// Returns records left-joined to their bindings along with CanSet and UserId. whereStr
        /// must be a valid condition on aliases r and b.
        /// </summary>
        public DataTable GetBindRecordDT(string whereStr, string bindUserId, string topCount)
        {
            // The user filter sits in the join condition, not the WHERE clause. A record with no
            // binding for that user is therefore still returned, with empty binding columns,
            // unless whereStr filters on b.
            string whereStr2 = string.IsNullOrEmpty(bindUserId)
                                        ? ""
                                        : " and b.UserId = '" + ToSqlValue(bindUserId) + "'";
            string top = "";
            if (!string.IsNullOrEmpty(topCount))
            {
                // int.Parse throws on a non-numeric topCount, and an empty topCount means no row
                // limit.
                int count = int.Parse(topCount);
                top = string.Format(" top {0}", count);
            }
            string sql = "select " + top + " r.*,b.CanSet,b.UserId from deviceRecord r \r\n"
                            + "left join deviceBind b on r.keyId = b.deviceKeyId " + whereStr2 + " where " + whereStr + " order by b.createTime";
            DataTable dt = SearchBySql(sql);
            return dt;
        }

        /// <summary>
        /// Starting from "1=1" lets every optional clause begin with " and". Each non-empty
        /// argument adds one escaped condition. When isAllDevice is false, only rows with IsDelete
        /// '0' or null are kept.
        /// </summary>
        public string GetWhereStr(string deviceKeyId, string deviceIdHex = "", string deviceId = "", string barCode = "", string searchText = "", string checkBind = "", string userId = "", bool isAllDevice = false, string deviceType = "")
        {
            string whereStr = "1=1";
            if(!isAllDevice)
            {
                whereStr += " and ( r.IsDelete = '0' or r.IsDelete is null )";
            }

            if (!string.IsNullOrEmpty(deviceKeyId))
            {
                whereStr = whereStr + " and r.KeyId = '" + ToSqlValue(deviceKeyId) + "'";
            }
            if (!string.IsNullOrEmpty(deviceIdHex))
            {
                // The hex id is matched in both its lower-case and upper-case forms.
                whereStr = whereStr + " and ( r.DeviceIdHex = '" + ToSqlValue(deviceIdHex.ToLower()) + "' or r.DeviceIdHex = '" + ToSqlValue(deviceIdHex.ToUpper()) + "' )";
            }
            if (!string.IsNullOrEmpty(deviceId))
            {
                whereStr = whereStr + " and r.DeviceId = '" + ToSqlValue(deviceId) + "'";
            }
            if (!string.IsNullOrEmpty(barCode))
            {
                whereStr = whereStr + " and r.BarCode = '" + ToSqlValue(barCode) + "'";
            }
            if (!string.IsNullOrEmpty(deviceType))
            {
                whereStr = whereStr + " and r.DeviceType = '" + ToSqlValue(deviceType) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                // The search text is matched as a substring of the device id, the bar code or the
                // device name.
                whereStr = whereStr + " and (  r.DeviceId like '%" + ToSqlValue(searchText) + "%' or r.BarCode like '%" + ToSqlValue(searchText) + "%' or r.DeviceName like '%" + ToSqlValue(searchText) + "%' )";
            }
            // The binding filter is added only for "true" or "Y" together with a non-empty userId.
            // It refers to alias b, so it fits only queries that join deviceBind as b, such as
            // GetBindRecordDT.
            if (!string.IsNullOrEmpty(checkBind))
            {
                if(checkBind.Equals("true") || checkBind.Equals("Y"))
                {
                    if (!string.IsNullOrEmpty(userId))
                    {
                        whereStr = whereStr + " and b.UserId = '" + ToSqlValue(userId) + "'";
                    }
                }
            }
            return whereStr;
        }

        /// <summary>
        /// Reads the record filters from the request, with the binding check applied to
        /// targetUserId or, if that is missing, to the requesting user. Deleted records are always
        /// excluded.
        /// </summary>
        public string GetWhereStr(HttpContext context, JObject jsonObj)
        {
            string userId = GetUserId(context, jsonObj);
            string targetUserId = GetParamVal(context, jsonObj, "targetUserId");
            if (string.IsNullOrEmpty(targetUserId))
            {
                targetUserId = userId;
            }

            //必传
            string deviceKeyId = GetParamVal(context, jsonObj, "deviceKeyId");
            string deviceIdHex = GetParamVal(context, jsonObj, "deviceIdHex");
            string deviceType = GetParamVal(context, jsonObj, "deviceType");
            string deviceId = GetParamVal(context, jsonObj, "deviceId");
            string barCode = GetParamVal(context, jsonObj, "barCode");
            string searchText = GetParamVal(context, jsonObj, "searchText");
            string checkBind = GetParamVal(context, jsonObj, "checkBind");
            return GetWhereStr(deviceKeyId, deviceIdHex, deviceId, barCode, searchText, checkBind, targetUserId,false, deviceType);
        }

        /// <summary>
        /// Works out each channel from its Set flag and reading, then the device status from the
        /// enabled channels, LAN and WiFi. For example, SetUI "Y" with a UI reading of 80 gives UI
        /// "N" and device "N". SetUI "N" with the same reading gives UI "N" but leaves the device
        /// at "Y".
        /// </summary>
        public List<string> GetStatusListNew(string strSetLan, string strSetWifi, string lanStatus, string wifiStatus, string strSetUI, string strSetUO, string strSetDCin1, string strSetDCin2, double dtuivalue, double dtuovalue, double dtdcin1value, double dtdcin2value, string barCode)
        {
            string uiStatus = "N";
            string uoStatus = "N";
            string dcin1Status = "N";
            string dcin2Status = "N";
            string deviceYesNo = "Y";

            //条码以 L 结尾的设备没有WIFI
            if (barCode.EndsWith("L"))
            {
                strSetWifi = "N";
            }

            // UI and UO count as "Y" at 100 or more, and DCin1 and DCin2 at 9 or more. An empty
            // flag counts as enabled, and a disabled channel stays "N".
            if (string.IsNullOrEmpty(strSetUI) || strSetUI == "Y")
            {
                if(dtuivalue >= 100)
                {
                    uiStatus = "Y";
                }
            }
            if (string.IsNullOrEmpty(strSetUO) || strSetUO == "Y")
            {
                if (dtuovalue >= 100)
                {
                    uoStatus = "Y";
                }
            }
            if (string.IsNullOrEmpty(strSetDCin1) || strSetDCin1 == "Y")
            {
                if (dtdcin1value >= 9)
                {
                    dcin1Status = "Y";
                }
            }
            if (string.IsNullOrEmpty(strSetDCin2) || strSetDCin2 == "Y")
            {
                if (dtdcin2value >= 9)
                {
                    dcin2Status = "Y";
                }
            }
            // LAN or WiFi set to exactly "N" is reported as "Y", unlike the power channels, which
            // stay "N" when disabled.
            if (!string.IsNullOrEmpty(strSetLan) && strSetLan == "N")
            {
                lanStatus = "Y";
            }
            if (!string.IsNullOrEmpty(strSetWifi) && strSetWifi == "N")
            {
                wifiStatus = "Y";
            }
            // Only enabled power channels can turn the device to "N".
            if (string.IsNullOrEmpty(strSetUI) || strSetUI == "Y")
            {
                if (uiStatus == "N")
                {
                    deviceYesNo = "N";
                }
            }
            if (string.IsNullOrEmpty(strSetUO) || strSetUO == "Y")
            {
                if (uoStatus == "N")
                {
                    deviceYesNo = "N";
                }
            }
            if (string.IsNullOrEmpty(strSetDCin1) || strSetDCin1 == "Y")
            {
                if (dcin1Status == "N")
                {
                    deviceYesNo = "N";
                }
            }
            if (string.IsNullOrEmpty(strSetDCin2) || strSetDCin2 == "Y")
            {
                if (dcin2Status == "N")
                {
                    deviceYesNo = "N";
                }
            }

            // LAN and WiFi affect the device only when their flag is exactly "Y". An empty flag
            // leaves them out of the device status.
            if (!string.IsNullOrEmpty(strSetLan) && strSetLan == "Y")
            {
                if (lanStatus == "N")
                {
                    deviceYesNo = "N";
                }
            }
            if (!string.IsNullOrEmpty(strSetWifi) && strSetWifi == "Y")
            {
                if (wifiStatus == "N")
                {
                    deviceYesNo = "N";
                }
            }
            return new List<string> { deviceYesNo, uiStatus, uoStatus, dcin1Status, dcin2Status, lanStatus, wifiStatus };
        }
    }
}
