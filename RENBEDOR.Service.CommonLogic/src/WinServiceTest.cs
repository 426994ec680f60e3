/*
 * Writes a run of numbered test entries to the form log, one per second, skipping a call that
 * arrives while the shared instance is still busy. doHandle clears _isCanWork, runs Start and sets
 * the flag back in finally. The three parameters are passed along but Start never reads them.
 */
using System;

namespace RENBEDOR.Service.CommonLogic
{
    /// <summary>
    /// 测试服务，写入窗体日志
    /// </summary>
    public class WinServiceTest
    {
        public static WinServiceTest GetInstance()
        {
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new WinServiceTest();
                }
                return instance;
            }
        }

        /// <summary>
        /// While false, doHandle returns at once, so a call made during the minute-long loop does
        /// nothing; finally clears the block afterwards.
        /// </summary>
        private bool _isCanWork = true;//当前服务的阻塞
        private static WinServiceTest instance = null;
        public static object obj = new object();
        public WinServiceTest() { }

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
        /// 每秒写入一条测试日志
        /// </summary>
        /// <param name="param1"></param>
        private void Start(string param1, string param2, string param3)
        {
            try
            {
                string testContent = "testContent";
                // 61 passes write "testContent_0" to "testContent_60", so with the one-second
                // sleeps a run lasts about a minute.
                for (int i = 0; i < 61; i++)
                {
                    // Each entry goes to UtilForLog.InsertWinFormLog with the "C" argument.
                    RENBEDOR.Service.CommonUtil.UtilForLog.InsertWinFormLog(testContent + "_" + i.ToString(), "C");
                    System.Threading.Thread.Sleep(1000);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
