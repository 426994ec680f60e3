/*
 * Holds nine miscellaneous settings as strings, each named after its BasicConfigID constant;
 * values such as GridRowHeight or DetailsCount need parsing before numeric use.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class ElseEntity
    {
        public string FilterLevel { get; set; }

        public string LatestOpenTime { get; set; }

        public string ShowToolPanel { get; set; }

        public string GridRowHeight { get; set; }

        public string DetailsCount { get; set; }

        public string TabControlTop { get; set; }

        public string DefaultCalcReward { get; set; }

        public string DefaultCalcBuyMode { get; set; }

        public string DefaultCalcBeiShu { get; set; }
    }
}
