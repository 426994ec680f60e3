/*
 * Compacts the database by running the VACUUM command through DbEntry. The command text is held in
 * GetDisposeStr and run by DisposeDB.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;
using System;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 数据库处理
    /// </summary>
    public class DisposeServiceDB
    {
        #region 单例
        private static DisposeServiceDB instance = null;

        public static DisposeServiceDB GetInstance()
        {
            if (instance == null)
            {
                instance = new DisposeServiceDB();
            }
            return instance;
        }
        #endregion

        public string GetDisposeStr()
        {
            return "VACUUM";//此命令可整理数据库碎片,重新使用磁盘空间以及提高文件加载速度。
        }

        /// <summary>
        /// Any exception from running the command is caught and dropped, so the caller gets no sign
        /// of whether the command ran.
        /// </summary>
        public void DisposeDB()
        {
            try
            {
                string sqlStr = GetDisposeStr();
                DbEntry.ExecuteNonQuery(sqlStr);
            }
            catch (Exception)
            {
            }
        }
    }
}
