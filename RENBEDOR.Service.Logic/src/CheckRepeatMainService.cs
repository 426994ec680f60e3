/*
 * Looks for a NumId that occurs more than once in a lottery type's stored draws, a NumberInfo list
 * or a DataTable, and reports the first such repeat. Zero means no repeat was found; otherwise the
 * result is the rank NumberService derives from that NumId, or the NumId itself when the table
 * overload is asked for it.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class CheckRepeatMainService
    {
        private static CheckRepeatMainService instance;
        public static CheckRepeatMainService GetInstance() => instance != null ? instance : (instance = new CheckRepeatMainService());

        public decimal CheckHasRepeatRank(CpType cpType)
        {
            var cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(cpType);
            var list = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj);
            var val = CheckHasRepeatRank(list);
            return val;
        }

        /// <summary> 检查是否有重复进号（与大后天重复）
        /// <para>Date: 2018-12-07 23:48</para>
        /// </summary>
        public decimal CheckHasRepeatRank(List<NumberInfo> numberList)
        {
            if (numberList == null || numberList.Count <= 1) return decimal.Zero;
            // GroupBy keeps the groups in order of first appearance, so the reported repeat is the
            // one whose first copy comes earliest in the list.
            var repeateItemList = numberList.GroupBy(c => c.NumId).Where(c => c.Count() > 1).ToList();
            if (repeateItemList == null || repeateItemList.Count == 0) return decimal.Zero;
            var repeateNumId = repeateItemList[0].Key;
            var rankId = NumberService.GetInstance().GetRankByNumId(repeateNumId);
            return rankId;
        }

        /// <summary> 检查是否有重复进号（与大后天重复）
        /// <para>Date: 2018-12-07 23:47</para>
        /// </summary>
        public decimal CheckHasRepeatRank(DataTable dt, bool returnNumId = false)
        {
            if (dt == null || dt.Rows.Count <= 1) return decimal.Zero;
            // Groups on the raw NumId cell, then converts the key's text through NumIdService
            // before using it.
            var repeateItemList = dt.Rows.Cast<DataRow>().GroupBy(c => c["NumId"]).Where(c => c.Count() > 1).ToList();
            if (repeateItemList == null || repeateItemList.Count == 0) return decimal.Zero;
            var repeateNumId = NumIdService.GetInstance().GetNumId(repeateItemList[0].Key.ToString());
            if (returnNumId) return repeateNumId;
            var rankId = NumberService.GetInstance().GetRankByNumId(repeateNumId);
            return rankId;
        }
    }
}
