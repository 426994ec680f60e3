/*
 * Loads startup state into static holders. One query batch reads the application parameters and
 * the lottery-type table. The executable folder, today's date string, the config, the type list
 * and the buy-kind and buy-type lists are then set on CommonStatic and StaticEntity. A failure
 * partway leaves the later fields unset, and the exception is swallowed without logging.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 程序启动时初始化
    /// </summary>
    public class WinServiceInitSSC
    {

        /// <summary>
        /// 静态实例
        /// </summary>
        private static WinServiceInitSSC instance = null;
        /// <summary>
        /// 锁定对象
        /// </summary>
        public static object obj = new object();

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static WinServiceInitSSC GetInstance()
        {
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new WinServiceInitSSC();
                }
                return instance;
            }
        }

        /// <summary>
        /// 是否可以工作
        /// </summary>
        bool _isCanWork = true;

        public WinServiceInitSSC()
        {
            try
            {
            }
            catch (Exception ex)
            {
            }
        }

        public void doHandle()
        {
            if (_isCanWork)
            {
                try
                {
                    _isCanWork = false;
                    InitStaticEntityEx();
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
        /// 初始化状态信息
        /// </summary>
        private void InitStaticEntityEx()
        {
            try
            {
                List<string> sqlList = new List<string>();
                // Table order matters: ds.Tables[0] is read as parameters and ds.Tables[1] as the
                // types ordered by OrderIndex, so adding or reordering queries shifts both.
                sqlList.Add(string.Format("select * from {0}", UtilForDbMapper.GetDbTableName<AppParams>()));
                sqlList.Add(string.Format("select * from {0} order by OrderIndex asc", UtilForDbMapper.GetDbTableName<CpTypeInfoDB>()));
                DataSet ds = DbEntry.GetDataSet(sqlList);

                // 初始化EXE目录
                CommonStatic.exeDirPath = System.Windows.Forms.Application.StartupPath;
                // The same date string is later refreshed by WinServiceGrap after midnight and
                // compared against NumIds in WinServiceGrapHistory.
                CommonStatic.currentDate = TimeBaseService.GetInstance().FormatTime(DateTime.Now,DateType._Str_YearMonthDay);
                StaticEntity.config = BasicConfigService.GetConfigValue(ds.Tables[0]);
                StaticEntity.cpTypeList = EnumService.GetInstance().GetEnumAttrCpType(ds.Tables[1]);
                StaticEntity.buyKindList = UtilForEnumT.GetEnumAttr<BuyKind>();
                StaticEntity.buyTypeList = UtilForEnumT.GetEnumAttr<BuyType>();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
