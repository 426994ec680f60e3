/*
 * Adds queue fields to NoticeInfoEx: a state, a default multiple, a buy start rank, an auto-add
 * flag and a details string.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class NoticeInfoExQueue : NoticeInfoEx
    {
        /// <summary>
        /// 状态
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// 默认倍数
        /// </summary>
        public string DefaultBeiShu { get; set; }

        /// <summary>
        /// 购买起始期号
        /// </summary>
        public string BuyBeginRank { get; set; }

        /// <summary>
        /// Separate from the inherited CurrentLost; setting one leaves the other unchanged.
        /// </summary>
        public int QueueCurrentLost { get; set; }

        /// <summary>
        /// 自动加入队列
        /// </summary>
        public string AutoAddToQueue { get; set; }

        public string DetailsStr { get; set; }
    }
}
