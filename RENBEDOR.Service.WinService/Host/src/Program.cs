using RENBEDOR.Service.Logic;
using System.Threading;

namespace RENBEDOR.Service.WinService.Host
{
    /// <summary>
    /// 定时服务的启动程序
    /// </summary>
    static class Program
    {
        static void Main()
        {
            // 如同Windows服务的定时器：反复调用 Start（StartType=WindowsService 时 Start 自己睡到下一个任务到期前）
            while (true)
            {
                WinServiceMain.GetInstance().Start();
                // Waits one second between calls, so the loop does not spin when Start returns at
                // once.
                Thread.Sleep(1000);
            }
        }
    }
}
