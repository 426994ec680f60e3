/*
 * Gives one entry point for the current miss count over a history of draws. It orders the draws by
 * NumId, largest first, then hands them to the calculator for the given BuyKind, passing on param1
 * and param2 as that calculator needs them.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class CalcLostMainService
    {
        private static CalcLostMainService instance = null;
        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance afterwards;
        /// the class holds no other state.
        /// </summary>
        public static CalcLostMainService GetInstance()
        {
            if (instance == null) instance = new CalcLostMainService();
            return instance;
        }

        /// <summary>
        /// 这个是换入口
        /// </summary>
        /// <param name="buyKind"></param>
        /// <param name="numberList"></param>
        /// <param name="positionId"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <returns></returns>
        public int GetCurrentLost(BuyKind buyKind, List<NumberInfo> numberList, string positionId, string param1 = null, string param2 = null)
        {
            // ToList makes a new list, so the caller's list keeps its own order; every calculator
            // below receives the draws with the largest NumId first.
            numberList = numberList.OrderByDescending(c => c.NumId).ToList();
            // Dispatch is by bet type. Single and MixSingle share one calculator, and Fix,
            // MixFix and SpecialFix share another.
            if (buyKind == BuyKind.SameData) return CalcSameData.GetInstance().GetCurrLost(numberList, positionId);
            else if (buyKind == BuyKind.SingleData || buyKind == BuyKind.MixSingleData)
                return CalcSingleData.GetInstance().GetCurrLost(numberList, positionId, param1);
            else if (buyKind == BuyKind.SpanData)
                return CalcSpanData.GetInstance().GetCurrLost(numberList, positionId, param1);
            else if (new List<BuyKind> { BuyKind.FixData, BuyKind.MixFixData, BuyKind.SpecialFixData }.Contains(buyKind))
                return CalcFixData.GetInstance().GetCurrLost(numberList, positionId, param1, param2);
            else if (buyKind == BuyKind.SpecialData)
                return CalcSpecialData.GetInstance().GetCurrLost(numberList, positionId, param1);
            else if (buyKind == BuyKind.SumValueLast)
                return CalcSumValueLast.GetInstance().GetCurrLost(numberList, positionId, param1);
            else if (buyKind == BuyKind.MixSpecialData)
                return CalcMixSpecialData.GetInstance().GetCurrLost(numberList, positionId, param1);
            else if (buyKind == BuyKind.SumValue)
            {
                // SumValue needs both bounds as integer text. Null or non-numeric text makes
                // int.Parse throw here.
                int a1 = int.Parse(param1);
                int a2 = int.Parse(param2);
                // The bounds reach the calculator in the order param1 then param2, so param1 must
                // hold the lower bound and param2 the upper one.
                return CalcSumValue.GetInstance().GetCurrLost(numberList, positionId, a1, a2);
            }
            // Any BuyKind not matched above gets 0 without any calculation.
            return 0;
        } 
    }
}
