/*
 * Maps a row of RENBEDOR_BuyType, mixing required int columns with nullable ones and with
 * numeric-looking text such as BeiShu.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    [DbTable("RENBEDOR_BuyType")]
    public class BuyTypeDB
    {
        public string KeyID { get; set; }

        public int TypeIndex { get; set; }

        public string TypeName { get; set; }

        public int PositionTypeIndex { get; set; }

        public string Details { get; set; }

        /// <summary>
        /// Nullable from here through BestFilter, so a missing value reads as null rather than 0;
        /// check HasValue before doing arithmetic.
        /// </summary>
        public int? NumberCount { get; set; }

        public int? LargestLost { get; set; }

        public int? SecondLost { get; set; }

        public int? NormalFilter { get; set; }

        public int? BetterFilter { get; set; }

        public int? BestFilter { get; set; }

        public string InsertToNotice { get; set; }

        public string InsertToQueue { get; set; }

        public string BeiShu { get; set; }

        /// <summary>
        /// Held as text, so an ordinal string sort puts "10" before "2".
        /// </summary>
        public string OrderIndex { get; set; }

        /// <summary>
        /// 购买类型ID
        /// </summary>
        public int? BuyKindIndex { get; set; }

        /// <summary>
        /// 购买类型文本
        /// </summary>
        public string BuyKindText { get; set; }
    }
}
