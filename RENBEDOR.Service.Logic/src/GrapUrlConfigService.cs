/*
 * Exposes a single shared instance through UtilForSingletonT; the class declares no other members.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.Logic
{
    public class GrapUrlConfigService
    {
        public static GrapUrlConfigService GetInstance()
        {
            return UtilForSingletonT<GrapUrlConfigService>.Instance;
        }
    }
}
