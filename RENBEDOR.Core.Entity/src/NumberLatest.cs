/*
 * Adds an OrderIndex string to NumberInfo, tagged with the table RENBEDOR_NumberLatest.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    [DbTable("RENBEDOR_NumberLatest")]
    public class NumberLatest : NumberInfo
    {
        public string OrderIndex { get; set; }
    }
}
