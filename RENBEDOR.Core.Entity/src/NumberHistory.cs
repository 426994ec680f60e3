/*
 * Has the same columns as NumberInfo, tagged with the table RENBEDOR_NumberHistory.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    [DbTable("RENBEDOR_NumberHistory")]
    public class NumberHistory : NumberInfo
    {
       
    }
}
