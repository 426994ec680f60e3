/*
 * Maps between BuyKind values and the Chinese key words that appear in play names. GetKeyStr gives
 * the fixed key for a kind. GetBuyKindByTypeName goes the other way by searching a name for such
 * words. The two lists are kept separately, and the reverse search uses shorter words for some
 * kinds, such as 独胆 and 大小.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class BuyKindService
    {
        private static BuyKindService instance;

        public static BuyKindService GetInstance()
        {
            if (instance == null)
            {
                instance = new BuyKindService();
            }

            return instance;
        }

        /// <summary>
        /// Kinds with no branch here return null. GetBuyTypeList in BuyTypeService passes this
        /// result straight to string.Contains, which throws ArgumentNullException on null, so
        /// callers there must pass a listed kind.
        /// </summary>
        public string GetKeyStr(BuyKind buyKind)
        {
            if (buyKind == BuyKind.FixData)
            {
                return "码";
            }
            else if (buyKind == BuyKind.SameData)
            {
                return "对子";
            }
            else if (buyKind == BuyKind.SingleData)
            {
                return "星独胆";
            }
            else if (buyKind == BuyKind.SpanData)
            {
                return "跨度";
            }
            else if (buyKind == BuyKind.SumValue)
            {
                return "和值";
            }
            else if (buyKind == BuyKind.SpecialData)
            {
                return "大小单双";
            }
            else if (buyKind == BuyKind.MixFixData)
            {
                return "混合复式";
            }
            else if (buyKind == BuyKind.MixSingleData)
            {
                return "混合独胆";
            }
            else if (buyKind == BuyKind.SumValueLast)
            {
                return "和尾";
            }
            else if (buyKind == BuyKind.SpecialFixData)
            {
                return "特殊复式";
            }
            else if (buyKind == BuyKind.MixSpecialData)
            {
                return "混合单双";
            }

            return null;
        }

        public BuyKind  GetBuyKindByTypeName(string typeName)
        {
            // The checks run in order and the first contained word wins, so the longer mixed names
            // are tested before the shorter words they contain. Otherwise 混合独胆 would match 独胆 and
            // return SingleData. A null name throws on the first Contains.
            if (typeName.Contains("混合复式"))
            {
                return BuyKind.MixFixData;
            }
            else if (typeName.Contains("混合独胆"))
            {
                return BuyKind.MixSingleData;
            }
            else if (typeName.Contains("混合单双"))
            {
                return BuyKind.MixSpecialData;
            }
            else if (typeName.Contains("特殊复式"))
            {
                return BuyKind.SpecialFixData;
            }
            else if (typeName.Contains("和值"))
            {
                return BuyKind.SumValue;
            }
            else if (typeName.Contains("独胆"))
            {
                return BuyKind.SingleData;
            }
            else if (typeName.Contains("码"))
            {
                return BuyKind.FixData;
            }
            else if (typeName.Contains("对子"))
            {
                return BuyKind.SameData;
            }
            else if (typeName.Contains("跨度"))
            {
                return BuyKind.SpanData;
            }
            else if (typeName.Contains("大小"))
            {
                return BuyKind.SpecialData;
            }
            else if (typeName.Contains("和尾"))
            {
                return BuyKind.SumValueLast;
            }

            // This fallback is the same value a name containing 对子 gives, so an unrecognised name
            // cannot be told apart from a same-pair play.
            return BuyKind.SameData;
        }
    }
}
