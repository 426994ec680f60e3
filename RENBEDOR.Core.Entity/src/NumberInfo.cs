/*
 * Maps a row of RENBEDOR_NumberBase; NumberHistory and NumberLatest inherit its columns.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 彩票期号信息
    /// </summary>
    [DbTable("RENBEDOR_NumberBase")]
    public class NumberInfo
    {
        public string TypeIndex { get; set; }

        public string TypeText { get; set; }
        public decimal NumId { get; set; }

        /// <summary>
        /// Excluded from the table and computed from NumId. The empty private setter discards
        /// writes, and decimal keeps its scale, so 123.0m reads as "123.0".
        /// </summary>
        [IsNotDbColumn]
        public string NumIdStr { get { return this.NumId.ToString(); } private set { } }

        public string Date { get; set; }
        /// <summary>
        /// 期号
        /// </summary>
        public int RankId { get; set; }

        public string RankIdStr { get; set; }

        public string Number { get; set; }

        public string Time { get; set; }
    }
}
