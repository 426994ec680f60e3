/*
 * Exposes UtilForDateTime formatting for DateTime and string inputs, and builds IDs from an "ID"
 * prefix, the full timestamp format and a shared counter.
 */
using System;

using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.Logic
{
    public class TimeBaseService
    {
        #region 创建单例

        private static TimeBaseService instance;

        public static TimeBaseService GetInstance()
        {
            if (instance == null)
                instance = new TimeBaseService();
            return instance;
        }

        #endregion

        #region 时间格式
        public string FormatTime(DateTime date, DateType type)
        {
            return UtilForDateTime.FormatTime(date, type);
        }

        public string FormatTime(string date, DateType type)
        {
            return UtilForDateTime.FormatTime(date, type);
        }
        #endregion

        #region 生成ID
        /// <summary>
        /// Each call raises the counter before passing it on, so consecutive calls pass increasing
        /// values.
        /// </summary>
        public String GetRandomID()
        {
            // The shared counter makes IDs differ within the same second; it is not
            // synchronized across threads.
            StaticEntity.tempInt++;
            return UtilForRandom.GetRandomID("ID", DateType._Str_All, StaticEntity.tempInt);
        }
        #endregion

    }
}
