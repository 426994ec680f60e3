/*
 * Lists every bet kind as one enum, grouped by region into two-sided, single-digit, span,
 * fixed-position, trend, special, mixed and sum-tail bets. Each member carries an Enum attribute
 * whose text is its Chinese display label. No values are assigned, so each member's integer
 * follows declaration order from zero, and inserting or reordering members renumbers every member
 * after it.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 下注类型
    /// </summary>
    public enum BuyType
    {
        #region 两面盘
        /// <summary>
        /// 两星对子(取值范围 00-99)
        /// </summary>
        [Enum("两星对子")]
        SameData_2,
        /// <summary>
        /// 三星对子(取值范围 000-999)
        /// </summary>
        [Enum("三星对子")]
        SameData_3,
        /// <summary>
        /// 四星对子(取值范围 0000-9999)
        /// </summary>
        [Enum("四星对子")]
        SameData_4,
        /// <summary>
        /// 五星对子(取值范围 00000-99999)
        /// </summary>
        [Enum("五星对子")]
        SameData_5,
        /// <summary>
        /// 两星和值(取值范围2-18)
        /// </summary>
        [Enum("两星和值")]
        SumValue_2,
        /// <summary>
        /// 三星和值(取值范围0-27)
        /// </summary>
        [Enum("三星和值")]
        SumValue_3,
        /// <summary>
        /// 四星和值(取值范围0-36)
        /// </summary>
        [Enum("四星和值")]
        SumValue_4,
        /// <summary>
        /// 五星和值(取值范围0-45)
        /// </summary>
        [Enum("五星和值")]
        SumValue_5,
        #endregion

        #region 独胆
        /// <summary>
        /// 一星独胆(取值范围0-9)(用于非HBGA)
        /// </summary>
        [Enum("一星独胆")]
        SingleData_1,
        /// <summary>
        /// 两星独胆(取值范围0-9)
        /// </summary>
        [Enum("两星独胆")]
        SingleData_2,
        /// <summary>
        /// 三星独胆(取值范围0-27)
        /// </summary>
        [Enum("三星独胆")]
        SingleData_3,
        /// <summary>
        /// 四星独胆(取值范围0-36)
        /// </summary>
        [Enum("四星独胆")]
        SingleData_4,
        /// <summary>
        /// 五星独胆(取值范围0-45)
        /// </summary>
        [Enum("五星独胆")]
        SingleData_5,
        #endregion

        #region 跨度
        /// <summary>
        /// 两星跨度(取值范围0-9)
        /// </summary>
        [Enum("两星跨度")]
        SpanData,
        #endregion

        #region 定位胆
        /// <summary>
        /// 一星三码
        /// </summary>
        [Enum("一星三码")]
        FixData_1_3,
        /// <summary>
        /// Fixed-position members from here on have no summary; the first number in the name
        /// matches the 星 count in the label and the second the 码 count, so FixData_1_4 is labelled
        /// 一星四码.
        /// </summary>
        [Enum("一星四码")]
        FixData_1_4,
        [Enum("一星五码")]
        FixData_1_5,
        [Enum("一星六码")]
        FixData_1_6,
        [Enum("一星七码")]
        FixData_1_7,
        /// <summary>
        /// Two-star variants run from four to eight codes, one higher at each end than the one-star
        /// range of three to seven.
        /// </summary>
        [Enum("两星四码")]
        FixData_2_4,
        [Enum("两星五码")]
        FixData_2_5,
        [Enum("两星六码")]
        FixData_2_6,
        [Enum("两星七码")]
        FixData_2_7,
        [Enum("两星八码")]
        FixData_2_8,
        /// <summary>
        /// Three-star variants shift up by one again, covering five to nine codes.
        /// </summary>
        [Enum("三星五码")]
        FixData_3_5,
        [Enum("三星六码")]
        FixData_3_6,
        [Enum("三星七码")]
        FixData_3_7,
        [Enum("三星八码")]
        FixData_3_8,
        [Enum("三星九码")]
        FixData_3_9,
        #endregion

        #region 趋势
        /// <summary>
        /// 大小单双
        /// </summary>
        [Enum("大小单双")]
        SpecialData,
        #endregion

        #region 特殊复式
        /// <summary>
        /// 特殊复式
        /// </summary>
        [Enum("特殊复式")]
        SpecialFixData,
        #endregion

        #region 混合下注 目前只支持HBGA
        /// <summary>
        /// 混合复式
        /// </summary>
        [Enum("混合复式")]
        MixData_Fix,

        /// <summary>
        /// 混合独胆(第1位,取1码2码3码4码)
        /// </summary>
        [Enum("混合独胆2_2")]
        MixData_Single_2_2,
        /// <summary>
        /// Label suffixes copy the member name suffixes, so MixData_Single_2_3 shows as 混合独胆2_3;
        /// this group runs from 2_2 to 2_6.
        /// </summary>
        [Enum("混合独胆2_3")]
        MixData_Single_2_3,
        [Enum("混合独胆2_4")]
        MixData_Single_2_4,
        [Enum("混合独胆2_5")]
        MixData_Single_2_5,
        [Enum("混合独胆2_6")]
        MixData_Single_2_6,

        /// <summary>
        /// 混合独胆(第2位,取2码3码4码)
        /// </summary>
        [Enum("混合独胆3_2")]
        MixData_Single_3_2,
        /// <summary>
        /// The second mixed group runs from 3_2 to 3_5.
        /// </summary>
        [Enum("混合独胆3_3")]
        MixData_Single_3_3,
        [Enum("混合独胆3_4")]
        MixData_Single_3_4,
        [Enum("混合独胆3_5")]
        MixData_Single_3_5,

        /// <summary>
        /// 混合独胆(第3位,取2码3码4码)
        /// </summary>
        [Enum("混合独胆4_2")]
        MixData_Single_4_2,
        /// <summary>
        /// The third mixed group stops at 4_4.
        /// </summary>
        [Enum("混合独胆4_3")]
        MixData_Single_4_3,
        [Enum("混合独胆4_4")]
        MixData_Single_4_4,
        #endregion

        #region 和尾
        /// <summary>
        /// Sum-tail members follow the SumValue star counts of 2 to 5 and, like the fixed-position
        /// members, have labels but no summaries.
        /// </summary>
        [Enum("两星和尾")]
        SumValueLast_2,
        [Enum("三星和尾")]
        SumValueLast_3,
        [Enum("四星和尾")]
        SumValueLast_4,
        [Enum("五星和尾")]
        SumValueLast_5,
        #endregion

        #region 混合单双
        /// <summary>
        /// Last member, declared without a trailing comma, so a member added after it needs a comma
        /// here and takes the next integer value.
        /// </summary>
        [Enum("混合单双")]
        MixData_Special
        #endregion
    }
}
