/*
 * Holds the AlertForMusic, AlertForForm and AutoCloseTime settings as strings, named as in
 * BasicConfigID.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class NoticeEntity
    {
        public string AlertForMusic { get; set; }

        public string AlertForForm { get; set; }

        public string AutoCloseTime { get; set; }
    }
}
