/*
 * Handles HTTP requests about which users are bound to which devices and whether a binding may
 * change device settings, kept in the CanSet column of DeviceBind rows. ScanCode resolves a
 * scanned barcode to a deviceRecord row (an admin can create it through DeviceRecordService), then
 * creates or checks the caller's binding. AskForOperate marks a binding 'wait', logs a deviceApply
 * row and posts an 'apply' message; HandleApply later writes the reviewer's answer into both
 * DeviceBind and deviceApply and posts an 'applyResult' message. Every handler reuses the
 * instance's sql, dt and result members, overwriting them before use, and writes its answer as
 * JSON to the HttpContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using RENBEDOR.Service.WELREDEX;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System.Web;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.CommonAshx;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 设备绑定
    /// </summary>
    public class DeviceBindService : DeviceBaseService
    {
        /// <summary>
        /// Table used by the permission handlers below; ScanCode and HandleApply spell the
        /// DeviceBind table name out in their own SQL, so a rename has to touch those statements as
        /// well.
        /// </summary>
        private string tableName = "DeviceBind";

        private static DeviceBindService instance;
        /// <summary>
        /// Creates the single instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static DeviceBindService GetInstance()
        {
            if (instance == null)
            {
                instance = new DeviceBindService();
            }
            return instance;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; a null input comes back as null.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 扫描条形码
        /// <summary>
        /// 扫描条形码
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void ScanCode(HttpContext context, JObject jsonObj)
        {
            // Any exception in the steps below ends in the generic failure reply at the catch, so
            // the client never sees a partial result.
            try
            {
                //{"BarCode":"RPC_2002 00002","DeviceIdHex":"","DeviceKeyId":"","DeviceType":"","Leave":"1"}
                string barCode = GetDeviceBarCode(context, jsonObj);
                if(string.IsNullOrEmpty(barCode))
                {
                    ToJsonResultFail(context, "条形码为空");
                    return;
                }
                // Only a barcode of exactly 11 characters goes on; a 10- or 12-character code gets
                // the same "invalid" reply as one with no heartbeat record.
                if(barCode.Length != 11)
                {
                    ToJsonResultFail(context, "条形码无效");
                    return;
                }
                // The heartbeat entity's heart_info, not the scanned barcode itself, is the key
                // used to find the device row below.
                DeviceHeartEntity heartEntity = HeartBreakService.GetInstance().ToHeartEntityByBarCode(barCode);
                if(heartEntity == null)
                {
                    ToJsonResultFail(context, "条形码无效");
                    return;
                }

                // Matches device rows whose barCode contains heart_info and starts with RPC; when
                // several match, only the first row the database returns is used.
                sql = "select * from deviceRecord where barCode like '%" + EscapeSql(heartEntity.heart_info) + "%' and barCode like 'RPC%'";
                DataTable dt = SearchBySql(sql);

                BaseUserEntity userEntity = GetUserEntity(context, jsonObj);

                string deviceKeyId = "";
                string deviceIdHex = "";
                string IsDelete = "";
                string deviceType = "";
                int result = 0;
                // With no matching device row, a non-admin is refused, while an admin registers
                // the device and receives its hex id and type through the out parameters.
                if (dt == null || dt.Rows.Count == 0)
                {
                    if (!userEntity.IsAdmin)
                    {
                        ToJsonResultFail(context, "系统内不存在该设备");
                        return;
                    }
                    else
                    {
                        // The integer returned by Insert is used directly as the device key id for
                        // the binding lookup and for the reply.
                        result = DeviceRecordService.GetInstance().Insert(barCode, heartEntity, out deviceIdHex, out deviceType);
                        deviceKeyId = result.ToString();
                    }
                }
                else
                {
                    deviceKeyId = GetColumnVal(dt.Rows[0], "KeyId");
                    deviceIdHex = GetColumnVal(dt.Rows[0], "DeviceIdHex");
                    deviceType = GetColumnVal(dt.Rows[0], "DeviceType");
                    IsDelete = GetColumnVal(dt.Rows[0], "IsDelete");

                    // When the row found through heart_info holds a different barcode, every row
                    // whose barCode contains heart_info is set to the scanned code; this update
                    // has no RPC filter.
                    if (!GetColumnVal(dt.Rows[0], "BarCode").Equals(barCode))
                    {
                        sql = "update deviceRecord set barCode = '" + EscapeSql(barCode) + "' where barCode like '%" + EscapeSql(heartEntity.heart_info) + "%'";
                        ExecuteBySql(sql);
                    }

                    // This check runs after the barcode update, so a disabled device still has its
                    // stored barcode rewritten before the refusal.
                    if (IsDelete.Equals("1"))
                    {
                        ToJsonResultFail(context, "该设备已被禁用");
                        return;
                    }
                }

                
                DataTable dtBind;
                // Newest binding first; only that first row's CanSet is checked when the user has
                // more than one binding for the device.
                sql = string.Format("select * from DeviceBind where userId = '{0}' and deviceKeyId = '{1}' order by createTime desc", userEntity.UserId, EscapeSql(deviceKeyId));
                dtBind = SearchBySql(sql);

                // On the first scan a binding is always stored, 'Y' for admins and 'N' for others,
                // and a non-admin is then refused; that saved row is what AskForOperate later
                // updates to 'wait'.
                if (dtBind == null || dtBind.Rows.Count == 0)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("userId", userEntity.UserId.ToString());
                    dic.Add("deviceKeyId", deviceKeyId.ToString());
                    dic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                    dic.Add("canSet", userEntity.IsAdmin ? "Y" : "N");

                    sql = GetInsertSQLByDic(dic, "DeviceBind");
                    this.result = ExecuteBySql(sql);

                    if (!userEntity.IsAdmin)
                    {
                        ToJsonResultFail(context, "无权查看设备，请先申请授权");
                        return;
                    }
                }
                else
                {
                    // A non-admin passes only when CanSet is exactly 'Y'; 'N', 'wait' or an empty
                    // value are refused, and admins pass whatever the value.
                    string CanSet = GetColumnVal(dtBind.Rows[0], "CanSet");
                    if (!userEntity.IsAdmin)
                    {
                        if (string.IsNullOrEmpty(CanSet) || !CanSet.Equals("Y"))
                        {
                            ToJsonResultFail(context, "无权查看设备，请先申请授权");
                            return;
                        }
                    }
                }

                #region 返回
                // The reply carries only the device key, hex id and type gathered above; the
                // binding itself is not returned.
                Dictionary<string, string> dicResult = new Dictionary<string, string>();
                dicResult.Add("deviceKeyId", deviceKeyId);
                dicResult.Add("deviceIdHex", deviceIdHex);
                dicResult.Add("deviceType", deviceType);
                ToJsonResultDic(context, null, dicResult);
                #endregion
            }
            catch (Exception ex)
            {
                ToJsonResultFail(context);
            }
        }
        #endregion

        #region 根据设备ID 获取最新的设置权限
        /// <summary>
        /// 根据设备ID 获取最新的设置权限
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetLatestCanSet(HttpContext context, JObject jsonObj)
        {
            string deviceId = GetDeviceId(context, jsonObj);
            string deviceIdHex = GetDeviceIdHex(context, jsonObj);
            string deviceKeyId = GetDeviceKeyId(context, jsonObj);
            string deviceType = GetDeviceType(context, jsonObj);
            string userId = GetUserId(context, jsonObj);

            // Reads the binding's CanSet; with no matching row the reply carries canSet as an
            // empty string.
            sql = "select CanSet from " + tableName + " where userId = '" + EscapeSql(userId) + "' and deviceKeyId = '" + EscapeSql(deviceKeyId) + "'";
            dt = SearchBySql(sql);
            string canSet = "";
            if (dt != null && dt.Rows.Count > 0)
            {
                canSet = GetColumnVal(dt.Rows[0], "canSet");
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("canSet", canSet);

            ToJsonResultDic(context, null, dic);
        }

        /// <summary>
        /// 移除绑定
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveBind(HttpContext context, JObject jsonObj)
        {
            string deviceId = GetDeviceId(context, jsonObj);
            string deviceIdHex = GetDeviceIdHex(context, jsonObj);
            string deviceKeyId = GetDeviceKeyId(context, jsonObj);

            // The binding deleted belongs to the targetUserId in the request, not to the caller.
            string userId = GetParamVal(context, jsonObj, "targetUserId");

            sql = "delete from " + tableName + " where userId = '" + EscapeSql(userId) + "' and deviceKeyId = '" + EscapeSql(deviceKeyId) + "'";
            result = ExecuteBySql(sql);
            // The result of ExecuteBySql is passed back unchanged as the reply's integer.
            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 取消绑定
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void CancelBind(HttpContext context, JObject jsonObj)
        {
            // Without a targetUserId the request fails before any SQL runs.
            string userId = GetParamVal(context, jsonObj, "targetUserId");
            if(string.IsNullOrEmpty(userId))
            {
                ToJsonResultFail(context);
                return;
            }

            // No device filter here: CanSet becomes 'N' on every binding of that user, and the
            // rows themselves are kept.
            sql = "update " + tableName + " set CanSet = 'N' where userId = '" + EscapeSql(userId) + "'";
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 申请某个设备的操作权限
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void AskForOperate(HttpContext context, JObject jsonObj)
        {
            BaseUserEntity userEntity = GetUserEntity(context, jsonObj);

            string userId = GetUserId(context, jsonObj);
            string deviceKeyId = GetDeviceKeyId(context, jsonObj);
            string nowTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // If the user has no binding for this device, nothing is updated, result stays 0, and
            // no application or message is written.
            sql = "update " + tableName + " set CanSet = 'wait' where userId = '" + EscapeSql(userId) + "' and deviceKeyId = '" + EscapeSql(deviceKeyId) + "'";
            result = ExecuteBySql(sql);

            if(result > 0)
            {
                //更新成功再插入
                Dictionary<string, string> dicApply = new Dictionary<string, string>();
                // The deviceApply row starts as 'wait'; HandleApply's fallback update finds it
                // again by userId, deviceKeyId and canSet = 'wait'.
                dicApply.Add("userId", userId);
                dicApply.Add("deviceKeyId", deviceKeyId);
                dicApply.Add("createTime", nowTime);
                dicApply.Add("canSet", "wait");

                sql = GetInsertSQLByDic(dicApply, "deviceApply");
                ExecuteBySql(sql);

                //插入一条消息
                DeviceMessageEntity messageEntity = new DeviceMessageEntity();
                // The caller is both the applicant and the creator of this message.
                messageEntity.ApplyUserId = userId;
                messageEntity.CreateUserId = userId;
                messageEntity.DeviceKeyId = deviceKeyId;
                messageEntity.MessageType = "apply";
                messageEntity.MessageContent = "申请操作设备";
                DeviceMessageService.GetInstance().InsertMessage(messageEntity);
            }

            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 查看操作日志，日志的数量可以增加获取数量的接口来实现
        /// 此处过滤掉在deviceRecord中不存在的日志，因为这种情况是设备被硬性删除所致，该用户不应能够看到
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetApplyLog(HttpContext context, JObject jsonObj)
        {
            string userId = GetUserId(context, jsonObj);

            // Returns at most the 50 newest applications with the device's columns, the
            // application's createTime as ApplyTime, and its CanSet and Remark.
            sql = "select top 50 r.*,a.createTime as ApplyTime,a.CanSet,a.Remark from deviceApply a \r\n                left join deviceRecord r on a.deviceKeyId = r.keyId \r\n                where userId = '" + EscapeSql(userId) + "' and a.deviceKeyId in (select keyId from deviceRecord) order by a.createTime desc ";
            dt = SearchBySql(sql);
            ToJsonResultDt(context, dt);
        }

        /// <summary>
        /// 处理申请
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void HandleApply(HttpContext context, JObject jsonObj)
        {
            // The applicant comes from the 'userId' parameter, while the reply is recorded under
            // the value GetUserId returns.
            string userId = GetParamVal(context, jsonObj, "userId");
            string deviceKeyId = GetDeviceKeyId(context, jsonObj);
            string applyKeyId = GetParamVal(context, jsonObj,"applyKeyId");

            string remark = GetParamVal(context,jsonObj, "remark");

            string replyUserId = GetUserId(context, jsonObj);
            string canSet = GetParamVal(context, jsonObj, "canSet");

            // Only the exact value 'Y' is worded as approval in the message text; e.g. 'N' or
            // 'wait' get the rejection wording, while the raw canSet value is what gets stored.
            string statusStr = canSet.Equals("Y") ? "同意" : "驳回";

            string onlyUpdate = GetParamVal(context, jsonObj, "onlyUpdate");

            // The binding is updated first; the deviceApply row and the message are written only
            // when this update reports a positive result.
            sql = "update devicebind set CanSet = '" + EscapeSql(canSet) + "' where userId = '" + EscapeSql(userId) + "' and deviceKeyId = '" + EscapeSql(deviceKeyId) + "'";
            result = ExecuteBySql(sql);
            if (result > 0)
            {
                // With applyKeyId only that application is answered; without it every application
                // of this user and device still marked 'wait' gets the same answer.
                if (!string.IsNullOrEmpty(applyKeyId))
                {
                    sql = "update deviceApply set canSet = '" + EscapeSql(canSet) + "',remark = '" + EscapeSql(remark) + "',replyUserId = '" + EscapeSql(replyUserId) + "',replyTime = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where keyId = '" + EscapeSql(applyKeyId) + "'";
                }
                else
                {
                    sql = "update deviceApply set canSet = '" + EscapeSql(canSet) + "',remark = '" + EscapeSql(remark) + "',replyUserId = '" + EscapeSql(replyUserId) + "',replyTime = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where userId = '" + EscapeSql(userId) + "' and deviceKeyId = '" + EscapeSql(deviceKeyId) + "' and canSet = 'wait'";
                }

                
                ExecuteBySql(sql);

                // A missing onlyUpdate or 'N' posts the result message; any other value, such as
                // 'Y', updates silently.
                if (string.IsNullOrEmpty(onlyUpdate)  || onlyUpdate.Equals("N"))
                {
                    //插入一条消息
                    DeviceMessageEntity messageEntity = new DeviceMessageEntity();
                    messageEntity.ApplyUserId = userId;
                    // Re-reads the same value already held in replyUserId.
                    messageEntity.CreateUserId = GetUserId(context, jsonObj);
                    messageEntity.DeviceKeyId = deviceKeyId;
                    messageEntity.MessageType = "applyResult";
                    messageEntity.MessageContent = "[ " + statusStr + " ]操作设备申请";
                    DeviceMessageService.GetInstance().InsertMessage(messageEntity);
                }
            }

            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 获取授权列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetApplyList(HttpContext context, JObject jsonObj)
        {
            // Base filter: pending applications whose user and device are not deleted; since these
            // WHERE tests need u and r values of '0', rows with no matching user or device drop
            // out despite the left joins.
            string onlyApply = "1=1 and b.canSet = 'wait' and u.isDelete = '0' and r.isDelete = '0'";
            // The search text is escaped once and then placed into six LIKE patterns, so a term
            // matches if it appears in the name, mobile, department, device name, device id or
            // device type.
            string searchText = EscapeSql(GetParamVal(context,jsonObj, "searchText"));
            if (!string.IsNullOrEmpty(searchText))
            {
                onlyApply += " and ( u.TrueName like '%" + searchText + "%' or u.Mobile like '%"+searchText+"%' or d.DepartmentName like '%"+searchText+"%' \r\n                            or r.DeviceName like '%"+searchText+"%' or r.DeviceId like '%"+searchText+"%' or r.DeviceType like '%"+searchText+"%' )" ;
            }
            
            // Newest applications first, with no row limit, unlike the 50-row cap in GetApplyLog.
            sql = "select b.*,u.TrueName,u.Mobile,d.DepartmentName,r.DeviceId,r.DeviceType,r.DeviceName,r.BarCode from deviceapply b\r\n                    left join sysuser u on b.UserId = u.keyId\r\n                    left join sysDepartment d on u.DepartmentId = d.KeyId\r\n                    left join devicerecord r on r.keyId = b.DeviceKeyId\r\n                    where " + onlyApply + " order by b.CreateTime desc";

            
            dt = SearchBySql(sql);
            ToJsonResultDt(context, dt);
        }
        #endregion
    }
}
