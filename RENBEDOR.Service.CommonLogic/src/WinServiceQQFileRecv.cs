/*
 * Runs the folder sorting of DeskFileService on up to three folders, skipping a call that arrives
 * while the shared instance is still busy. doHandle clears _isCanWork, runs Start and sets the
 * flag back in finally. Start sorts param1, param2 and param3 in that order, skips any null or
 * empty one and drops every status string HandleFile returns.
 */
using System;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Management;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.CommonLogic
{
    /// <summary>
    /// qq接收文件归类服务
    /// </summary>
    public class WinServiceQQFileRecv
    {
        public static WinServiceQQFileRecv GetInstance()
        {
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new WinServiceQQFileRecv();
                }
                return instance;
            }
        }

        /// <summary>
        /// While false, doHandle returns at once; resetting it in finally keeps a failed run from
        /// blocking later ones.
        /// </summary>
        private bool _isCanWork = true;//当前服务的阻塞
        private static WinServiceQQFileRecv instance = null;
        public static object obj = new object();
        public WinServiceQQFileRecv() { }

        /// <summary>
        /// Main
        /// </summary>
        /// <param name="param1"></param>
        public void doHandle(string param1, string param2, string param3)
        {
            if (_isCanWork)
            {
                try
                {
                    _isCanWork = false;
                    Start(param1, param2, param3);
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
        /// 对各目录下的文件归类
        /// </summary>
        /// <param name="param1"></param>
        private void Start(string param1, string param2, string param3)
        {
            // One try covers all three folders, so an exception while sorting an earlier one skips
            // the ones after it.
            try
            {
                // All three calls share the one DeskFileService instance, each sorting its own
                // folder into that folder's own "文件归类" subfolder.
                if (!string.IsNullOrEmpty(param1))
                    DeskFileService.GetInstance().HandleFile(param1);
                if (!string.IsNullOrEmpty(param2))
                    DeskFileService.GetInstance().HandleFile(param2);
                if (!string.IsNullOrEmpty(param3))
                    DeskFileService.GetInstance().HandleFile(param3);

            }
            catch (Exception ex)
            {
            }
        }
    }
}
