/*
 * Maps a row of RENBEDOR_CpType; EnumAttrCpType carries one as CpTypeConfig beside its CpType
 * value.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    //彩种配置数据表ESC_CpType
    [DbTable("RENBEDOR_CpType")]
    public class CpTypeInfoDB
    {
        public string KeyID { get; set; }

        public string EnumName { get; set; }

        public string CnName { get; set; }

        public string ShortName { get; set; }

        public string OpenRate { get; set; }

        /// <summary>
        /// Non-nullable like RankLength, so a new instance holds 0 here, whereas AbortRankIndex and
        /// AbortMinutes start as null.
        /// </summary>
        public int MaxRank { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        /// <summary>
        /// Stored as a text column, so an ordinal sort places "10" before "2".
        /// </summary>
        public string OrderIndex { get; set; }

        public int? AbortRankIndex { get; set; }

        public int? AbortMinutes { get; set; }

        public int RankLength { get; set; }

        /// <summary>
        /// 是否常规使用
        /// </summary>
        public string IsNormalUse { get; set; }

        /// <summary>
        /// 全部来源
        /// </summary>
        public string AllSource { get; set; }

        /// <summary>
        /// 当前来源
        /// </summary>
        public string CurrSource { get; set; }

    }
}
