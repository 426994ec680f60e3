/*
 * Holds the developer-mode flag and the lock password, both as strings.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class AdminEntity
    {
        public string IsDeveloperMode { get; set; }

        public string LockPassword { get; set; }
    }
}
