/*
 * Holds nine string settings, one for each digit count 3, 4 or 5 crossed with Normal, Better or
 * Best, each named after its BasicConfigID constant.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class SingleEntity
    {
        public string Single_3_Normal { get; set; }

        public string Single_3_Better { get; set; }

        public string Single_3_Best { get; set; }

        public string Single_4_Normal { get; set; }

        public string Single_4_Better { get; set; }

        public string Single_4_Best { get; set; }

        public string Single_5_Normal { get; set; }

        public string Single_5_Better { get; set; }

        public string Single_5_Best { get; set; }
    }
}
