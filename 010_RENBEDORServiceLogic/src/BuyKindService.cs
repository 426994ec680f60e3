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

        public string GetKeyStr(BuyKind buyKind)
        {
            // The returned key is matched as a substring of buy type descriptions in
            // BuyTypeService.GetBuyTypeList.
            if (buyKind == BuyKind.码)
            {
                return "码";
            }
            else if (buyKind == BuyKind.对子)
            {
                return "对子";
            }
            else if (buyKind == BuyKind.星独胆)
            {
                return "星独胆";
            }
            else if (buyKind == BuyKind.跨度)
            {
                return "跨度";
            }
            else if (buyKind == BuyKind.和值)
            {
                return "和值";
            }
            else if (buyKind == BuyKind.大小单双)
            {
                return "大小单双";
            }
            else if (buyKind == BuyKind.组合玩法)
            {
                // 组合玩法 is named "混合复式" here, not by its enum name.
                return "混合复式";
            }
            else if (buyKind == BuyKind.混合独胆)
            {
                return "混合独胆";
            }
            else if (buyKind == BuyKind.和尾)
            {
                return "和尾";
            }
            else if (buyKind == BuyKind.特殊复式)
            {
                return "特殊复式";
            }
            else if (buyKind == BuyKind.混合单双)
            {
                return "混合单双";
            }

            // Kinds that are not listed return null, and that null makes GetBuyTypeList throw on
            // Contains.
            return null;
        }

        /// <summary>
        /// Order matters: the longer mixed names must be tested before "独胆" and "和值", or "混合独胆"
        /// would resolve to 星独胆.
        /// </summary>
        public BuyKind  GetBuyKindByTypeName(string typeName)
        {
            // A null typeName throws here.
            if (typeName.Contains("混合复式"))
            {
                return BuyKind.组合玩法;
            }
            else if (typeName.Contains("混合独胆"))
            {
                return BuyKind.混合独胆;
            }
            else if (typeName.Contains("混合单双"))
            {
                return BuyKind.混合单双;
            }
            else if (typeName.Contains("特殊复式"))
            {
                return BuyKind.特殊复式;
            }
            else if (typeName.Contains("和值"))
            {
                return BuyKind.和值;
            }
            else if (typeName.Contains("独胆"))
            {
                return BuyKind.星独胆;
            }
            else if (typeName.Contains("码"))
            {
                return BuyKind.码;
            }
            else if (typeName.Contains("对子"))
            {
                return BuyKind.对子;
            }
            else if (typeName.Contains("跨度"))
            {
                return BuyKind.跨度;
            }
            else if (typeName.Contains("大小"))
            {
                return BuyKind.大小单双;
            }
            else if (typeName.Contains("和尾"))
            {
                return BuyKind.和尾;
            }

            // Unmatched names fall back to 对子, so a bad name cannot be told apart from a real 对子.
            return BuyKind.对子;
        }
    }
}
