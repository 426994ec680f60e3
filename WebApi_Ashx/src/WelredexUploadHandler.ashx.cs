/*
 * Upload endpoint that runs the base dispatch and turns any exception into a generic failure
 * response. Both upload methods first pick a relative folder with GetDirPath, then pass it to the
 * base StartUpload or StartUploadMany. HandleFileName overrides a base hook so that .txt names
 * become .rtf.
 */
using RENBEDOR.Service.WELREDEX;
using Newtonsoft.Json.Linq;
using System;
using System.Web;

namespace WebApi_Ashx
{
    /// <summary>
    /// 上传接口
    /// </summary>
    public class WelredexUploadHandler : BaseUploadHandler
    {

        /// <summary>
        /// 处理请求
        /// </summary>
        /// <param name="context"></param>
        public override void ProcessRequest(HttpContext context)
        {
            try
            {
                base.ProcessRequest(context);
            }
            catch (Exception)
            {
                // The exception is discarded, so the client only ever sees this fixed message.
                ToJsonResultFail(context, "数据接口执行异常");
            }
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UploadFile(HttpContext context, JObject jsonObj)
        {
            // The folder is chosen from the request's uploadType before any file is handled.
            String fileDirPath = GetDirPath(context, jsonObj);
            // 开始上传
            StartUpload(context, jsonObj, fileDirPath);
        }

        /// <summary>
        /// 多文件上传
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UploadFileMany(HttpContext context, JObject jsonObj)
        {
            String fileDirPath = GetDirPath(context, jsonObj);
            // 开始上传
            StartUploadMany(context, jsonObj, fileDirPath);
        }
        /// <summary>
        /// 处理文件名（将txt转成rtf）
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public override string HandleFileName(string fileName)
        {
            // Replace matches anywhere in the name, so "a.txt.bak" becomes "a.rtf.bak". Only the
            // all-lower and all-upper forms change: ".Txt" stays as it is.
            fileName = fileName.Replace(".txt", ".rtf").Replace(".TXT", ".rtf");
            return fileName;
        }

        /// <summary>
        /// 取文件被保存的目录路径
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        /// <returns></returns>
        public override String GetDirPath(HttpContext context, JObject jsonObj)
        {
            string dirPath = "";
            string uploadType = GetParamVal(context, jsonObj, "uploadType");
            // A null or empty uploadType selects the default folder. Only the exact,
            // case-sensitive value "test" selects the test folder. Any other value falls through
            // to the initial dirPath.
            if (string.IsNullOrEmpty(uploadType))
            {
                //文件会被保存在根目录下的jgz文件夹中
                dirPath = "welredex/";
            }
            else if (uploadType.Equals("test"))
            {
                dirPath = "test11/22/";
            }
            return dirPath;
        }
    }
}
