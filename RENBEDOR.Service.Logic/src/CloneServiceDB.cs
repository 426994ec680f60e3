/*
 * Copies the configured database file to admin_clone.db in a db_else folder under the executable
 * directory. Start is the entry point. It creates the folder when it is absent, copies the file,
 * and logs any exception instead of rethrowing it, so callers never see a failure.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;

namespace RENBEDOR.Service.Logic
{
    public class CloneServiceDB
    {
        private string dirPath;

        public static CloneServiceDB GetInstance()
        {
            return UtilForSingletonT<CloneServiceDB>.Instance;
        }
        public CloneServiceDB()
        {
            // The trailing backslash lets CreateDBFile append the file name directly.
            this.dirPath = string.Format("{0}\\db_else\\", CommonStatic.exeDirPath);
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        public void Start()
        {
            try
            {
                CreateDBFile();
            }
            catch (Exception exc)
            {
                UtilForLog.Insert("创建克隆DB文件异常：" + exc.Message);
            }
        }

        /// <summary>
        /// 获取数据库文件名
        /// </summary>
        /// <returns></returns>
        private string GetDBFileName()
        {
            return "admin_clone.db";
        }
        /// <summary>
        /// 获取数据库连接名
        /// </summary>
        /// <returns></returns>
        private string GetConnName()
        {
            return "CloneDB";
        }

        /// <summary>
        /// 创建数据库文件
        /// </summary>
        private void CreateDBFile()
        {
            if (!System.IO.Directory.Exists(dirPath))
                System.IO.Directory.CreateDirectory(dirPath);
            var dbFileName = GetDBFileName();
            string destFile = dirPath + dbFileName;

            // The source is the DatabaseFilePath of the loaded configuration, so
            // StaticEntity.config must be set before Start runs.
            var srcPath = StaticEntity.config.PathEntity.DatabaseFilePath;
            UtilForIO.CopyFile(srcPath, destFile, true);
        }        
    }
}
