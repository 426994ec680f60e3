/*
 * Exposes device operations (records, login, users, binding, operation applications, channel
 * values, system info and departments) as public methods that each take the request context and a
 * parsed JSON body. Nearly every method passes both arguments unchanged to the object returned by
 * a service's GetInstance(). Parameter reading and response writing therefore happen inside those
 * services, since nothing here touches the response. EditSetValue is the only method with its own
 * logic: it builds an update against deviceRecord, runs it and returns the affected row count as
 * JSON. CheckPrivateToken is overridden to return false.
 */
using System;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.WELREDEX;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Core.Common;
using RENBEDOR.Service.GalnoVia;

namespace WebApi_Ashx {
    /// <summary>
    /// 设备操作接口类
    /// </summary>
    public class DeviceHandler : BaseHandler {
        /// <summary>
        /// 重写方法，自己处理私钥
        /// </summary>
        /// <returns></returns>
        public override bool CheckPrivateToken() {
            // Unconditionally false for this handler, so BaseHandler never gets true from this
            // override whatever it does with the result.
            return false;
        }

        /// <summary>
        /// 主操作台获取设备记录列表
        /// </summary>
        /// <param name="context">请求上下文</param>
        /// <param name="jsonObj">json对象</param>
        public void GetDeviceRecordList(HttpContext context, JObject jsonObj) {
            // Like the forwarding methods below, this adds no validation or transformation; the
            // called service receives exactly what the handler received.
            DeviceRecordService.GetInstance().GetDeviceRecordList(context, jsonObj);
        }
        public void GetWeiXinOpenId(HttpContext context, JObject jsonObj) {
            DeviceLoginService.GetInstance().GetWeiXinOpenId(context, jsonObj);
        }
        public void CheckLogin(HttpContext context, JObject jsonObj) {
            DeviceLoginService.GetInstance().CheckLogin(context, jsonObj);
        }
        public void GetUserList(HttpContext context, JObject jsonObj) {
            DeviceUserService.GetInstance().GetUserList(context, jsonObj);
        }
        public void UpdateUser(HttpContext context, JObject jsonObj) {
            DeviceUserService.GetInstance().UpdateUser(context, jsonObj);
        }
        public void UpdateUserPassword(HttpContext context, JObject jsonObj) {
            DeviceUserService.GetInstance().UpdateUserPassword(context, jsonObj);
        }

        //绑定设备
        public void BindDevice(HttpContext context, JObject jsonObj) {
            // BindDevice and ScanCode both call the same DeviceBindService.ScanCode, so the two
            // request names behave identically and a change to that service affects both.
            DeviceBindService.GetInstance().ScanCode(context, jsonObj);
        }
        public void ScanCode(HttpContext context, JObject jsonObj) {
            DeviceBindService.GetInstance().ScanCode(context, jsonObj);
        }
        public void RemoveBind(HttpContext context, JObject jsonObj) {
            DeviceBindService.GetInstance().RemoveBind(context, jsonObj);
        }
        public void GetLatestCanSet(HttpContext context, JObject jsonObj) {
            DeviceBindService.GetInstance().GetLatestCanSet(context, jsonObj);
        }
        public void CancelBind(HttpContext context, JObject jsonObj) {
            DeviceBindService.GetInstance().CancelBind(context, jsonObj);
        }

        ///刷新状态
        public void SearchStatus(HttpContext context, JObject jsonObj) {
            // DeviceWinServiceHandler exposes the same DeviceRecordService.SearchStatus, so a
            // change to that service method reaches both handlers.
            DeviceRecordService.GetInstance().SearchStatus(context, jsonObj);
        }

