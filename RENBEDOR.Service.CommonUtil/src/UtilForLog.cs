/*
 * Appends timestamped lines to daily text files under a log folder. The public Insert* methods
 * differ only in the folder. Insert uses the WinForms application startup path, and the others use
 * a folder at the root of a drive letter. The *WithName variants add a bracketed prefix and then
 * route back through the plain methods by folder name. Every path ends in InsertBy, which creates
 * the folder and file as needed and swallows any error.
 */
using System;
using System.IO;
using System.Text;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForLog
    {
        #region Log日志操作
        /// <summary>
        /// 添加日志--当前路径下新建名为“Log”的文件夹 日期+分钟
        /// </summary>
        public static void Insert(string fileContent)
        {
            // Application.StartupPath comes from System.Windows.Forms, so the log goes to a Log
            // folder beside the running program.
            InsertBy(fileContent, System.Windows.Forms.Application.StartupPath, "Log");
        }


        /// <summary>
        /// 添加日志--当前路径下C盘\LogTemp的文件夹 日期+小时+分钟
        /// 临时的消息，过后会手动删除的数据
        /// </summary>
        public static void InsertTempLog(string fileContent, string defaultDisk = "C")
        {
            // Each wrapper below only fixes the folder name, and defaultDisk picks the drive.
            InsertLog(fileContent, "LogTemp", defaultDisk);
        }

        /// <summary>
        /// 添加日志--当前路径下C盘\LogMini的文件夹 日期+小时+分钟
        /// 错误比较少的数据
        /// </summary>
        public static void InsertMiniLog(string fileContent, string defaultDisk = "C")
        {
            InsertLog(fileContent, "LogMini", defaultDisk);
        }

        /// <summary>
        /// 添加日志--当前路径下C盘\LogApp的文件夹 日期+小时+分钟
        /// App方法
        /// </summary>
        public static void InsertAppLog(string fileContent, string defaultDisk = "C")
        {
            InsertLog(fileContent, "LogApp", defaultDisk);
        }

        /// <summary>
        /// 添加日志--当前路径下C盘\LogWeb的文件夹 日期+小时+分钟
        /// Web方法
        /// </summary>
        public static void InsertWebLog(string fileContent, string defaultDisk = "C")
        {
            InsertLog(fileContent, "LogWeb", defaultDisk);
        }

        /// <summary>
        /// 添加日志--当前路径下C盘\LogWinForm的文件夹 日期+小时+分钟
        /// WinForm方法
        /// </summary>
        public static void InsertWinFormLog(string fileContent, string defaultDisk = "C")
        {
            InsertLog(fileContent, "LogWinForm", defaultDisk);
        }

        /// <summary>
        /// 添加日志--当前路径下C盘\LogTemp的文件夹 日期+小时+分钟
        /// 临时的消息，过后会手动删除的数据
        /// </summary>
        public static void InsertTempLogWithName(string prefixStr, string fileContent, string defaultDisk = "C")
        {
            InsertLogWithName(prefixStr, fileContent, "LogTemp", defaultDisk);
        }

        /// <summary>
        /// 添加日志--当前路径下C盘\LogMini的文件夹 日期+小时+分钟
        /// 错误比较少的数据
        /// </summary>
        public static void InsertMiniLogWithName(string prefixStr, string fileContent, string defaultDisk = "C")
        {
            InsertLogWithName(prefixStr, fileContent, "LogMini", defaultDisk);
        }

        /// <summary>
        /// 添加日志--当前路径下C盘\LogApp的文件夹 日期+小时+分钟
        /// App方法
        /// </summary>
        public static void InsertAppLogWithName(string prefixStr, string fileContent, string defaultDisk = "C")
        {
            InsertLogWithName(prefixStr, fileContent, "LogApp", defaultDisk);
        }

        /// <summary>
        /// 添加日志--当前路径下C盘\LogWeb的文件夹 日期+小时+分钟
        /// Web方法
        /// </summary>
        public static void InsertWebLogWithName(string prefixStr, string fileContent, string defaultDisk = "C")
        {
            InsertLogWithName(prefixStr, fileContent, "LogWeb", defaultDisk);
        }

        /// <summary>
        /// 添加日志--当前路径下C盘\LogWinForm的文件夹 日期+小时+分钟
        /// WinForm方法
        /// </summary>
        public static void InsertWinFormLogWithName(string prefixStr, string fileContent, string defaultDisk = "C")
        {
            InsertLogWithName(prefixStr, fileContent, "LogWinForm", defaultDisk);
        } 
        #endregion


        //写入日志具体实现
        private static void InsertBy(string fileContent, string rootDirPath, string logDirName)
        {
            // Null or empty content writes nothing, and no folder or file is created.
            try
            {
                if (string.IsNullOrEmpty(fileContent))
                    return;
                //日志目录是否存在
                string logDirPath = Path.Combine(rootDirPath, logDirName);
                if (!Directory.Exists(logDirPath))
                    Directory.CreateDirectory(logDirPath);
                //日志文件是否存在
                DateTime now = DateTime.Now;
                // One file per day, named yyyyMMdd.txt, so every call on the same day appends to
                // the same file.
                string fName = string.Format("{0}{1}{2}.txt", now.Year, now.ToString("MM"), now.ToString("dd"));
                string fPath = Path.Combine(logDirPath, fName);
                if (!File.Exists(fPath))
                    File.Create(fPath).Close();
                //向日志尾部添加新日志
                string time = string.Format("{0}:{1}:{2}", now.ToString("HH"), now.ToString("mm"), now.ToString("ss"));
                string timeStamp = "  ---->  ";
                // Each line is HH:mm:ss, the arrow marker, then the content, e.g. "09:05:07  ---->
                // message". Content that contains line breaks spans several lines.
                string value = time + timeStamp + fileContent;
                // Append mode, UTF-8 with no byte order mark; the file is opened and closed on
                // every call.
                using (StreamWriter sw = new StreamWriter(fPath, true, new UTF8Encoding(false)))
                {
                    sw.WriteLine(value);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shared body of the folder-specific methods: it only builds the drive root and hands off
        /// to InsertBy.
        /// </summary>
        private static void InsertLog(string fileContent, string logDirName, string defaultDisk = "C")
        {
            // defaultDisk is used as a drive letter, e.g. "D" gives "D:\"; the log folder sits at
            // the drive root (under Mono "D:/", a folder D: in the working directory).
            string rootDirPath = string.Format("{0}:{1}", defaultDisk, Path.DirectorySeparatorChar);
            InsertBy(fileContent, rootDirPath, logDirName);
        }

        private static void InsertLogWithName(string prefixStr, string fileContent, string logDirName, string defaultDisk = "C")
        {
            // A non-empty prefix becomes "【 prefix 】" placed directly before the content, so
            // prefix "Job" and content "done" give "【 Job 】done".
            string prefix = string.IsNullOrEmpty(prefixStr) ? "" : string.Format("【 {0} 】", prefixStr);
            string content = prefix + fileContent;
            // Dispatch is by exact folder name, and a name not in this list writes nothing.
            if (logDirName.Equals("LogTemp"))
                InsertTempLog(content, defaultDisk);
            else if (logDirName.Equals("LogApp"))
                InsertAppLog(content, defaultDisk);
            else if (logDirName.Equals("LogWeb"))
                InsertWebLog(content, defaultDisk);
            else if (logDirName.Equals("LogMini"))
                InsertMiniLog(content, defaultDisk);
            else if (logDirName.Equals("LogWinForm"))
                InsertWinFormLog(content, defaultDisk);
        }
    }
}
