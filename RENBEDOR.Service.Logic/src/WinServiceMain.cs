/*
 * Starts the Windows service host. The singleton's constructor sets the parameter table name and
 * the default database name before WindowsServiceMain.Start runs. A startup failure is logged with
 * its message instead of being thrown.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.WinService;
using System;

using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 程序启动后执行的主任务
    /// </summary>
    public class WinServiceMain
    {
        private static WinServiceMain instance = null;
        private static object lockObj = new object();

        public static WinServiceMain GetInstance()
        {
            lock (lockObj)
            {
                if (instance == null)
                {
                    instance = new WinServiceMain();
                }
                return instance;
            }
        }

        public WinServiceMain()
        {
            // Set in the constructor, so both names are in place before GetInstance can hand out
            // the object and Start can run.
            WindowsServiceStatic.paramTableName = "AppServicesForm";
            CommonStatic.defaultDbName = "SQLiteDB";
        }

        public void Start()
        {
            try
            {
                RENBEDOR.Service.WinService.WindowsServiceMain.GetInstance().Start();
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("[ Start ] 异常：" + ex.Message);
            }
        }
    }
}
