using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 玩法分类
    /// </summary>
    public enum BuyKind
    {
        /// <summary>
        /// Stored indexes depend on this order starting at 0; insert new members only at the end.
        /// </summary>
        [EnumAttribute("对子")] SameData = 0,
        [EnumAttribute("和值")] SumValue,

        [EnumAttribute("复式")] FixData,
        [EnumAttribute("独胆")] SingleData,

        [EnumAttribute("跨度")] SpanData,

        [EnumAttribute("大小单双")] SpecialData,

        [EnumAttribute("混合复式")] MixFixData,

        [EnumAttribute("混合独胆")] MixSingleData,

        [EnumAttribute("和尾")] SumValueLast,

        [EnumAttribute("特殊复式")] SpecialFixData,

        [EnumAttribute("混合单双")] MixSpecialData,

        [EnumAttribute("AB胆")] AB胆,
        [EnumAttribute("复式包含")] FixContain,
        [EnumAttribute("复式包含分组")] FixContainGroupBy,
        [EnumAttribute("三星复式")] FixData3,
        [EnumAttribute("四星复式")] FixData4,
        [EnumAttribute("五星复式")] FixData5,
        [EnumAttribute("复式号码")] FixNum,
        [EnumAttribute("自由")] Freedom,
        [EnumAttribute("多位置")] ManyPosition,
        [EnumAttribute("蚂蚁复式")] MaYiFuShi,
        [EnumAttribute("混合")] Mix,
        [EnumAttribute("混合一码")] MixOneNum,
        [EnumAttribute("多位置组合")] MultiPosition,
        [EnumAttribute("一码")] OneNum,
        [EnumAttribute("其他混合")] OtherMix,
        [EnumAttribute("位置号码")] PositionsNum,
        [EnumAttribute("单式")] SingleSingles,
        [EnumAttribute("Tdjh")] Tdjh,
        [EnumAttribute("三星单式")] ThreeSingle,
        [EnumAttribute("投注")] TouZhu,
        [EnumAttribute("值范围")] ValueRange,
        [EnumAttribute("像")] 像,
        [EnumAttribute("单双")] 单双,
        [EnumAttribute("古定包组")] 古定包组,
        [EnumAttribute("和")] 和,
        [EnumAttribute("定位")] 定位,
        [EnumAttribute("定单双")] 定单双,
        [EnumAttribute("无")] 无,
        [EnumAttribute("混合单式")] 混合单式,
        [EnumAttribute("特殊玩法")] 特殊玩法,
        [EnumAttribute("直选")] 直选,
        [EnumAttribute("组选")] 组选,
        [EnumAttribute("综合玩法")] 综合玩法,
        [EnumAttribute("號碼複式")] 號碼複式,
        [EnumAttribute("號碼複式2")] 號碼複式2,
        [EnumAttribute("龙虎1V1")] 龙虎1V1,
        [EnumAttribute("龙虎和")] 龙虎和,
    }
}
