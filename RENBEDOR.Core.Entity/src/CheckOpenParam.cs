/*
 * Bundles a HasOpen flag with open rank, running rank, current lost and message strings.
 */
namespace RENBEDOR.Core.Entity
{
    public class CheckOpenParam
    {
        public bool HasOpen { get; set; }

        public string OpenRank { get; set; }

        public string RunningRank { get; set; }

        public string CurrentLost { get; set; }

        public string Message { get; set; }
    }
}
