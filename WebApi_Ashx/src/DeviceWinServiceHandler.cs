/*
 * Serves a small set of endpoints: received device messages are passed to SocketService, and
 * status and channel queries reuse the same DeviceRecordService calls as DeviceHandler.
 * ProcessRequest wraps the base dispatch, so any exception raised by these methods becomes a
 * failure JSON response with a fixed message instead of escaping the handler.
 */
using System;
using System.Web;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.GalnoVia;

namespace WebApi_Ashx {
    /// <summary>
    /// beta3操作台接口类
    /// </summary>
    public class DeviceWinServiceHandler : BaseHandler {
        public override void ProcessRequest(HttpContext context) {
            try {
                base.ProcessRequest(context);
            } catch (Exception) {
                ToJsonResultFail(context, "数据接口执行异常");
            }
        }

        /// <summary>
        /// 收到的设备报文(recvMessage，来自 ip:port)交给接收流程
        /// </summary>
        public void ReceiveMessage(HttpContext context, JObject jsonObj) {
            // The port falls back to 0, the default given to UtilForParse.ToInt, when the
            // parameter can't be parsed. The OK response is written only after
            // SocketService.ReceiveMessage returns; if that call throws, ProcessRequest writes the
            // failure response instead.
            string recvMessage = GetParamVal(context, jsonObj, "recvMessage");
            string ip = GetParamVal(context, jsonObj, "ip");
            int port = UtilForParse.ToInt(GetParamVal(context, jsonObj, "port"), 0);
            SocketService.GetInstance().ReceiveMessage(recvMessage, ip, port);
            ToJsonResultOk(context);
        }

        public void SearchStatus(HttpContext context, JObject jsonObj) {
            DeviceRecordService.GetInstance().SearchStatus(context, jsonObj);
        }

        public void GetChannelValue(HttpContext context, JObject jsonObj) {
            DeviceRecordService.GetInstance().GetChannelValue(context, jsonObj);
        }
    }
}
