/*
 * Reads, writes, copies, moves and deletes files, and picks a text encoding by sniffing the file's
 * bytes. Each method that touches the file system catches every exception: writes and deletes fail
 * silently, and reads return null for a missing file but an empty string for a failed read. Folder
 * cleanup works in two layers: DeleteFile clears matching files in one folder, and DeleteFileAll
 * repeats that down the tree. Both call DirIsNull before and after to skip missing folders and
 * remove empty ones. ReadFromFileByEncode relies on GetEncodeType and IsUTF8Bytes to choose the
 * decoding.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.IO;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForIO
    {
        #region 文件操作

        /// <summary>
        /// 从文件中读取文本
        /// </summary>
        public static string ReadFromFile(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                    return null;
                // StreamReader reads as UTF-8 unless the file starts with the byte order mark of
                // another Unicode encoding.
                using (StreamReader reader = new StreamReader(filePath))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 从文件中读取文本
        /// </summary>
        public static string ReadFromFileByEncode(string filePath)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                    return null;

                // The stream is used only to sniff the encoding; the text itself is read a second
                // time by path, with that encoding.
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    Encoding fileEncode = GetEncodeType(fs);
                    return File.ReadAllText(filePath, fileEncode);
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 写入到文件，文件不存在创建
        /// </summary>
        /// <param name="appendContent">是否追加文本到文件</param>
        public static void WriteToFile(string filePath, string fileContent, bool appendContent = false)
        {
            try
            {
                FileInfo fInfo = new FileInfo(filePath);
                DirectoryInfo dInfo = fInfo.Directory;
                if (!dInfo.Exists)
                    dInfo.Create();
                if (!fInfo.Exists)
                    fInfo.Create().Close();
                // With appendContent false the file is truncated and rewritten.
                // UTF8Encoding(false) writes no byte order mark, and WriteLine adds a line break
                // after the content.
                using (StreamWriter sw = new StreamWriter(filePath, appendContent, new UTF8Encoding(false)))
                {
                    sw.WriteLine(fileContent);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 创建文件
        /// </summary>
        public static void CreateFile(string filePath)
        {
            try
            {
                FileInfo fInfo = new FileInfo(filePath);
                DirectoryInfo dInfo = fInfo.Directory;
                if (!dInfo.Exists)
                    dInfo.Create();
                // An existing file is left as it is; only a missing one is created, empty.
                if (!fInfo.Exists)
                {
                    FileStream fs = fInfo.Create();
                    fs.Dispose();
                    fs.Close();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 复制单个文件到另一个文件，当newFilePath中存在文件，可重命名文件或删除原文件进行覆盖
        /// </summary> 
        public static void CopyFile(string oldFilePath, string newFilePath, bool whenExistDelete = true)
        {
            try
            {
                string toFilePath = newFilePath;
                //文件已存在是否先删除
                if (whenExistDelete && File.Exists(newFilePath))
                    File.Delete(newFilePath);

                //复制文件，文件已存在则加标识重命名
                FileInfo fInfo = new FileInfo(newFilePath);
                // When whenExistDelete is true the target was removed above, so no suffix is
                // added. When it is false and the target exists, the seconds timestamp from
                // GetTimeStamp goes before the extension, so a.txt becomes a_<seconds>.txt. If
                // that name also exists, File.Copy throws and the catch discards the error.
                string extension = fInfo.Extension;
                string fileName = string.IsNullOrEmpty(extension) ? fInfo.Name : fInfo.Name.Replace(extension, "");
                if (File.Exists(newFilePath))
                    fileName += string.Format("_{0}", UtilForDateTime.GetTimeStamp());
                // The folder and file name are joined with a backslash, the Windows path
                // separator.
                toFilePath = fInfo.DirectoryName + "\\" + fileName + extension;
                File.Copy(oldFilePath, toFilePath);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 移动单个文件到另一个文件，当newFilePath中存在文件，可重命名文件或删除原文件进行覆盖
        /// </summary> 
        public static void MoveFile(string oldFilePath, string newFilePath, bool whenExistDelete = true)
        {
            try
            {
                string toFilePath = newFilePath;
                //文件已存在是否先删除
                if (whenExistDelete && File.Exists(newFilePath))
                    File.Delete(newFilePath);

                //移动文件，文件已存在则加标识重命名
                FileInfo fInfo = new FileInfo(newFilePath);
                // Same naming rule as CopyFile: a clashing target without whenExistDelete gets a
                // _<seconds> suffix before the extension.
                string extension = fInfo.Extension;
                string fileName = string.IsNullOrEmpty(extension) ? fInfo.Name : fInfo.Name.Replace(extension, "");
                if (File.Exists(newFilePath))
                    fileName += string.Format("_{0}", UtilForDateTime.GetTimeStamp());
                toFilePath = fInfo.DirectoryName + "\\" + fileName + extension;
                File.Move(oldFilePath, toFilePath);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 获取文件名，str为完整文件名称
        /// </summary>
        public static string GetFileName(string str)
        {
            if (string.IsNullOrEmpty(str))
                return "";
            // A forward slash is looked for first, and a backslash only if there is none. So
            // "a\b/c" gives "c", while "a/b\c" gives "b\c".
            int lastIndex = str.LastIndexOf("/");
            if (lastIndex < 0)
                lastIndex = str.LastIndexOf("\\");
            return lastIndex < 0 ? str : str.Remove(0, lastIndex + 1);
        }

        /// <summary>
        /// 获取不带后缀的文件名，str为完整文件名称
        /// </summary>
        public static string GetFileNameNoExtension(string str)
        {
            string fileName = GetFileName(str);
            if (string.IsNullOrEmpty(fileName))
                return "";
            // Only the last dot is cut: "x.tar.gz" gives "x.tar", and ".env" gives an empty
            // string.
            int lastIndex = fileName.LastIndexOf(".");
            if (lastIndex < 0) return fileName;
            return fileName.Substring(0, lastIndex);
        }

        /// <summary>
        /// 获取扩展名-以小写缀格式返回，str为完整文件名称
        /// </summary>
        public static string GetFileExtension(string str)
        {
            if (string.IsNullOrEmpty(str))
                return "";
            // The last dot in the whole string is used, so input with no dot comes back unchanged
            // and not lowercased, while "C:\x\Photo.JPG" gives "jpg".
            int lastIndex = str.LastIndexOf(".");
            if (lastIndex < 0) return str;
            string fileName = str.Remove(0, lastIndex + 1);
            return fileName.ToLower();
        }

        /// <summary>
        /// 删除单个文件
        /// </summary>
        public static void DeleteFileTarget(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 删除文件-指定文件夹下的全部文件，不递归删除
        /// </summary>
        /// <param name="directoryPath">指定文件夹路径</param> 
        /// <param name="searchList">搜索文件夹中的文件名称匹配的列表，当列表为null或为空时，删除文件夹内所有文件</param>
        /// <param name="skipList">可跳过删除的文件匹配名称列表，当列表为null或为空时，没有跳过的文件</param>
        /// <param name="unDeleteDirPath">不删除当前路径的文件夹</param>
        public static void DeleteFile(string directoryPath, List<string> searchList = null, List<string> skipList = null, string unDeleteDirPath = "")
        {
            try
            {
                //文件夹参数不合法，不删除
                bool dirIsNull = DirIsNull(directoryPath);
                // Returns when the folder is missing, or when it was empty and DirIsNull has just
                // removed it.
                if (dirIsNull) return;

                // Only files directly inside the folder are listed; subfolders are left to
                // DeleteFileAll.
                FileInfo[] infosInfos = new DirectoryInfo(directoryPath).GetFiles();
                bool fileIsContain = false;
                for (int index = 0; index < infosInfos.Length; index++)
                {
                    //跳过删除的文件判断 匹配则跳过
                    fileIsContain = ContainName(infosInfos[index].FullName, skipList);
                    // Skip matches win over search matches. Both test substrings of the full path,
                    // so a folder name in the path can match as well.
                    if (fileIsContain) continue;

                    //search删除的文件判断 不匹配则跳过
                    if (searchList == null || searchList.Count == 0)
                        DeleteFileTarget(infosInfos[index].FullName);
                    else
                    {
                        // Search-matched files are deleted with File.Delete, so a failure here
                        // ends the whole loop through the outer catch. Unfiltered deletes go
                        // through DeleteFileTarget, which fails one file at a time.
                        fileIsContain = ContainName(infosInfos[index].FullName, searchList);
                        if (fileIsContain)
                            File.Delete(infosInfos[index].FullName);
                    }
                }

                //删除完文件后再判断一次，文件夹是空的话直接清除
                DirIsNull(directoryPath, unDeleteDirPath);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 删除文件-指定文件夹下的全部文件，递归删除
        /// </summary>
        /// <param name="directoryPath">指定文件夹路径</param> 
        /// <param name="searchList">搜索文件夹中的文件名称匹配的列表，当列表为null或为空时，删除文件夹内所有文件</param>
        /// <param name="skipList">可跳过删除的文件匹配名称列表，当列表为null或为空时，没有跳过的文件</param>
        /// <param name="unDeleteDirPath">不删除当前路径的文件夹 当文件夹删除没有文件时会删除此文件夹</param>
        public static void DeleteFileAll(string directoryPath, List<string> searchList = null, List<string> skipList = null, string unDeleteDirPath = "")
        {
            try
            {
                //文件夹参数不合法，不删除
                bool dirIsNull = DirIsNull(directoryPath, unDeleteDirPath);
                // Files in this folder are handled first, then each subfolder recursively, and
                // finally the folder is checked again for emptiness.
                if (dirIsNull) return;

                //删除所有指定文件
                DeleteFile(directoryPath, searchList, skipList, unDeleteDirPath);

                //递归删除全部文件夹中的文件
                DirectoryInfo d1 = new DirectoryInfo(directoryPath);
                DirectoryInfo[] dds = d1.GetDirectories();
                foreach (DirectoryInfo z in dds)
                {
                    // Subfolders are visited without unDeleteDirPath, so any subfolder left empty
                    // is removed. The protection applies only at the level where it was passed.
                    DeleteFileAll(z.FullName, searchList, skipList);
                }

                //删除完文件后再判断一次，文件夹是空的话直接清除
                DirIsNull(directoryPath, unDeleteDirPath);
            }
            catch (Exception) { }
        }
         

        #endregion

        #region 文件操作-List

        //文件夹参数不合法，不删除
        private static bool DirIsNull(string directoryPath, string unDeleteDirPath = "")
        {
            try
            {
                // Returns true when the caller should stop: a missing path, an empty folder or any
                // error. It returns false only for an existing folder that holds files or
                // subfolders.
                if (string.IsNullOrEmpty(directoryPath) || !Directory.Exists(directoryPath))
                    return true;
                //判断文件夹是否为空
                DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
                DirectoryInfo[] dInfo = directoryInfo.GetDirectories();
                FileInfo[] fInfo = directoryInfo.GetFiles();
                //文件夹为空，删除文件夹
                if (dInfo.Length == 0 && fInfo.Length == 0)
                {
                    // An empty folder is deleted unless its path equals unDeleteDirPath exactly.
                    // Equals is an ordinal, case-sensitive compare, so the same folder written
                    // another way is still deleted.
                    if (!directoryPath.Equals(unDeleteDirPath))
                    {
                        directoryInfo.Delete();
                    }
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// 文件名中是否包含nameList中的字符串
        /// </summary>
        private static bool ContainName(string fileFullName, List<string> nameList)
        {
            if (nameList == null || nameList.Count == 0)
                return false;
            for (int index = 0; index < nameList.Count; index++)
            {
                // Case-sensitive substring test that returns on the first hit; a null or empty
                // list never matches.
                if (fileFullName.Contains(nameList[index]))
                    return true;
            }
            return false;
        }

        #endregion

        #region 文件类型

        private static Encoding GetEncodeType(FileStream fs)
        {
            //UTF8 BOM不是必须的，有些编辑器会在UTF8文件头生成EF BB BF作为UTF8格式的标志
            try
            {
                byte[] Unicode = new byte[] { 0xFF, 0xFE, 0x41 };
                byte[] UnicodeBIG = new byte[] { 0xFE, 0xFF, 0x00 };
                byte[] UTF8 = new byte[] { 0xEF, 0xBB, 0xBF }; //带BOM

                Encoding targetEncoding = Encoding.Default;
                BinaryReader br = new BinaryReader(fs, Encoding.Default);
                // The length goes through int.TryParse, so a file larger than int.MaxValue bytes
                // gives 0 and nothing is read. Otherwise the whole file is loaded into memory.
                int.TryParse(fs.Length.ToString(), out int fLen);
                byte[] tByteArray = br.ReadBytes(fLen);
                // Bytes that form valid UTF-8, including pure ASCII and an empty array, give UTF8
                // before any byte order mark is examined. Otherwise the first three bytes are
                // compared. A non-UTF-8 file shorter than three bytes throws on indexing, and the
                // catch returns Encoding.Default. Data ending inside a multibyte sequence makes
                // IsUTF8Bytes throw, which also ends in Encoding.Default.
                if (IsUTF8Bytes(tByteArray) || (tByteArray[0] == 0xEF && tByteArray[1] == 0xBB && tByteArray[2] == 0xBF))
                    return Encoding.UTF8;
                else if (tByteArray[0] == 0xFE && tByteArray[1] == 0xFF && tByteArray[2] == 0x00)
                    return Encoding.BigEndianUnicode;
                else if (tByteArray[0] == 0xFF && tByteArray[1] == 0xFE && tByteArray[2] == 0x41)
                    return Encoding.Unicode;
                return targetEncoding;
            }
            catch (System.Exception)
            {
                return Encoding.Default;
            }
        }

        private static bool IsUTF8Bytes(byte[] data)
        {
            // charByteCounter minus 1 is the number of continuation bytes still due; at 1, the
            // next byte must start a new character.
            int charByteCounter = 1; //计算当前正分析的字符应还有的字节数 
            byte curByte; //当前分析的字节. 

            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];

                if (charByteCounter == 1)
                {
                    // Bytes below 0x80 are ASCII and need nothing more. For a lead byte, the loop
                    // counts its leading 1 bits by shifting left within the byte: 0xC3 (110xxxxx)
                    // gives 2 and 0xE4 (1110xxxx) gives 3. A count of 1 means a stray 10xxxxxx
                    // byte, and a count above 6 is rejected.
                    if (curByte >= 0x80)
                    {
                        //判断当前 
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            charByteCounter++;
                        }

                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X 
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Each continuation byte must have 10 as its top two bits; any other byte ends
                    // the check with false.
                    if ((curByte & 0xC0) != 0x80)
                    {
                        return false;
                    }

                    charByteCounter--;
                }
            }

            // Data that ends in the middle of a character throws instead of returning false.
            if (charByteCounter > 1)
            {
                throw new Exception("非预期的byte格式");
            }

            return true;
        }

        #endregion
    }
}
