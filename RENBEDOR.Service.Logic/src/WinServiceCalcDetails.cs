/*
 * Recomputes one flagged detail row per call in a fixed table. doHandle guards against re-entry
 * with _isCanWork and swallows exceptions from Start. Start reads rows with NeedReCalc = 'Y',
 * takes the first, splits its DetailsCode on "_" into type text, NumId and detail kind, computes
 * the detail string from that type's stored numbers, and writes it back while clearing the flag.
 * Codes with fewer than three parts only have the flag cleared.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class WinServiceCalcDetails
    {
        private static WinServiceCalcDetails instance = null;
        public static object obj = new object();
        public static WinServiceCalcDetails GetInstance()
        {
            // The lock ensures only one instance is created across threads.
            lock (obj) // Thread Safe
            {
                if (instance == null)
                {
                    instance = new WinServiceCalcDetails();
                }
                return instance;
            }
        }
        /// <summary>
        /// Set false while Start runs and restored in finally even when Start throws, so one
        /// failure does not block later calls.
        /// </summary>
        private bool _isCanWork = true;

        public WinServiceCalcDetails()
        {
            try
            {


            }
            catch (Exception ex)
            {


            }
        }
        public void doHandle()
        {
            if (_isCanWork == true)
            {
                try
                {
                    _isCanWork = false;
                    Start();
                }
                catch (Exception ex)
                {


                }
                finally
                {
                    _isCanWork = true;
                }
            }
        }
        public void Start()
        {
            string tableName = "Bhm_Point_20191206";
             string sqlStr = string.Format("select * from {0} where NeedReCalc = 'Y'", tableName);
            // Only the first flagged row is handled per call; later calls pick up the rest.
            DataTable tab = DbEntry.GetDataTable(sqlStr, "");
            if (tab == null || tab.Rows.Count == 0)
                return;

            // A code such as "X_123_三" splits into type text "X", NumId "123" and kind "三", which
            // maps to OneNumIn3.
            string DetailsCode = UtilForDataTable.GetColumnVal(tab.Rows[0],"DetailsCode");
            List<string> listDC = UtilForList.ToList(DetailsCode, "_");

            if (listDC == null || listDC.Count < 3)
            {
                // Single quotes are doubled for the SQL literal; clearing the flag keeps this row
                // from being selected again.
                sqlStr = string.Format("update {0} set NeedReCalc = 'N' where DetailsCode = '{1}'", tableName,
                                       (DetailsCode ?? "").Replace("'", "''"));
                DbEntry.ExecuteNonQuery(sqlStr);
                return;
            }

            CpTypeObj cpObj = CpTypeObjService.GetInstance().GetObjByText(listDC[0]);
            string numId = listDC[1];
            DetailsType dType = GetDetailsTypeBy(listDC[2]);
            List<NumberInfo> numList = NumberBaseDAL.GetInstance().GetNumberList(cpObj, SortType.Asc);

            string detailStr = GetDetailsMainService.GetInstance().GetDetails(numList, dType, cpObj.Type,
                                   numId, null, true, true, false, false, true);

            // Both values are quote-escaped; every row sharing this DetailsCode is updated and
            // unflagged.
            sqlStr = string.Format("update {0} set DetailsValue = '{1}',NeedReCalc = 'N' where DetailsCode = '{2}'", tableName,
                                   (detailStr ?? "").Replace("'", "''"), (DetailsCode ?? "").Replace("'", "''"));
            DbEntry.ExecuteNonQuery(sqlStr);
        }

        public DetailsType GetDetailsTypeBy(string str)
        {
            // Checks run in this order and the first match wins. Any other text gives OneNumIn345 (all positions).
            if (str.Contains("三")) return DetailsType.OneNumIn3;
            else if (str.Contains("四")) return DetailsType.OneNumIn4;
            else if (str.Contains("五")) return DetailsType.OneNumIn5;
            else if (str.Contains("全部")) return DetailsType.OneNumIn345;

            return DetailsType.OneNumIn345;
        }
    }
}
