/*
 * Collects news items. Start reads the newest 500 stored BridgeNews rows and hands them to
 * GrapNewsMainService.GrapMany, which does the collecting. While a previous pass is still running,
 * doHandle returns without doing any work, and every exception is swallowed.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Data;

namespace RENBEDOR.Service.Logic
{
    public class WinServiceGrapNews
    {

        /// <summary>
        /// 静态实例
        /// </summary>
        private static WinServiceGrapNews instance = null;
        /// <summary>
        /// 锁定对象
        /// </summary>
        public static object obj = new object();

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static WinServiceGrapNews GetInstance()
        {
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new WinServiceGrapNews();
                }
                return instance;
            }
        }

        /// <summary>
        /// 是否可以工作
        /// </summary>
        bool _isCanWork = true;

        public WinServiceGrapNews()
        {
        }

        /// <summary>
        /// Finally resets the flag even when Start throws, so a failed pass does not block later
        /// ones.
        /// </summary>
        public void doHandle()
        {
            if (_isCanWork)
            {
                try
                {
                    _isCanWork = false;
                    Start();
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
        /// 采集新闻：交给 GrapNewsMainService（搜索关键字、页数用它的默认值），已有的最近500条新闻按标题去重
        /// </summary>
        private void Start()
        {
            try
            {
                // Sorted by NewsDate newest first and capped at 500, so the set of existing news
                // handed over stays bounded no matter how many rows are stored.
                DataTable dt500 = DbEntry.GetDataTableByName(UtilForDbMapper.GetDbTableName<BridgeNews>(), "", "order by NewsDate desc limit 500");
                GrapNewsMainService.GetInstance().GrapMany(dt500, null);
            }
            catch (Exception ex)
            {
            }

        }
    }
}
