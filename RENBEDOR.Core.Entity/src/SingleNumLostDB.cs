/*
 * Maps a row of RENBEDOR_SingleNumLost: a lottery type and a position, then one int column for
 * each digit from 0 to 9.
 */
using RENBEDOR.Core.Common;


namespace RENBEDOR.Core.Entity
{
    [DbTable("RENBEDOR_SingleNumLost")]
    public class SingleNumLostDB
    {
        public int CpTypeIndex { get; set; }
        public string CpTypeName { get; set; }
        public int PositionId { get; set; }
        public string PositionName { get; set; }

        /// <summary>
        /// The underscore prefix is needed because C# identifiers cannot start with a digit; _0 to
        /// _9 follow digit order.
        /// </summary>
        public int _0 { get; set; }

        public int _1 { get; set; }

        public int _2 { get; set; }

        public int _3 { get; set; }

        public int _4 { get; set; }

        public int _5 { get; set; }

        public int _6 { get; set; }

        public int _7 { get; set; }

        public int _8 { get; set; }

        public int _9 { get; set; }
    }
}
