/*
 * Adds typed companions to the inherited int indexes: an enum and an EnumObj each for buy kind,
 * buy type, CpType and position, all set independently of the ints.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class NoticeInfoEx : NoticeInfoDB
    {
        public BuyKindObj BuyKindObj { get; set; }

        public BuyKind BuyKind { get; set; }

        public BuyTypeObj BuyTypeObj { get; set; }

        public BuyType BuyType { get; set; }


        public CpTypeObj CpTypeObj { get; set; }

        public CpType CpType { get; set; }


        public PositionObj PositionObj { get; set; }

        public PositionType PositionType { get; set; }


    }
}
