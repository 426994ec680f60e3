/*
 * Re-collects historical draw numbers. For each lottery type, it removes the stored rows not dated
 * today, fetches the history list, and inserts the fetched rows not from the current date, so
 * today's rows, which the delete kept, are not written twice. While a previous pass is still
 * running, doHandle returns without doing any work, and exceptions are swallowed.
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
    /// 采集历史开奖号码
    /// </summary>
    public class WinServiceGrapHistory
    {

        /// <summary>
        /// 静态实例
        /// </summary>
        private static WinServiceGrapHistory instance = null;
        /// <summary>
        /// 锁定对象
        /// </summary>
        public static object obj = new object();

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static WinServiceGrapHistory GetInstance()
        {
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new WinServiceGrapHistory();
                }
                return instance;
            }
        }

        /// <summary>
        /// 是否可以工作
        /// </summary>
        bool _isCanWork = true;

        public WinServiceGrapHistory()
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

        private void Start()
        {
            try
            {
                bool isGrap = false;
                if (isGrap == false)
                    return;

                List<string> cpTypeList = null;
                CpTypeObj cpTypeObj = null;
                List<NumberInfo> numberList = null;
                int iResult = 0;
                // WinServiceInitSSC sets this date at startup, and WinServiceGrap resets it after
                // midnight.
                string currDate = CommonStatic.currentDate;

                for (int i = 0; i < cpTypeList.Count; i++)
                {
                    cpTypeObj = CpTypeObjService.GetInstance().GetObjByText(cpTypeList[i]);
                    Delete(cpTypeObj.EnumIndex);
                    numberList = GrapElseLogicService.GetInstance().GetNumberList(cpTypeObj.Type, GrapUrlType.ForHistory);
                    if (numberList == null || numberList.Count == 0)
                    {
                        continue;
                    }

                    // Drops fetched rows whose NumId contains the current date, the same rows
                    // Delete left in place, so they are not inserted again.
                    numberList = numberList.Where(c => !c.NumIdStr.Contains(currDate)).ToList();

                    iResult = NumberBaseDAL.GetInstance().Insert(cpTypeObj, numberList, false);
                }
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="typeIndex"></param>
        private void Delete(int typeIndex)
        {
            // Removes rows of this type whose NumId does not contain today's date in the
            // _Str_YearMonthDay format; rows of other types are not touched.
            string sql = string.Format("delete from {0} where TypeIndex = '{1}' and NumId not like '%{2}%'",
                                        UtilForDbMapper.GetDbTableName<NumberInfo>(), typeIndex, UtilForDateTime.FormatTime(DateTime.Now, DateType._Str_YearMonthDay));

            int iResult = DbEntry.ExecuteNonQuery(sql);
        }
    }
}
