/*
 * Defines category labels as const Chinese display text, which is compiled into callers, so
 * changing a value means rebuilding every dependent assembly.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class ParamCommandEntity
    {
        /// <summary>
        /// Values are display text rather than identifiers, so editing the wording changes what any
        /// exact string comparison matches.
        /// </summary>
        public const string paramType_UrlZhiMing = "常用网站";

        public const string paramType_Url_Code = "技术网址";

        public const string paramType_Url_Less = "其他网址";

        public const string paramType_Windows = "系统常用";

        public const string paramType_Windows_Less = "系统其他";

        public const string paramType_Dir = "常用目录";

        public const string paramType_Dir_Less = "其他目录";

        public const string paramType_Exe = "常用程序";

        public const string paramType_Exe_Less = "其他程序";

        public const string paramType_ShutDown = "快速开关机";

        public const string paramType_Mstsc = "远程连接";

        public const string paramType_Cmd = "CMD命令";

        public const string paramType_Else = "其他";

        public const string paramType_Work = "工作处理";
    }
}
