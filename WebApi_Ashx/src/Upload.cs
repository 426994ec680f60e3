/*
 * Saves files posted to an ASP.NET handler under a configured root folder and answers with JSON
 * describing them. StartUpload and StartUploadMany both check that the request has files and then
 * call GetFileList. A null or empty result from GetFileList becomes the 上传失败 reply. GetFileList
 * saves each kept file under a new GUID name that keeps the extension, skips listed script-type
 * extensions, and can write two resized copies of pictures. Subclasses change the naming and
 * resizing through the virtual hooks.
 */
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.Logic;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.GalnoVia;

namespace WebApi_Ashx
{
    /// <summary>
    /// 上传文件基类
    /// </summary>
    public class BaseUploadHandler : BaseHandler
    {
        /// <summary>
        /// Builds the reply from list[0] only, so when several files are posted all kept files are
        /// saved but only the first is reported. An exception inside GetFileList arrives here as
        /// null and gets the same reply as an empty list.
        /// </summary>
        public void StartUpload(HttpContext context, JObject jsonObj, string dirPath)
        {
            if (context.Request.Files.Count == 0)
            {
                this.ToJsonResultFail(context, "无任何文件");
                return;
            }
            List<FileEntity> list = this.GetFileList(context, jsonObj, dirPath);
            if (list == null || list.Count == 0)
            {
                this.ToJsonResultFail(context, "上传失败");
                return;
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("fileName", list[0].fileName);
            dic.Add("fileNameGuid", list[0].fileNameGuid);
            dic.Add("fileUrl", list[0].fileUrl);
            dic.Add("filePath", list[0].filePath);
            dic.Add("fileType", list[0].fileType);
            this.ToJsonResultDic(context, null, dic);
        }

        /// <summary>
        /// Runs the same checks as StartUpload, but the whole list goes through
        /// UtilForT.ToDataTable, so the caller gets every kept file rather than only the first.
        /// </summary>
        public void StartUploadMany(HttpContext context, JObject jsonObj, string dirPath)
        {
            if (context.Request.Files.Count == 0)
            {
                this.ToJsonResultFail(context, "无任何文件");
                return;
            }
            List<FileEntity> list = this.GetFileList(context, jsonObj, dirPath);
            if (list == null || list.Count == 0)
            {
                this.ToJsonResultFail(context, "上传失败");
                return;
            }
            DataTable dt = RENBEDOR.Service.CommonUtil.UtilForT.ToDataTable<FileEntity>(list, false);
            this.ToJsonResultDt(context, dt);
        }
        /// <summary>
        /// 处理文件名
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public virtual string HandleFileName(string fileName)
        {
            // GetFileList calls this before it reads the extension, so an override that changes
            // the extension also changes the stored name and the block check.
            return fileName;
        }
        /// <summary>
        /// 获取上传路径
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual string GetDirPath(HttpContext context, JObject jsonObj)
        {
            return "";
        }
        /// <summary>
        /// 是否进行图片压缩
        /// </summary>
        /// <returns></returns>
        public virtual bool NeedCutImage()
        {
            // GetFileList reads this once per batch, so returning false skips the s_ and m_ copies
            // for every file in the request.
            return true;
        }
        /// <summary>
        /// 上传之后返回上传的文件列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dirPath"></param>
        /// <returns></returns>
        private List<FileEntity> GetFileList(HttpContext context, JObject jsonObj, string dirPath)
        {
            try
            {
                // rootDir, dirPath and the GUID name are joined with no separator, so rootDir and
                // dirPath each need a trailing separator. dirPath is also placed after file/ in
                // the stored relative path.
                string rootDir = RENBEDOR.Service.CommonUtil.UtilForAppConfig.GetAppSettingVal("FileRootDir", "");
                string currUploadFilePath = rootDir + dirPath;
                if (!System.IO.Directory.Exists(currUploadFilePath))
                {
                    System.IO.Directory.CreateDirectory(currUploadFilePath);
                }
                System.Web.HttpPostedFile file = null;
                string realFileName = "";
                string fileGuidName = "";
                //完整的物理绝对路径
                string fileAllPath = "";
                string realFileExtName = "";
                string fileGuideName = "";
                //相对路径(绑定数据库进行存储的路径)
                string fileOtherPath = "";
                //返回的上传的文件json集合
                List<FileEntity> returnFileList = new List<FileEntity>();
                FileEntity fileEntity = null;


                bool bCutImage = this.NeedCutImage();
                bool isPic = false;
                for (int i = 0; i < context.Request.Files.Count; i++)
                {
                    file = context.Request.Files[i];
                    if (!string.IsNullOrEmpty(file.FileName))
                    {
                        // When the fileName parameter is present it replaces the posted name for
                        // every file, so a multi-file post with it set gives all entries the same
                        // fileName.
                        realFileName = GetParamVal(context, jsonObj, "fileName");
                        if (string.IsNullOrEmpty(realFileName))
                        {
                            //文件名
                            realFileName = file.FileName;
                        }
                        //处理文件名
                        realFileName = this.HandleFileName(realFileName);

                        realFileExtName = GetFileType(realFileName);
                        // Blocked files are skipped without a message, and if every file is
                        // skipped the empty list leads to the failure reply.
                        if (IsBlockedExtension(realFileExtName))
                        {
                            continue;
                        }
                        fileGuideName = System.Guid.NewGuid().ToString();
                        // For example, a.pdf is stored as <guid>.pdf, while a name whose type is 无
                        // is stored as the bare GUID, so the stored name doesn't depend on the
                        // client's name.
                        fileGuidName = realFileExtName.Equals("无") ? fileGuideName : fileGuideName + "." + realFileExtName;
                        fileAllPath = currUploadFilePath + fileGuidName;
                        file.SaveAs(fileAllPath);
                        // Only a file that exists on disk after SaveAs is listed, but the resizing
                        // step below still runs either way.
                        if (System.IO.File.Exists(fileAllPath))
                        {
                            //保存的文件的相对路径:file/fileType/
                            fileOtherPath = "file/" + dirPath + fileGuidName;
                            string fileUrl = GetFileUrl(fileOtherPath);
                            fileEntity = new FileEntity();
                            fileEntity.fileName = realFileName;
                            fileEntity.fileNameGuid = fileGuidName;
                            fileEntity.fileUrl = fileUrl;
                            fileEntity.filePath = fileOtherPath;
                            fileEntity.fileType = realFileExtName;
                            returnFileList.Add(fileEntity);
                        }
                        isPic = RENBEDOR.Service.CommonUtil.UtilForString.IsPic(realFileExtName);
                        if (bCutImage)
                        {
                            if (isPic)
                            {
                                // The two copies sit beside the original with s_ and m_ prefixes
                                // and differ only in the 120 and 500 arguments. They are not
                                // listed in the returned entities.
                                CutImageService.FixedHeight(fileAllPath, currUploadFilePath + "s_" + fileGuidName, 120, 90, 300, true);
                                CutImageService.FixedHeight(fileAllPath, currUploadFilePath + "m_" + fileGuidName, 500, 90, 300, true);
                            }
                        }
                    }
                }
                return returnFileList;
            }
            catch (Exception)
            {
                // Any exception, including one from SaveAs or resizing, discards the whole list,
                // while files already written stay on disk.
                return null;
            }
        }

        private static readonly HashSet<string> BlockedExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "asp", "aspx", "ashx", "asmx", "asax", "ascx", "axd", "cer", "asa", "cdx", "cshtml", "vbhtml",
            "svc", "soap", "rem", "shtml", "shtm", "stm", "php", "jsp"
        };

