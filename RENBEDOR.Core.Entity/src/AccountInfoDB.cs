using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// Monthly account row; money fields are strings, so sums need parsing first.
    /// </summary>
    [DbTable("RENBEDOR_Account")]
    public class AccountInfoDB
    {
        /// <summary>
        /// Money values are text; parse them before any arithmetic, and check for empty values.
        /// </summary>
        public string KeyID { get; set; }

        /// <summary>
        /// 年份
        /// </summary>
        public string Year { get; set; }

        /// <summary>
        /// 月份
        /// </summary>
        public string Month { get; set; }

        /// <summary>
        /// 投注方式
        /// </summary>
        public string BuyPlace { get; set; }

        /// <summary>
        /// 初始资金
        /// </summary>
        public string InitMoney { get; set; }

        /// <summary>
        /// 上期金额
        /// </summary>
        public string LastMoney { get; set; }

        /// <summary>
        /// 本期投入
        /// </summary>
        public string InputMoney { get; set; }

        /// <summary>
        /// 本期回报
        /// </summary>
        public string OutputMoney { get; set; }

        /// <summary>
        /// 本期结余
        /// </summary>
        public string ResultMoney { get; set; }

        /// <summary>
        /// 投注日期
        /// </summary>
        public string BuyTime { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public string OperateTime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

    }
}
