/*
 * Empties up to four directories through UtilForIO.DeleteFileAll, skipping a call that arrives
 * while the shared instance is still busy. doHandle clears _isCanWork, runs Start and sets the
 * flag back in finally. Start handles the paths in order, from param1 to param4, and deletes in
 * each one only when it is non-empty and exists, so callers may leave unused slots null or empty.
 * Exceptions are caught and dropped at both levels.
 */
using System;

namespace RENBEDOR.Service.CommonLogic
{
    /// <summary>
    /// 清空Windows临时文件夹服务
    /// </summary>
    public class WinServiceDeleteWindowsTemp
    {
        public static WinServiceDeleteWindowsTemp GetInstance()
        {
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new WinServiceDeleteWindowsTemp();
                }
                return instance;
            }
        }

        /// <summary>
        /// While false, doHandle returns at once; resetting it in finally keeps a failed run from
        /// blocking later ones.
        /// </summary>
        private bool _isCanWork = true;//当前服务的阻塞
        private static WinServiceDeleteWindowsTemp instance = null;
        public static object obj = new object();
        public WinServiceDeleteWindowsTemp() { }

        /// <summary>
        /// Main
        /// </summary>
        /// <param name="param1"></param>
        public void doHandle(string param1, string param2, string param3, string param4)
        {
            if (_isCanWork)
            {
                try
                {
                    _isCanWork = false;
                    Start(param1,param2,param3,param4);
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
        /// 删除各目录下的所有文件
        /// </summary>
        /// <param name="param1"></param>
        private void Start(string param1, string param2, string param3, string param4)
        {
            // One try covers all four paths, so an exception while emptying an earlier directory
            // skips the ones after it.
            try
            {
                // Each path is checked on its own; a missing one is passed over and the next is
                // still tried.
                if (!string.IsNullOrEmpty(param1))
                {
                    if (System.IO.Directory.Exists(param1))
                    {
                        RENBEDOR.Service.CommonUtil.UtilForIO.DeleteFileAll(param1, null, null, param1);
                    }
                }
                if (!string.IsNullOrEmpty(param2))
                {
                    if (System.IO.Directory.Exists(param2))
                    {
                        RENBEDOR.Service.CommonUtil.UtilForIO.DeleteFileAll(param2, null, null, param2);
                    }
                }
                if (!string.IsNullOrEmpty(param3))
                {
                    if (System.IO.Directory.Exists(param3))
                    {
                        RENBEDOR.Service.CommonUtil.UtilForIO.DeleteFileAll(param3, null, null, param3);
                    }
                }
                if (!string.IsNullOrEmpty(param4))
                {
                    if (System.IO.Directory.Exists(param4))
                    {
                        RENBEDOR.Service.CommonUtil.UtilForIO.DeleteFileAll(param4, null, null, param4);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
