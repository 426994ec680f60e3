/*
 * Holds the OnUsedCpType and OnlyGrapMode settings as strings.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class GrapEntity
    {
        public string OnUsedCpType { get; set; }

        public string OnlyGrapMode { get; set; }
    }
}
