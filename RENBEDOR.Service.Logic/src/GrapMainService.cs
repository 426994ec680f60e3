/*
 * Collects new draws for each configured type, stores them and raises alerts. Hand imports take
 * the same storage path. Each pass loads one DataSet snapshot of five tables. For every type that
 * TimeService says is due, the pass fetches the draws after the latest stored RankId, sorts them
 * by NumId and hands them to UpdateData. UpdateData writes the history and latest-draw tables and,
 * when notices are on, builds notices, missing-value counts and alerts. The field latestNumber is
 * shared across these steps, and AlertForm_Normal reads the value that UpdateNumberLatest left in
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.Logic
{
    public class GrapMainService
    {
  
        /// <summary>
        /// Last draw seen for the type being handled. It is reset per type in the loop, set to the
        /// newest stored draw of a batch in UpdateNumberLatest, and then read by AlertForm_Normal.
        /// </summary>
        private NumberInfo latestNumber = null;



        private static GrapMainService instance;
        public static GrapMainService GetInstance()
        {
            if (instance == null)
                instance = new GrapMainService();
            return instance;
        }

        /// <summary>
        /// Runs one collection pass. Every pass ends in a pause of 2 or 20 seconds before
        /// returning.
        /// </summary>
        public void Start()
        {
            this.StartHandle();
        }

        /// <summary>
        /// Reads every row of the draw, latest-draw, normal-alert and target-alert tables, plus the
        /// buy-type rows marked '是', in one call. Later steps look tables up by the mapped names.
        /// On error the message is logged and an empty DataSet is returned, which GetLatestNumber
        /// treats as no stored draws.
        /// </summary>
        public System.Data.DataSet GetInitDataSet()
        {
            try
            {
                List<string> listSql = new List<string>();
                listSql.Add( string.Format("select * from {0}", UtilForDbMapper.GetDbTableName<NumberInfo>()));
                listSql.Add( string.Format("select * from {0}", UtilForDbMapper.GetDbTableName<NumberLatest>()));
                listSql.Add(string.Format("select * from {0}", UtilForDbMapper.GetDbTableName<NormalAlertDB>()));
                listSql.Add(string.Format("select * from {0}", UtilForDbMapper.GetDbTableName<TargetAlertDB>()));
                listSql.Add(string.Format("select * from {0} where InsertToNotice = '是'", UtilForDbMapper.GetDbTableName<BuyTypeDB>()));

                System.Data.DataSet ds = DbEntry.GetDataSet(listSql);
                return ds;
            }
            catch (System.Exception ex)
            {
                UtilForLog.Insert(string.Format("{0} | {1} | 异常信息:{2}", "GrapMainService", "GetInitDataSet", ex.Message));
                return new System.Data.DataSet();

            }
        }
        /// <summary>
        /// 手动导入,loto646,tw539,后台服务不使用该函数
        /// </summary>
        public void PersonImport(NumberInfo number, bool needHandleNotice = true)
        {
            

            // Wraps the single draw so it goes through the batch path.
            List<NumberInfo> numList = new List<NumberInfo>() { number };

            PersonImport(numList, needHandleNotice);

            


        }


        /// <summary>
        /// Stores caller-supplied draws with no due-time check or fetch. The type object is taken
        /// from the first draw and passed for the whole list. An empty list, or a first draw with
        /// no TypeIndex, does nothing. StaticEntity.config is used as it is, not read again.
        /// </summary>
        public void PersonImport(List<NumberInfo> numList, bool needHandleNotice = true)
        {
            //判断列表是否为空
            if (numList == null || numList.Count == 0)
                return;

            string typeIndex = numList[0].TypeIndex;

            if (string.IsNullOrEmpty(typeIndex))
                return;
            //查询cpType
            CpTypeObj obj = CpTypeService.GetInstance().GetObjByIndexStr(typeIndex);

            System.Data.DataSet ds = this.GetInitDataSet();

            //开始处理
            StartHandle(numList, StaticEntity.config, obj, ds,needHandleNotice);
        }





        /// <summary>
        /// The configuration is read again on each pass, and one DataSet is shared by every type in
        /// the pass. Any exception is logged in full and followed by a 2-second pause.
        /// </summary>
        private void StartHandle()
        {

            try
            {
                    GrapElseLogicService.GetInstance().CheckOnlyGrapMode();

                    BasicConfigInfo config = BasicConfigService.GetConfigValue();

                    System.Data.DataSet ds = this.GetInitDataSet();

                    //获取采集类型列表
                    List<int> cpTypeList = CpTypeService.GetInstance().UsingType2IntList(config.GrapEntity.OnUsedCpType);
                    // A null list and an empty list both mean there is nothing to collect.
                    if (cpTypeList == null || cpTypeList.Count == 0)
                    {
                        UtilForLog.Insert("未配置待采集的彩种");
                        System.Threading.Thread.Sleep(20000);
                        return;
                    }

                    //开始采集
                    this.StartHandle(config, cpTypeList, ds);
            }
            catch (Exception ex)
            {
                UtilForLog.Insert(ex.ToString());
                System.Threading.Thread.Sleep(2000);
            }

        }



        /// <summary>
        /// Walks the type indexes in order and skips missing types and the FiveLottery and
        /// MarkSixLazy kinds without fetching. Whichever branch the last index takes, ExeInGrapOver
        /// runs once. For example, with the list [3, 7] the pause follows only the handling of 7.
        /// </summary>
        private void StartHandle(BasicConfigInfo config, List<int> cpTypeList, System.Data.DataSet ds)
        {

          

            // True when TimeService says a fetch is due for the current type.
            bool sleepSignal = false;
            //循环采集
            CpTypeObj obj = null;
            for (int index = 0; index < cpTypeList.Count; index++)
            {
                // An index with no matching type yields null and falls to the else branch.
                obj = CpTypeService.GetInstance().GetObjByIndex(cpTypeList[index]);
                //在线开奖的类型,在此处过滤


                if (obj != null && obj.Type != CpType.FiveLottery && obj.Type != CpType.MarkSixLazy)
                {
                    //获取最新一条数据
                    latestNumber = GetLatestNumber(ds, obj);

                    //检测是否需要采集
                    sleepSignal = TimeService.GetInstance().CheckNeedGrapOrNot(obj.Type, latestNumber);

                    // Not due: skip the fetch, but still pause if this is the last type.
                    if (!sleepSignal)
                    {
                        if (index == cpTypeList.Count - 1)
                        {
                            this.ExeInGrapOver();
                        }
                        continue;
                    }

                    //采集
                    this.StartHandle(config, obj, ds);

                    //采集线程执行中.....
                    if (index == cpTypeList.Count - 1)
                    {
                        this.ExeInGrapOver();
                    }

                }
                else if (index == cpTypeList.Count - 1)
                {
                    this.ExeInGrapOver();
                }



            }

        }


        /// <summary>
        /// 开始采集的方法
        /// </summary>

        private void StartHandle(BasicConfigInfo config, CpTypeObj obj, System.Data.DataSet ds)
        {

            // With no stored draw, GetLatestNumber returns RankId 0, so the fetch starts at rank
            // 1. The measured time covers reading the latest draw and the fetch, not the store
            // that follows.
            DateTime dtStart = DateTime.Now;

            //读取最新的一条数据
            latestNumber = GetLatestNumber(ds, obj);

            //采集数据
            List<NumberInfo> numList = GrapElseLogicService.GetInstance().GetNumberList(obj.Type,
                GrapUrlType.ForBasic, latestNumber.RankId + 1);

            // An empty result ends the call with nothing logged or written.
            if (numList == null || numList.Count == 0)
                return;

            DateTime dtEnd = DateTime.Now;
            TimeSpan ts = dtEnd - dtStart;

            //统计输出
            string ms = string.Format("[ {0} ],采集到[ {1} ]条数据,耗时:[ {2} ]秒", numList[0].TypeText, numList.Count, ts.TotalSeconds);

            UtilForLog.Insert(ms);



           

         

            // Notices are handled only when OnlyGrapMode is exactly '否'. Any other value stores
            // the draws only.
            bool needHandleNotice = false;
            //判断是否为采集模式,如果为金样和银样,不需要处理提醒信息
            if (config.GrapEntity.OnlyGrapMode.Equals("否"))
            {
                needHandleNotice = true;
            }

            //更新最新数据
            this.StartHandle(numList, config, obj, ds, needHandleNotice);






        }



        /// <summary>
        /// Shared by fetched and imported draws. Sorting ascending by NumId makes the last element
        /// the newest draw, which UpdateNumberLatest relies on.
        /// </summary>
        private void StartHandle(List<NumberInfo> numList, BasicConfigInfo config, CpTypeObj obj, System.Data.DataSet ds, bool needHandleNotice)
        {

            //出错检测
            if (numList == null || numList.Count == 0)
                return;


            numList = numList.OrderBy(c => c.NumId).ToList();


            //更新内在数据
            UpdateData(config, obj, numList, ds, needHandleNotice);

        }


        /// <summary>
        /// 同步更新一段时间内的数据
        /// </summary>
        private void UpdateData(BasicConfigInfo config, CpTypeObj obj, List<NumberInfo> numList, System.Data.DataSet ds, bool needHandleNotice)
        {

            // The order is fixed: history rows first, then the latest-draw row. If notices are on,
            // the 50 newest stored draws are read back after those writes, and notices,
            // missing-value counts and target alerts are all built from them.
            object lockEntity = new object();
            lock (lockEntity)
            {


                //更新历史表的数据
                this.UpdateNumber(obj, numList);
                //更新镜像表的数据
                this.UpdateNumberLatest(obj, numList, ds);

                //如果判断为批量导入,不需要继续往下走入自动提示处理

                if (!needHandleNotice)
                    return;



                //获取最新的50条数据
                List<NumberInfo> listLatest50 = NumberBaseDAL.GetInstance().GetNumberList(obj, 50);


                //变更信息
                List<NoticeInfoDB> listNotice = NoticeMainService.GetInstance().Insert(obj.Type, listLatest50,ds);


                //遗漏值更新
                this.UpdateSingleNumLost(obj, listLatest50);




                // The counter grows only when notices are handled, so imports with notices off and
                // OnlyGrapMode passes are not counted.
                StaticEntity.grapNumberCount += numList.Count;


                //查询头部提醒
                string dbName_Alert = UtilForDbMapper.GetDbTableName<NormalAlertDB>();
                // If the snapshot lacks this table, the indexer returns null and GetAlertRow
                // returns null, so no normal alert is raised.
                System.Data.DataTable dtAlert = ds.Tables[dbName_Alert];
                System.Data.DataRow rowAlert = this.GetAlertRow(obj.Type, dtAlert);


                if (rowAlert != null)
                {
                    this.AlertForm_Normal(obj.Type, listNotice, rowAlert);
                }



                //查询目标数字
                string dbName_TargetAlert = UtilForDbMapper.GetDbTableName<TargetAlertDB>();
                System.Data.DataTable dtTargetAlert = ds.Tables[dbName_TargetAlert];
                // Target alerts get every matching row, while the normal alert uses only the first
                // match.
                System.Data.DataRow[] rowTargetAlert = this.GetTargetAlertRow(obj.Type, dtTargetAlert);


                if (rowTargetAlert != null && rowTargetAlert.Length != 0)
                {
                    this.AlertForm_Target(obj.Type, listLatest50, rowTargetAlert);

                }




            }

        }

        /// <summary>
        /// Inserts the latest-draw row when none exists yet for this type, otherwise updates it.
        /// The DataSet was loaded before UpdateNumber, which may already have written the row, so
        /// Update (which inserts when no row exists) is used either way.
        /// </summary>
        private void UpdateNumberLatest(CpTypeObj obj, List<NumberInfo> numList, System.Data.DataSet ds)
        {
            // This is the newest draw because the batch was sorted by NumId before this call.
            this.latestNumber = numList[numList.Count - 1];


            string dbName = UtilForDbMapper.GetDbTableName<NumberLatest>();
            System.Data.DataTable tab = ds.Tables[dbName];
            System.Data.DataTable dtLatest = UtilForDataTable.GetDataTable(
                tab,
                string.Format("TypeIndex = '{0}'", obj.EnumIndex),
                null, null, SortType.Desc);

            if (dtLatest == null || dtLatest.Rows.Count == 0)
                NumberLatestDAL.GetInstance().Update(obj, latestNumber);
            else
                NumberLatestDAL.GetInstance().Update(obj, latestNumber);
        }


        private void UpdateNumber(CpTypeObj obj, List<NumberInfo> numList)
        {
            NumberBaseDAL.GetInstance().Insert(obj, numList, true);
        }

        /// <summary>
        /// Stores the message under the title, then plays a sound when AlertForMusic is '是'. A null
        /// or empty message does nothing.
        /// </summary>
        private void AlertForm(string title, string message)
        {
            if (string.IsNullOrEmpty(message))
                return;

            MessageServiceDB.GetInstance().Insert(title, message);


            //提示音
            if (StaticEntity.config.NoticeEntity.AlertForMusic.Equals("是"))
                WavPlayerService.GetInstance().PlayMusic();


            if (StaticEntity.config.NoticeEntity.AlertForForm.Equals("是"))
            {

                int closeTime = UtilForParse.ToInt(StaticEntity.config.NoticeEntity.AutoCloseTime, 20);
            }
        }

        /// <summary>
        /// The title is the first draw's TypeText plus '(定位)'. An empty list throws here.
        /// </summary>
        private void AlertForm_Target(CpType cpType, List<NumberInfo> numList, System.Data.DataRow[] rows)
        {
            string alert = TargetAlertService.GetInstance().GetTargetAlertMsg(cpType, numList, rows);
            this.AlertForm(numList[0].TypeText + "(定位)", alert);
        }
        /// <summary>
        /// The title here is the short type name, not the draw's TypeText.
        /// </summary>
        private void AlertForm_Normal(CpType cpType, List<NoticeInfoDB> noticeList, System.Data.DataRow row)
        {
            string alert = NormalAlertService.GetInstance().GetAlertMsg(noticeList, row, this.latestNumber);

            string typeName = CpTypeService.GetInstance().GetNameForShort(cpType);

            this.AlertForm(typeName, alert);
        }


        private void UpdateSingleNumLost(CpTypeObj obj,List<NumberInfo> numList)
        {
            SingleNumLostServiceDB.GetInstance().Insert(obj, numList);
        }






        /// <summary>
        /// Reads from the snapshot, not the database. It returns the newest draw of the type whose
        /// NumId is at or above the type's first NumId from NumIdService. With no table, no rows or
        /// no match, it returns a placeholder with RankId 0 and RankIdStr '0' carrying the type's
        /// index and text, so callers can still use RankId + 1.
        /// </summary>
        private NumberInfo GetLatestNumber(System.Data.DataSet ds, CpTypeObj obj)
        {

            NumberInfo latest = new NumberInfo();

            latest.RankId = 0;
            latest.RankIdStr = "0";
            latest.Time = "";
            latest.TypeIndex = obj.EnumIndexStr ;
            latest.TypeText = obj.Text;


            //获取表名
            string dbName = UtilForDbMapper.GetDbTableName<NumberInfo>();
            if (ds == null || ds.Tables.Count == 0 || !ds.Tables.Contains(dbName) || ds.Tables[dbName].Rows.Count == 0)
                return latest;



            //获取定位的NumId
            decimal numId = NumIdService.GetInstance().GetFirstNumId(obj.Type);

            //获取最近一条数据
            System.Data.DataTable dt = ds.Tables[dbName];
            // Requests a descending NumId order and takes row 0 as the newest. For example, NumIds
            // 1001 and 1002 give 1002.
            System.Data.DataTable dtNumber = UtilForDataTable.GetDataTable(dt,
                 string.Format("TypeIndex = '{0}' and NumId >= {1}", obj.EnumIndex, numId),
                 "NumId", null, SortType.Desc);

            if (dtNumber == null || dtNumber.Rows.Count == 0)
                return latest;

            return NumberBaseDAL.GetInstance().DataRowToObject(dtNumber.Rows[0]);
        }



        /// <summary>
        /// Pauses 2 seconds at the end of each pass.
        /// </summary>
        private void ExeInGrapOver()
        {
            try
            {


            }
            catch (Exception ex)
            {

            }
            finally
            {
                System.Threading.Thread.Sleep(2000);
            }
        }


        /// <summary>
        /// 获取系统提醒信息
        /// </summary>
        private System.Data.DataRow GetAlertRow(CpType cpType, System.Data.DataTable dtAlert)
        {
            // Returns the first row whose EnumName matches the type's enum name. It returns null
            // when the table is missing or empty or nothing matches, and later matches are
            // ignored.
            if (dtAlert == null || dtAlert.Rows.Count == 0)
                return null;



            //获取该类型的系统提示信息
            string rowFilter = string.Format("EnumName = '{0}'", cpType.ToString());
            System.Data.DataRow[] rows = dtAlert.Select(rowFilter);
            if (rows == null || rows.Length == 0)
                return null;


            return rows[0];




        }


        /// <summary>
        /// 获取目标号码
        /// </summary>
        private System.Data.DataRow[] GetTargetAlertRow(CpType cpType, System.Data.DataTable dtTargetAlert)
        {
            // Same lookup as GetAlertRow, but returns every match, and null rather than an empty
            // array when nothing matches.
            if (dtTargetAlert == null || dtTargetAlert.Rows.Count == 0)
                return null;



            //获取该类型的系统提示信息
            string rowFilter = string.Format("EnumName = '{0}'", cpType.ToString());
            System.Data.DataRow[] rows = dtTargetAlert.Select(rowFilter);
            if (rows == null || rows.Length == 0)
                return null;


            return rows;




        }




    }
}
