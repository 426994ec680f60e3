/*
 * Maps a row of RENBEDOR_DetailsInDoc; every column, PositionIndex included, is a string, so
 * numeric use needs parsing.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    //详细数据表单
    [DbTable("RENBEDOR_DetailsInDoc")]
    public class DetailsInDocInfoDB
    {
        public string KeyID { get; set; }

        public string CpTypeName { get; set; }

        public string PositionName { get; set; }

        public string SingleNumber { get; set; }

        public string Details { get; set; }

        public string PositionIndex { get; set; }
    }
}
