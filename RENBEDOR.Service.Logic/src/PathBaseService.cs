/*
 * Static helpers for the file system. GetFilePath composes the path of a text data file under
 * exeDirPath\txt from the buy kind, the position type and an optional tag. OpenDirectoryPath opens
 * an existing folder through the shell and reports a message otherwise. GetFilePathList walks a
 * directory tree recursively and collects file paths into one shared list.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// PathBaseService
    /// 路径基础服务
    /// </summary>
    public static class PathBaseService
    {
        /// <summary>
        /// GetFilePath
        /// 获取文件完整路径
        /// </summary>
        public static string GetFilePath(string exeDirPath, BuyKind buyKind, PositionType positionType, string tagStr = null)
        {
            // All paths use backslash separators and sit under the txt subfolder. tagStr is
            // appended as given, so a null tag simply vanishes from the name.
            string filePath = exeDirPath + "\\txt";
            // For SameData, a position type not listed below, such as _2, leaves the path at the
            // folder with a trailing backslash rather than returning null.
            if (buyKind == BuyKind.SameData)
            {
                filePath += "\\对子\\";
                if (positionType == PositionType._3)
                {
                    filePath += "三星对子.txt";
                }
                else if (positionType == PositionType._4)
                {
                    filePath += "四星对子.txt";
                }
                else if (positionType == PositionType._5)
                {
                    filePath += "五星对子(缺).txt";
                }
                else if (positionType == PositionType.NONE || positionType == PositionType._1)
                {
                    filePath += "三星组六.txt";
                }
            }

            //【num  独胆】
            else if (buyKind == BuyKind.SingleData)
            {
                string positionTypeStr = TransferService.GetInstance().GetStrForPositionType(positionType);
                // Example: with tagStr "1" the file is txt\独胆\{label}独胆\独胆1.txt, where the label
                // comes from TransferService for the position type.
                filePath += ($"\\独胆\\{positionTypeStr}独胆\\独胆" + tagStr + ".txt");
            }

            //【num  复式】
            else if (buyKind == BuyKind.FixData || buyKind == BuyKind.MaYiFuShi)
            {
                // FixData and MaYiFuShi share one folder; only the tag tells their files apart.
                filePath += ("\\复式\\FixNumber_" + tagStr + ".txt");
            }
            else if (buyKind == BuyKind.SumValueLast)
            {
                string positionTypeStr = TransferService.GetInstance().GetStrForPositionType(positionType);
                // The folder segment is 和尾, then the position label, then 和尾, followed by a file
                // named 和尾 plus the tag.
                filePath += ($"\\和尾{positionTypeStr}和尾\\和尾" + tagStr + ".txt");
            }
            else
            {
                // Any other buy kind has no file and yields null.
                return null;
            }

            return filePath;
        }

        /// <summary>
        /// 打开配置目录
        /// </summary>
        public static string OpenDirectoryPath(string dirPath)
        {
            // Returns an empty string both on success and when dirPath is empty; only a missing
            // directory yields a message.
            string errorMsg = string.Empty;
            if (!string.IsNullOrEmpty(dirPath))
            {
                if (Directory.Exists(dirPath))
                {
                    // Opens the folder through the shell's default handler.
                    System.Diagnostics.Process.Start(dirPath);
                }
                else
                {
                    errorMsg = "配置目录不存在";
                }
            }
            return errorMsg;
        }

        /// <summary>
        /// 获取文件路径列表
        /// </summary>
        public static List<string> GetFilePathList(FileParam param)
        {
            // Returns null, not an empty list, when there is no root.
            if (param == null || string.IsNullOrEmpty(param.RootDirPath))
            {
                return null;
            }
            DirectoryInfo TheFolder = new DirectoryInfo(param.RootDirPath);
            // Results accumulate in param.FilePathList, so a list supplied by the caller is
            // extended rather than replaced.
            if (param.FilePathList == null) { param.FilePathList = new List<string>(); }

            //当前目录（TheFolder.GetDirectories()）的所有文件夹路径
            DirectoryInfo[] dirs = TheFolder.GetDirectories();

            //当前目录（TheFolder.GetFiles()）的所有文件
            FileInfo[] fils = TheFolder.GetFiles();
            for (int j = 0; j < fils.Length; j++)
            {
                // SearchPattern is a plain substring test on the full path, not a wildcard, so a
                // folder name in the path can also make a file match.
                if (string.IsNullOrEmpty(param.SearchPattern) || fils[j].FullName.Contains(param.SearchPattern))
                {
                    param.FilePathList.Add(fils[j].FullName);
                }
            }

            if (dirs != null && dirs.Length != 0)
            {
                // One FileParam is reused for every subfolder and each recursive call shares the
                // same list. A folder's own files are added before those of its subfolders, and
                // all of them end up in the list returned at the top.
                FileParam _param = new FileParam();
                for (int i = 0; i < dirs.Length; i++)//遍历dirs的所有文件夹路径
                {
                    _param.RootDirPath = dirs[i].FullName;
                    _param.SearchPattern = param.SearchPattern;
                    _param.FilePathList = param.FilePathList;
                    PathBaseService.GetFilePathList(_param);
                    //递归，把每个路径的所有文件夹路径传递到list中。
                }
            }
            return param.FilePathList;//返回所有的文件路径
        }
    }
}
