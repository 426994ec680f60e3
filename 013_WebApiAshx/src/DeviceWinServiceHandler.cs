using System;
using System.Web;
using Newtonsoft.Json.Linq;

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

        public void ReceiveMessage(HttpContext context, JObject jsonObj) {
        }

        public void SearchStatus(HttpContext context, JObject jsonObj) {
        }

        public void GetChannelValue(HttpContext context, JObject jsonObj) {
        }
    }
}
