/*
 * Adds a NeedHandle string to the inherited AppParams key-value fields.
 */
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Core.Entity
{
    public class AppParamsQueue : AppParams
    {
        public string NeedHandle { get; set; }
    }
}
