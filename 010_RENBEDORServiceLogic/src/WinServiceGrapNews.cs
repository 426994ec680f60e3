using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;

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
        /// Has no body, so doHandle does nothing apart from toggling the flag.
        /// </summary>
        private void Start()
        {
            try
            {
   
            }
            catch (Exception ex)
            {
            }

        }
    }
}
