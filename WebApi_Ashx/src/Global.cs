using System;
using System.Web;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.GalnoVia;

namespace WebApi_Ashx {
    /// <summary>
    /// 网站启动：开始监听设备连接(SocketService，DeviceStatic.serverIp:serverPort)
    /// </summary>
    public class Global : HttpApplication {
        protected void Application_Start(object sender, EventArgs e) {
            try {
                SocketService.GetInstance().Start();
            } catch (Exception ex) {
                UtilForLog.Insert("【SocketService 监听失败】:" + ex.ToString());
            }
        }
    }
}
