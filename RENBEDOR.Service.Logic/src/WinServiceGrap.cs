/*
 * Polls for new draw numbers for each lottery type and stores them. StartHandle first clears the
 * number tables in the first minutes after midnight. It then snapshots both tables into a DataSet.
 * For each configured type it finds the latest stored draw, asks TimeService whether a grab is
 * due, and if so fetches the draws after that rank. Fetched draws are sorted by NumId and written
 * as numbers first, then the latest-number row. The snapshot is read once per pass and never
 * reloaded, so every lookup reflects the tables as they were at the start.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 采集最新开奖号码
    /// </summary>
    public class WinServiceGrap
    {

        /// <summary>
        /// 静态实例
        /// </summary>
        private static WinServiceGrap instance = null;
        /// <summary>
        /// 锁定对象
        /// </summary>
        public static object obj = new object();

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static WinServiceGrap GetInstance()
        {
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new WinServiceGrap();
                }
                return instance;
            }
        }

        /// <summary>
        /// 是否可以工作
        /// </summary>
        bool _isCanWork = true;

        public WinServiceGrap()
        {
        }

        /// <summary>
        /// Failures inside StartHandle are logged there; this catch covers anything outside it, and
        /// finally lets the next call run.
        /// </summary>
        public void doHandle()
        {
            if (_isCanWork)
            {
                try
                {
                    _isCanWork = false;
                    StartHandle();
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

        /// <summary>
        /// 开始采集
        /// </summary>
        private void StartHandle()
        {
            try
            {
                // Runs before the snapshot, so on a day change GetInitDataSet already sees the
                // emptied tables and GetLatestNumber falls back to rank 0.
                HandleWhenSpanDay();
                BasicConfigInfo config = BasicConfigService.GetConfigValue(null);
                DataSet ds = GetInitDataSet();
                List<string> cpTypeList = GetCpTypeList();
                if (cpTypeList == null || cpTypeList.Count == 0)
                {
                    UtilForLog.Insert("未配置待采集的彩种");
                    return;
                }

                StartHandle(config, cpTypeList, ds);
            }
            catch (Exception ex)
            {
                UtilForLog.Insert(ex.ToString());
            }
        }

        /// <summary>
        /// 跨天时清空号码数据
        /// </summary>
        private void HandleWhenSpanDay()
        {
            try
            {
                DateTime now = DateTime.Now;
                // The window runs from 00:00 through 00:05:59, and every pass inside it repeats
                // the deletes; e.g. passes at 00:01 and 00:04 both clear the tables. It also
                // resets CommonStatic.currentDate, which WinServiceGrapHistory reads.
                if (now.Hour == 0 && now.Minute <= 5)
                {
                    CommonStatic.currentDate = TimeBaseService.GetInstance().FormatTime(DateTime.Now, DateType._Str_YearMonthDay);
                    string sql = string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<NumberInfo>());
                    DbEntry.ExecuteNonQuery(sql);
                    sql = string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<NumberLatest>());
                    DbEntry.ExecuteNonQuery(sql);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 待采集的彩种
        /// </summary>
        /// <returns></returns>
        private List<string> GetCpTypeList()
        {
            // Types are given by display text and resolved later by CpTypeService.GetObjByText; a
            // text with no match is skipped in the loop.
            List<string> cpTypeList = new List<string>();
            cpTypeList.Add("新疆");
            cpTypeList.Add("河内");
            return cpTypeList;
        }

        /// <summary>
        /// 获取号码及最新号码数据
        /// </summary>
        /// <returns></returns>
        private DataSet GetInitDataSet()
        {
            try
            {
                List<string> sqlList = new List<string>();
                // Both readers of this DataSet look up its tables by the mapped table name, not by
                // index.
                sqlList.Add(string.Format("select * from {0}", UtilForDbMapper.GetDbTableName<NumberInfo>()));
                sqlList.Add(string.Format("select * from {0}", UtilForDbMapper.GetDbTableName<NumberLatest>()));
                DataSet ds = DbEntry.GetDataSet(sqlList);
                return ds;
            }
            catch (Exception ex)
            {
                UtilForLog.Insert(string.Format("{0} | {1} | 异常信息:{2}", "GrapMainService", "GetInitDataSet", ex.Message));
                // An empty DataSet makes GetLatestNumber report no stored draw, so each type that
                // is due is grabbed from rank 1.
                return new DataSet();
            }
        }

        /// <summary>
        /// 按彩种采集
        /// </summary>
        /// <param name="config"></param>
        /// <param name="cpTypeList"></param>
        /// <param name="ds"></param>
        private void StartHandle(BasicConfigInfo config, List<string> cpTypeList, DataSet ds)
        {
            bool isCanGrap = false;
            CpTypeObj cpTypeObj = null;
            for (int i = 0; i < cpTypeList.Count; i++)
            {
                cpTypeObj = CpTypeService.GetInstance().GetObjByText(cpTypeList[i]);
                // Unknown texts and the two listed types are never grabbed here.
                if (cpTypeObj == null || cpTypeObj.Type == CpType.XiGua8PC28 || cpTypeObj.Type == CpType.BaiDa8PC28)
                    continue;

                NumberInfo numberLatest = GetLatestNumber(ds, cpTypeObj);
                // TimeService decides from the type and its latest stored draw; when nothing is
                // stored, it receives the placeholder with RankId 0.
                isCanGrap = TimeService.GetInstance().CheckNeedGrapOrNot(cpTypeObj.Type, numberLatest);
                if (isCanGrap)
                {
                    StartHandle(config, cpTypeObj, ds);
                }
            }
        }

        /// <summary>
        /// 采集单个彩种
        /// </summary>
        private void StartHandle(BasicConfigInfo config, CpTypeObj obj, DataSet ds)
        {
            DateTime dtStart = DateTime.Now;
            NumberInfo numberLatest = GetLatestNumber(ds, obj);//1.最新期号数据
            // Requests the draws after the latest stored rank, e.g. a latest RankId of 57 asks
            // from 58, and no stored draw asks from 1. The repeated GetLatestNumber reads the same
            // snapshot, so it returns the same row the loop saw.
            List<NumberInfo> numberList = GrapElseLogicService.GetInstance().GetNumberList(obj.Type, GrapUrlType.ForBasic, numberLatest.RankId + 1);  // 获取采集号码集合
            if (numberList == null || numberList.Count == 0)
                return;

            DateTime dtEnd = DateTime.Now;
            TimeSpan ts = dtEnd - dtStart;
            // The empty check above makes numberList[0] available; the elapsed time covers only
            // the lookup and the fetch.
            string msg = string.Format("[ {0} ],采集到[ {1} ]条数据,耗时:[ {2} ]秒", numberList[0].TypeText, numberList.Count, ts.TotalSeconds);
            UtilForLog.Insert(msg);

            StartHandle(numberList, config, obj, ds, true);
        }

        private void StartHandle(List<NumberInfo> numList, BasicConfigInfo config, CpTypeObj obj, DataSet ds, bool onlyGrapMode)
        {
            if (numList == null || numList.Count == 0)
                return;

            // UpdateNumberLatest takes the last element as the newest draw, and it relies on this
            // ascending NumId order to do so.
            numList = numList.OrderBy(c => c.NumId).ToList();
            UpdateData(config, obj, numList, ds, onlyGrapMode);
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        private void UpdateData(BasicConfigInfo config, CpTypeObj obj, List<NumberInfo> numList, DataSet ds, bool onlyGrapMode)
        {
            // 保证数据添加的顺序性一致
            object tmpObj = new object();
            lock (tmpObj)
            {
                UpdateNumber(obj, numList);
                UpdateNumberLatest(obj, numList, ds);
            }
        }

        /// <summary>
        /// 添加或更新(ND_NumberLatest)数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="numList"></param>
        /// <param name="ds"></param>
        private void UpdateNumberLatest(CpTypeObj obj, List<NumberInfo> numList, DataSet ds)
        {
            // After the ascending sort, the last element is the newest fetched draw; e.g. fetched
            // NumIds 101, 102, 103 store 103 as latest.
            NumberInfo numberLatest = numList[numList.Count - 1];
            string tableName = UtilForDbMapper.GetDbTableName<NumberLatest>();
            DataTable dt = ds.Tables[tableName];
            // The snapshot was taken before UpdateNumber, which may already have written the row,
            // so Update (which inserts when no row exists) is used either way.
            DataTable dtTemp = UtilForDataTable.GetDataTable(dt,string.Format("TypeIndex = '{0}'", obj.EnumIndex), null, null, SortType.Desc);
            if (dtTemp == null || dtTemp.Rows.Count == 0)
                NumberLatestDAL.GetInstance().Update(obj, numberLatest);
            else
                NumberLatestDAL.GetInstance().Update(obj, numberLatest);
        }

        /// <summary>
        /// 添加或更新号码
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="numList"></param>
        private void UpdateNumber(CpTypeObj obj, List<NumberInfo> numList)
        {
            NumberBaseDAL.GetInstance().Insert(obj, numList, true);
        }

        /// <summary>
        /// 获取最新一期数据
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        private NumberInfo GetLatestNumber(DataSet ds, CpTypeObj obj)
        {
            // Placeholder returned when nothing matches. RankId 0 makes the next grab start at
            // rank 1, and it carries the type's index and text.
            NumberInfo numberLatest = new NumberInfo();
            numberLatest.RankId = 0;
            numberLatest.RankIdStr = "0";
            numberLatest.Time = "";
            numberLatest.TypeIndex = obj.EnumIndexStr;
            numberLatest.TypeText = obj.Text;

            string tableName = UtilForDbMapper.GetDbTableName<NumberInfo>();
            if (ds == null || ds.Tables.Count == 0 || !ds.Tables.Contains(tableName) || ds.Tables[tableName].Rows.Count == 0)
                return numberLatest;

            // Only rows of this type whose NumId is at or above the first NumId that NumIdService
            // gives for the type are considered. They are sorted by NumId descending, and the
            // first row is converted back to a NumberInfo.
            decimal numIdTemp =NumIdService.GetInstance().GetFirstNumId(obj.Type);
            DataTable dt = ds.Tables[tableName];
            DataTable dtTemp = UtilForDataTable.GetDataTable(dt, string.Format("TypeIndex = '{0}' and NumId >= {1}", obj.EnumIndex, numIdTemp), "NumId", null, SortType.Desc);
            if (dtTemp == null || dtTemp.Rows.Count == 0)
                return numberLatest;

            return NumberBaseDAL.GetInstance().DataRowToObject(dtTemp.Rows[0]);
        }
    }
}