        private static bool IsBlockedExtension(string extName)
        {
            // Keeps the text before the first colon and trims spaces and trailing dots. For
            // example, "ASPX. " becomes ASPX and "php:x" becomes php, and both match because the
            // set ignores case. Null is treated as empty.
            string ext = (extName ?? "").Split(':')[0].Trim().TrimEnd('.', ' ');
            return BlockedExtensions.Contains(ext);
        }

        /// <summary>
        /// 获取文件类型
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetFileType(string fileName)
        {
            // A null or empty extension becomes 无, so extensionless files carry a visible marker
            // in fileType.
            string fileExtension = UtilForIO.GetFileExtension(fileName);
            if (!string.IsNullOrEmpty(fileExtension))
            {
                return fileExtension;
            }
            return "无";
        }

        /// <summary>
        /// 获取文件下载路径FileUrl
        /// </summary>
        /// <param name="filePath">file/fileType/2019/09/18/ba853d8f-1570-465a-8074-abb0ac817d7a.jpeg</param>
        /// <returns></returns>
        private string GetFileUrl(string filePath)
        {
            // The two strings are joined with no separator, so FileDomain needs a trailing slash
            // to form a valid URL.
            string fileDomain = RENBEDOR.Service.CommonUtil.UtilForAppConfig.GetAppSettingVal("FileDomain", "");
            return fileDomain + filePath;
        }
    }

    /// <summary>
    /// 上传文件实体
    /// </summary>
    public class FileEntity
    {
        /// <summary>
        /// 原有文件名称
        /// </summary>
        public string fileName { get; set; }
        /// <summary>
        /// guid文件名称
        /// </summary>
        public string fileNameGuid { get; set; }
        /// <summary>
        /// 完整的文件下载路径
        /// </summary>
        public string fileUrl { get; set; }
        /// <summary>
        /// 相对文件下载路径:file/fileType/2019/09/18/ba853d8f-1570-465a-8074-abb0ac817d7a.jpeg
        /// </summary>
        public string filePath { get; set; }
        /// <summary>
        /// 文件类型(不带点)
        /// </summary>
        public string fileType { get; set; }
    }
}
