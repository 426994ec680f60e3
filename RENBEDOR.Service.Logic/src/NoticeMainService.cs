/*
 * Generates every alert record for one lottery type from its draw history and saves them. Insert
 * sorts the draws newest first by NumId and converts the buy-type config table from the passed
 * DataSet. It then asks each notice generator in turn and joins their results: mixed single,
 * fixed, mixed special, span, sum value, last sum value, and then the per-position single and
 * same-data generators. The combined list goes to NoticeServiceDB.InsertAndDelete and is returned.
 * A null or empty draw list gives null, as does any exception, which is logged.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
namespace RENBEDOR.Service.Logic
{
    public class NoticeMainService
    {
        private string tableName;
        private static NoticeMainService instance;
        public static NoticeMainService GetInstance()
        {
            if (instance == null)
            {
                instance = new NoticeMainService();
            }
            return instance;
        }
        private NoticeMainService()
        {
            tableName = UtilForDbMapper.GetDbTableName<NoticeInfoDB>();
        }
        public List<NoticeInfoDB> Insert(CpType cpType, List<NumberInfo> numberList, DataSet ds)
        {
            try
            {
                if (numberList == null || numberList.Count == 0)
                {
                    return null;
                }
                // Generators receive the draws newest first by NumId. ToList makes a new list, so
                // the caller's list keeps its own order.
                numberList = numberList.OrderByDescending(c => c.NumId).ToList();
                var positionIdArray_1 = ConstEntity.positionIdArray_1;
                var positionIdArray_2 = ConstEntity.positionIdArray_2;
                var positionIdArray_3 = ConstEntity.positionIdArray_3;
                var positionIdArray_4 = ConstEntity.positionIdArray_4;
                var positionIdArray_5 = ConstEntity.positionIdArray_5;
                string tableNameForDataSet = UtilForDbMapper.GetDbTableName<BuyTypeDB>();
                // The buy-type table is found by its mapped table name, not by position, so ds
                // must carry named tables.
                DataTable dt = ds.Tables[tableNameForDataSet];
                List<BuyTypeDB> buyTypeConfigList = UtilForT.ToList<BuyTypeDB>(dt, true);
                List<NoticeInfoDB> tempNoticeInfoList = new List<NoticeInfoDB>();
                List<NoticeInfoDB> noticeList = new List<NoticeInfoDB>();
                // Any generator may return null or an empty list, and only non-empty results are
                // appended. The order of the calls fixes the order of the saved list.
                tempNoticeInfoList = NoticeOfMixSingleData.GetInstance().GetNotice(buyTypeConfigList, numberList);
                if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                {
                    noticeList.AddRange(tempNoticeInfoList);
                }
                tempNoticeInfoList = NoticeOfFixData.GetInstance().GetNotice(buyTypeConfigList, numberList);
                if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                {
                    noticeList.AddRange(tempNoticeInfoList);
                }
                tempNoticeInfoList = NoticeOfMixSpecialData.GetInstance().GetNotice(buyTypeConfigList, numberList);
                if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                {
                    noticeList.AddRange(tempNoticeInfoList);
                }
                tempNoticeInfoList = NoticeOfSpanData.GetInstance().GetNotice(buyTypeConfigList, numberList);
                if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                {
                    noticeList.AddRange(tempNoticeInfoList);
                }
                tempNoticeInfoList = NoticeOfSumValue.GetInstance().GetNotice(buyTypeConfigList, numberList);
                if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                {
                    noticeList.AddRange(tempNoticeInfoList);
                }
                tempNoticeInfoList = NoticeOfSumValueLast.GetInstance().GetNotice(buyTypeConfigList, numberList);
                if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                {
                    noticeList.AddRange(tempNoticeInfoList);
                }
                // Each position array sets only how many calls are made, with i passed as the
                // index into that type's id array. For example, an array with 10 entries means
                // NoticeOfSingleData is called ten times with i from 0 to 9.
                for (int i = 0; i < positionIdArray_1.Length; i++)
                {
                    tempNoticeInfoList = NoticeOfSingleData.GetInstance().GetNotice(buyTypeConfigList, numberList, PositionType._1, i);
                    if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                    {
                        noticeList.AddRange(tempNoticeInfoList);
                    }
                }
                for (int i = 0; i < positionIdArray_2.Length; i++)
                {
                    tempNoticeInfoList = NoticeOfSingleData.GetInstance().GetNotice(buyTypeConfigList, numberList, PositionType._2, i);
                    if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                    {
                        noticeList.AddRange(tempNoticeInfoList);
                    }
                }
                // Three-, four- and five-position indexes get both same-data and single-data
                // notices. One- and two-position indexes get only single-data notices.
                for (int i = 0; i < positionIdArray_3.Length; i++)
                {
                    tempNoticeInfoList = NoticeOfSameData.GetInstance().GetNotice(buyTypeConfigList, numberList, PositionType._3, i);
                    if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                    {
                        noticeList.AddRange(tempNoticeInfoList);
                    }
                    tempNoticeInfoList = NoticeOfSingleData.GetInstance().GetNotice(buyTypeConfigList, numberList, PositionType._3, i);
                    if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                    {
                        noticeList.AddRange(tempNoticeInfoList);
                    }
                }
                for (int i = 0; i < positionIdArray_4.Length; i++)
                {
                    tempNoticeInfoList = NoticeOfSameData.GetInstance().GetNotice(buyTypeConfigList, numberList, PositionType._4, i);
                    if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                    {
                        noticeList.AddRange(tempNoticeInfoList);
                    }
                    tempNoticeInfoList = NoticeOfSingleData.GetInstance().GetNotice(buyTypeConfigList, numberList, PositionType._4, i);
                    if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                    {
                        noticeList.AddRange(tempNoticeInfoList);
                    }
                }
                for (int i = 0; i < positionIdArray_5.Length; i++)
                {
                    tempNoticeInfoList = NoticeOfSameData.GetInstance().GetNotice(buyTypeConfigList, numberList, PositionType._5, i);
                    if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                    {
                        noticeList.AddRange(tempNoticeInfoList);
                    }
                    tempNoticeInfoList = NoticeOfSingleData.GetInstance().GetNotice(buyTypeConfigList, numberList, PositionType._5, i);
                    if (tempNoticeInfoList != null && tempNoticeInfoList.Count > 0)
                    {
                        noticeList.AddRange(tempNoticeInfoList);
                    }
                }
                // Everything is saved in one call after all generators have run, so an exception
                // in any generator leaves nothing saved for this call.
                NoticeServiceDB.GetInstance().InsertAndDelete(cpType, noticeList, true);
                return noticeList;
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the log.
                UtilForLog.Insert(ex.Message);
                return null;
            }
        }
    }
}
