/*
 * Empties one given directory through UtilForIO.DeleteFileAll, skipping a call that arrives while
 * the shared instance is still busy. doHandle clears _isCanWork, runs Start and sets the flag back
 * in finally; Start deletes only when the path is non-empty and exists. Exceptions are caught and
 * dropped at both levels, so callers see no failure.
 */
using System;

namespace RENBEDOR.Service.CommonLogic
{
    /// <summary>
    /// 清空临时文件夹服务
    /// </summary>
    public class WinServiceDeleteTemp
    {
        public static WinServiceDeleteTemp GetInstance()
        {
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new WinServiceDeleteTemp();
                }
                return instance;
            }
        }

        /// <summary>
        /// While false, doHandle returns at once; resetting it in finally keeps a failed run from
        /// blocking later ones.
        /// </summary>
        private bool _isCanWork = true;//当前服务的阻塞
        private static WinServiceDeleteTemp instance = null;
        public static object obj = new object();
        public WinServiceDeleteTemp() { }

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
        /// 删除目录下的所有文件
        /// </summary>
        /// <param name="param1"></param>
        private void Start(string param1)
        {
            try
            {
                // A null, empty or missing path leaves Start with nothing to do.
                if (!string.IsNullOrEmpty(param1))
                {
                    if (System.IO.Directory.Exists(param1))
                    {
                        RENBEDOR.Service.CommonUtil.UtilForIO.DeleteFileAll(param1, null, null, param1);
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }
    }
}
