/*
 * Runs the folder sorting of DeskFileService on one given folder, skipping a call that arrives
 * while the shared instance is still busy. doHandle clears _isCanWork, runs Start and sets the
 * flag back in finally. Start passes a non-empty path to HandleFile and drops the status string it
 * returns, and exceptions are caught and dropped.
 */
using System;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Management;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.CommonLogic
{
    /// <summary>
    /// 桌面文件归类服务
    /// </summary>
    public class WinServiceDeskFile
    {
        public static WinServiceDeskFile GetInstance()
        {
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new WinServiceDeskFile();
                }
                return instance;
            }
        }

        /// <summary>
        /// While false, doHandle returns at once; resetting it in finally keeps a failed run from
        /// blocking later ones.
        /// </summary>
        private bool _isCanWork = true;//当前服务的阻塞
        private static WinServiceDeskFile instance = null;
        public static object obj = new object();
        public WinServiceDeskFile() { }

        /// <summary>
        /// Main
        /// </summary>
        /// <param name="param1"></param>
        public void doHandle(string param1)
        {
            if (_isCanWork)
            {
                try
                {
                    _isCanWork = false;
                    Start(param1);
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    _isCanWork = true;
                }
            }
        }

        /// <summary>
        /// 对目录下的文件归类
        /// </summary>
        /// <param name="param1"></param>
        private void Start(string param1)
        {
            try
            {
                // A null or empty path means nothing is sorted; a missing folder is left to
                // HandleFile, which only returns a message.
                if (!string.IsNullOrEmpty(param1))
                    DeskFileService.GetInstance().HandleFile(param1);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