        /// <summary>
        /// 处理通道值
        /// </summary>
        /// <param name="context">请求上下文</param>
        /// <param name="jsonObj">json对象</param>
        public void HandleChannel(HttpContext context, JObject jsonObj) {
            // HandleChannel and SetChannelValue both reach DeviceRecordService.SetChannelValue, so
            // the two names share one behavior.
            DeviceRecordService.GetInstance().SetChannelValue(context, jsonObj);
        }
        /// <summary>
        /// 设置通道值
        /// </summary>
        /// <param name="context">请求上下文</param>
        /// <param name="jsonObj">json对象</param>
        public void SetChannelValue(HttpContext context, JObject jsonObj) {
            DeviceRecordService.GetInstance().SetChannelValue(context, jsonObj);
        }
        /// <summary>
        /// 获取通道的值
        /// </summary>
        /// <param name="context">请求上下文</param>
        /// <param name="jsonObj">json对象</param>
        public void GetChannelValue(HttpContext context, JObject jsonObj) {
            // GetChannelValue is also exposed by DeviceWinServiceHandler through the same service
            // call.
            DeviceRecordService.GetInstance().GetChannelValue(context, jsonObj);
        }

        /// <summary>
        /// 直接保存名称接口
        /// </summary>
        /// <param name="context">请求上下文</param>
        /// <param name="jsonObj">json对象</param>
        public void SaveNameData(HttpContext context, JObject jsonObj) {
            DeviceRecordService.GetInstance().SaveNameData(context, jsonObj);
        }
        /// <summary>
        /// 发起操作申请
        /// </summary>
        /// <param name="context">请求上下文</param>
        /// <param name="jsonObj">json对象</param>
        public void AskForOperate(HttpContext context, JObject jsonObj) {
            // AskForOperate, GetApplyList, HandleApply and GetApplyLog all live on
            // DeviceBindService, alongside the binding calls above.
            DeviceBindService.GetInstance().AskForOperate(context, jsonObj);
        }

        /// <summary>
        /// 获取申请列表
        /// </summary>
        /// <param name="context">请求上下文</param>
        /// <param name="jsonObj">json对象</param>

        public void GetApplyList(HttpContext context, JObject jsonObj) {
            DeviceBindService.GetInstance().GetApplyList(context, jsonObj);
        }
        /// <summary>
        /// 处理操作申请
        /// </summary>
        /// <param name="context">请求上下文</param>
        /// <param name="jsonObj">json对象</param>
        public void HandleApply(HttpContext context, JObject jsonObj) {
            DeviceBindService.GetInstance().HandleApply(context, jsonObj);
        }
        /// <summary>
        /// 记录假删除记录
        /// </summary>
        /// <param name="context">请求上下文</param>
        /// <param name="jsonObj">json对象</param>
        public void UpdateRecordIsDelete(HttpContext context, JObject jsonObj) {
            DeviceRecordService.GetInstance().UpdateRecordIsDelete(context, jsonObj);
        }
        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="context">请求上下文</param>
        /// <param name="jsonObj">json对象</param>
        public void DeleteDevice(HttpContext context, JObject jsonObj) {
            DeviceRecordService.GetInstance().DeleteDevice(context, jsonObj);
        }

        /// <summary>
        /// User state changes and deletion go to DeviceUserService, the same service behind
        /// GetUserList, UpdateUser and UpdateUserPassword.
        /// </summary>
        public void UpdateUserState(HttpContext context, JObject jsonObj) {
            DeviceUserService.GetInstance().UpdateUserState(context, jsonObj);
        }
        public void DeleteUser(HttpContext context, JObject jsonObj) {
            DeviceUserService.GetInstance().DeleteUser(context, jsonObj);
        }

        /// <summary>
        /// System info, notice, feedback and count requests all go to DeviceElseService, with each
        /// Update method paired with a Get method on that service.
        /// </summary>
        public void UpdateSysInfo(HttpContext context, JObject jsonObj) {
            DeviceElseService.GetInstance().UpdateSysInfo(context, jsonObj);
        }

        public void GetSysInfo(HttpContext context, JObject jsonObj) {
            DeviceElseService.GetInstance().GetSysInfo(context, jsonObj);
        }

        public void UpdateSysNotice(HttpContext context, JObject jsonObj) {
            DeviceElseService.GetInstance().UpdateSysNotice(context, jsonObj);
        }

