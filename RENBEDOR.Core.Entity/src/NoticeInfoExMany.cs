/*
 * Extends the queue entry with remarks, Normal, Better and Best detail strings and their times, a
 * comparison number and today's totals, all held as text. Through NoticeInfoExQueue and
 * NoticeInfoEx, it also inherits every NoticeInfoDB column.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Core.Entity
{
    public class NoticeInfoExMany : NoticeInfoExQueue
    {
        /// <summary>
        /// 备注1
        /// </summary>
        public string Remark1 { get; set; }

        /// <summary>
        /// 备注2
        /// </summary>
        public string Remark2 { get; set; }

        /// <summary>
        /// 备注3
        /// </summary>
        public string Remark3 { get; set; }

        public string ShortDetailsStr { get; set; }


        /// <summary>
        /// 普通自动分析号码
        /// </summary>
        public string NormalDetailsStr { get; set; }

        /// <summary>
        /// 较大自动分析号码
        /// </summary>
        public string BetterDetailsStr { get; set; }

        /// <summary>
        /// 特优自动分析号码
        /// </summary>
        public string BestDetailsStr { get; set; }


        /// <summary>
        /// Counterparts to the three detail strings above, held as text rather than as numbers.
        /// </summary>
        public string NormalDetailsTimes { get; set; }

        public string BetterDetailsTimes { get; set; }

        public string BestDetailsTimes { get; set; }


        public string CompareNumber { get; set; }

        /// <summary>
        /// Held as text, so numeric comparison needs parsing first.
        /// </summary>
        public string TodayAllOpenTimes { get; set; }

        public string TodayMaxLost { get; set; }
    }
}
