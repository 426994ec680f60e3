/*
 * Lists the play categories as an enum, with EnumAttribute text giving each member its Chinese
 * display label.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 玩法分类
    /// </summary>
    public enum BuyKind
    {
        /// <summary>
        /// Only SameData is numbered explicitly and the rest count up from 0, so MaYiFuShi is 11
        /// and 龙虎1V1 is 19; inserting or reordering members shifts every later value.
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

        [EnumAttribute("蚂蚁复式")] MaYiFuShi,
        [EnumAttribute("像")] 像,
        [EnumAttribute("单双")] 单双,
        [EnumAttribute("和")] 和,
        [EnumAttribute("定位")] 定位,
        [EnumAttribute("定单双")] 定单双,
        [EnumAttribute("號碼複式")] 號碼複式,
        [EnumAttribute("號碼複式2")] 號碼複式2,
        [EnumAttribute("龙虎1V1")] 龙虎1V1,
    }
}