        public void GetSysNotice(HttpContext context, JObject jsonObj) {
            DeviceElseService.GetInstance().GetSysNotice(context, jsonObj);
        }

        public void UpdateSysFeedback(HttpContext context, JObject jsonObj) {
            DeviceElseService.GetInstance().UpdateSysFeedback(context, jsonObj);
        }

        public void GetSysFeedBack(HttpContext context, JObject jsonObj) {
            DeviceElseService.GetInstance().GetSysFeedBack(context, jsonObj);
        }

        public void GetApplyLog(HttpContext context, JObject jsonObj) {
            DeviceBindService.GetInstance().GetApplyLog(context, jsonObj);
        }

        public void GetCountData(HttpContext context, JObject jsonObj) {
            DeviceElseService.GetInstance().GetCountData(context, jsonObj);
        }




        /// <summary>
        /// Department insert, update, removal and listing are all handled by
        /// DeviceDepartmentService.
        /// </summary>
        public void InsertDep(HttpContext context, JObject jsonObj) {
            DeviceDepartmentService.GetInstance().InsertDep(context, jsonObj);
        }
        public void UpdateDep(HttpContext context, JObject jsonObj) {
            DeviceDepartmentService.GetInstance().UpdateDep(context, jsonObj);
        }
        public void RemoveDep(HttpContext context, JObject jsonObj) {
            DeviceDepartmentService.GetInstance().RemoveDep(context, jsonObj);
        }
        public void GetDepList(HttpContext context, JObject jsonObj) {
            DeviceDepartmentService.GetInstance().GetDepList(context, jsonObj);
        }

        /// <summary>
        /// Updates one setting column of a single deviceRecord row. typeStr chooses the column,
        /// typeVal is the new value and deviceKeyId selects the row by keyID.
        /// </summary>
        public void EditSetValue(HttpContext context, JObject jsonObj) {
            string typeStr = GetParamVal(context, jsonObj, "typeStr");
            string typeVal = GetParamVal(context, jsonObj, "typeVal");
            string deviceKeyId = GetParamVal(context, jsonObj, "deviceKeyId");
            // Single quotes are doubled because both values are placed inside quoted SQL literals.
            // A missing parameter stays null, and C# string concatenation turns that null into an
            // empty string.
            string safeVal = typeVal == null ? null : typeVal.Replace("'", "''");
            string safeKeyId = deviceKeyId == null ? null : deviceKeyId.Replace("'", "''");

            string setStr = "";
            // typeStr must be non-null, since Contains is called on it directly. Matching is by
            // substring and the first matching branch wins. For example, typeStr "SetDCin1"
            // matches none of the earlier keywords and selects the column SetDCin1, because the
            // DCin branches prepend "Set" themselves.
            if (typeStr.Contains("SetLan")) {
                setStr = "SetLan = '" + safeVal + "'";
            } else if (typeStr.Contains("SetWifi")) {
                setStr = "SetWifi = '" + safeVal + "'";
            } else if (typeStr.Contains("SetUI")) {
                setStr = "SetUI = '" + safeVal + "'";
            } else if (typeStr.Contains("SetUO")) {
                setStr = "SetUO = '" + safeVal + "'";
            } else if (typeStr.Contains("DCin1")) {
                setStr = "SetDCin1 = '" + safeVal + "'";
            } else if (typeStr.Contains("DCin2")) {
                setStr = "SetDCin2 = '" + safeVal + "'";
            }
            // With typeStr "SetWifi", typeVal "a'b" and deviceKeyId "7", the statement becomes:
            // update deviceRecord set SetWifi = 'a''b' where keyID = '7'.
            string sql = "update deviceRecord set " + setStr + " where keyID = '" + safeKeyId + "'";
            // Runs on the DeviceStatic.connName connection, and the affected row count is sent
            // back unchanged through ToJsonResultInt.
            int rowCount = DbHelper.ExecuteNonQuery(sql, DeviceStatic.connName, "");
            ToJsonResultInt(context, rowCount);
        }

    }
}
