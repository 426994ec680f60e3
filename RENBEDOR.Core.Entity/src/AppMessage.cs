using RENBEDOR.Core.Common;
using System;

namespace RENBEDOR.Core.Entity
{
    //消息表AppMessage
    [DbTable("AppMessage")]
    public class AppMessage
    {
        /// <summary>
        /// Message row; Time and TimeStamp are both held as strings.
        /// </summary>
        public string KeyId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 消息类型
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// 时间戳
        /// </summary>
        public string TimeStamp { get; set; }
    }
}
