using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// Display item for a type with its Chinese and short names.
    /// </summary>
    public class CpTypeObj : EnumObj
    {
        /// <summary>
        /// 彩票类型
        /// </summary>
        public CpType Type { get; set; } 

        /// <summary>
        /// 中文名
        /// </summary>
        public string CnName { get; set; }

        /// <summary>
        /// 彩票简称
        /// </summary>
        public string ShortName { get; set; }
    }
}
