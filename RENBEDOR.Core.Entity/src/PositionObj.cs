using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{

    /// <summary>
    /// Position display item; PositionIdArray and PositionNameArray are expected to line up by
    /// index.
    /// </summary>
    public class PositionObj : EnumObj
    {
        /// <summary>
        /// 枚举类型
        /// </summary>
        public PositionType Type { get; set; }

        /// <summary>
        /// 位置编号
        /// </summary>
        public string PositionId { get; set; }

        /// <summary>
        /// 位置名称
        /// </summary>
        public string PositionName { get; set; }

        /// <summary>
        /// 位置编号数组
        /// </summary>
        public string[] PositionIdArray { get; set; } 

        /// <summary>
        /// 位置名数组
        /// </summary>
        public string[] PositionNameArray { get; set; }

        /// <summary>
        /// 位置索引
        /// </summary>
        public int PositionIndex { get; set; } 
    }
}
