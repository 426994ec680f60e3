/*
 * Reuses every AppParams property unchanged under a distinct type name.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class AppParamsNote : AppParams
    {
    }
}
