/*
 * Copies the database file each day into a bak folder beside the executable and prunes older
 * copies. Start runs the DisposeServiceDB step, then the copy, then the pruning, in that order.
 * Any exception is logged instead of thrown, and the steps after the failing one are skipped.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.IO;
namespace RENBEDOR.Service.Logic
{
    public class BackUpServiceDB
    {
        private string dirPath;
        private static BackUpServiceDB instance;
        public static BackUpServiceDB GetInstance()
        {
            if (instance == null)
                instance = new BackUpServiceDB();
            return instance;
        }
        public BackUpServiceDB()
        {
            // The folder path ends with a separator so that file names can be appended directly.
            dirPath = string.Format("{0}\\bak\\", CommonStatic.exeDirPath);
        }

        /// <summary>
        /// 备份DB文件
        /// </summary>
        public void Start()
        {
            try
            {
                DisposeServiceDB.GetInstance().DisposeDB();
                this.CreateBakDBFile();
                this.DeleteTimeOutFile();
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("备份DB文件异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 备份DB文件
        /// </summary>
        private void CreateBakDBFile()
        {
            string currTimeStr = UtilForDateTime.FormatTime(DateTime.Now, DateType._Str_YearMonthDay);
            // One name per day: a second run on the same day overwrites that day's copy, since
            // CopyFile is called with true.
            string fileNameSrc = string.Format("admin_{0}.db", currTimeStr);

            if (!Directory.Exists(dirPath))
                Directory.CreateDirectory(dirPath);

            string filePathSrc = StaticEntity.config.PathEntity.DatabaseFilePath;
            string filePathDest = dirPath + fileNameSrc;
            UtilForIO.CopyFile(filePathSrc, filePathDest, true);
        }
        /// <summary>
        /// 删除超时文件
        /// </summary>
        private void DeleteTimeOutFile()
        {
            string currTimeStr = CommonStatic.currentDate;
            // Yesterday is matched as yyyyMMdd, e.g. 20240314, the date in the backup file names.
            string beforeTimeStr = UtilForDateTime.FormatTime(DateTime.Now.AddDays(-1), DateType._Str_YearMonthDay);
            // The folder exists at this point because CreateBakDBFile creates it earlier in Start.
            string[] files = Directory.GetFiles(dirPath);
            if (files == null || files.Length == 0)
                return;
            // Any file whose full path contains neither today's string nor yesterday's is deleted,
            // whatever its extension; Contains also checks the directory part of the path.
            for (int i = 0; i < files.Length; i++)
            {
                //保留当前天和前一天  其余删除
                if (!files[i].Contains(currTimeStr) && !files[i].Contains(beforeTimeStr))
                    File.Delete(files[i]);
            }
        }
    }
}
