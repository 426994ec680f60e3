using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 网站信息
    /// </summary>
    [DbTable("RENBEDOR_BuyPlace")]
    public class BuyPlaceInfoDB
    {
        /// <summary>
        /// Betting site row; Award and CpTypes are held as single strings.
        /// </summary>
        public string KeyID { get; set; }

        /// <summary>
        /// 网站名称
        /// </summary>
        public string PlaceName { get; set; }

        /// <summary>
        /// 网站URL
        /// </summary>
        public string NormalUrl { get; set; }

        /// <summary>
        /// 网站URL
        /// </summary>
        public string ElseUrl { get; set; }

        /// <summary>
        /// 彩种投注注水比例
        /// </summary>
        public string Award { get; set; }

        /// <summary>
        /// 投注彩种
        /// </summary>
        public string CpTypes { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string State { get; set; }
        
    }
}
