using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 命令
    /// </summary>
    [DbTable("TOOL_Command")]
    public class CommandInfoDB
    {
        /// <summary>
        /// 唯一编号
        /// </summary>
        [DbKey]
        public string KeyID { get; set; }

        /// <summary>
        /// 图标名称
        /// </summary>
        public string IconName { get; set; }

        /// <summary>
        /// 执行程序名称
        /// </summary>
        public string ExeName { get; set; }

        /// <summary>
        /// 执行程序路径
        /// </summary>
        public string ExePath { get; set; }

        /// <summary>
        /// 执行参数
        /// </summary>
        public string ExeParams { get; set; }

        /// <summary>
        /// 执行类型
        /// </summary>
        public string ExeType { get; set; }
    }
}
