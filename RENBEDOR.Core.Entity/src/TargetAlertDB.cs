/*
 * Maps a row of RENBEDOR_AlertTarget whose columns are all strings, including the target position
 * ID, name and type.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    //目标提醒配置数据表ESC_AlertTarget
    [DbTable("RENBEDOR_AlertTarget")]
    public class TargetAlertDB
    {
        public string KeyID { get; set; }

        public string EnumName { get; set; }

        public string CpTypeIndex { get; set; }

        public string CpTypeText { get; set; }

        public string TargetNumber { get; set; }

        public string TargetPositionID { get; set; }

        public string TargetPositionName { get; set; }

        public string TargetPositionType { get; set; }

        /// <summary>
        /// Held as text, so comparing it with int lost counts needs parsing.
        /// </summary>
        public string TargetLost { get; set; }

        public string OrderIndex { get; set; }
    }
}
