using RENBEDOR.Core.Common;
using System;

namespace RENBEDOR.Core.Entity
{
    //事项表Schedule
    [DbTable("TOOL_Schedule")]
    public class ScheduleInfoDB
    {
        /// <summary>
        /// Schedule item; IsFinish is held as text, not bool.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 已完成
        /// </summary>
        public string IsFinish { get; set; }

        /// <summary>
        /// 事项类型
        /// </summary>
        public string Type { get; set; }
    }
}
