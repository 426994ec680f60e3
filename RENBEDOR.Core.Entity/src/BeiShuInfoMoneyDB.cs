using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    //倍数、金额详情
    [DbTable("RENBEDOR_BeiShuMoney")]
    public class BeiShuInfoMoneyDB
    {
        /// <summary>
        /// Money columns are double, so running totals can pick up rounding error, e.g. adding 0.1
        /// ten times gives 0.9999999999999999.
        /// </summary>
        public string KeyID { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 倍数
        /// </summary>
        public int BeiShu { get; set; }

        /// <summary>
        /// 本期投入
        /// </summary>
        public double BenQiTouRu { get; set; }

        /// <summary>
        /// 累计投入
        /// </summary>
        public double LeiJiTouRu { get; set; }

        /// <summary>
        /// 累计盈利
        /// </summary>
        public double LeiJiYingLi { get; set; }
    }
}
