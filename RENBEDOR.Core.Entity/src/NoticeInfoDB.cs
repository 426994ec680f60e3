/*
 * Maps a row of RENBEDOR_Notice, storing each category as an int index beside its text.
 * NoticeInfoEx, NoticeInfoExQueue and NoticeInfoExMany inherit these columns in turn.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    [DbTable("RENBEDOR_Notice")]
    public class NoticeInfoDB
    {
        public string KeyID { get; set; }

        public int BuyKindIndex { get; set; }

        public int BuyTypeIndex { get; set; }

        public string BuyTypeText { get; set; }

        public int CpTypeIndex { get; set; }

        public string CpTypeText { get; set; }

        public int PositionTypeIndex { get; set; }

        public string PositionId { get; set; }

        public string PositionName { get; set; }

        /// <summary>
        /// A plain int, so it reads 0 when unset.
        /// </summary>
        public int CurrentLost { get; set; }

        public string Details { get; set; }

        public int NumberCount { get; set; }

        public string LostBeginRank { get; set; }

        public string LostEndRank { get; set; }

        public string UpdateTime { get; set; }

        /// <summary>
        /// Nullable, unlike CurrentLost, so null stays distinct from 0.
        /// </summary>
        public int? LargestLost { get; set; }

        public int? SecondLost { get; set; }
    }
}
