/*
 * Maps a row of RENBEDOR_BeiShu, holding the multiple, remarks and order index as strings.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    [DbTable("RENBEDOR_BeiShu")]
    public class BeiShuInfoDB
    {
        public string KeyID { get; set; }

        public string BeiShu { get; set; }

        public string Remarks { get; set; }

        public string OrderIndex { get; set; }
    }
}
