/*
 * Builds the statistics for the rail-transit dashboard and report pages. GetCountForIndex runs a
 * series of count(*) queries through GetCountBy and returns the eight totals as a string
 * dictionary. GetCountForReport loads the non-deleted projects, the users and the internal and
 * external talk records once. It then hands those tables to private helpers that count per status
 * or per person, while the area, bridge kind and bridge type breakdowns are grouped in SQL. Each
 * helper returns a JSON string, and on failure returns an empty string or "0", so one failing
 * section does not abort the response. Each query is built in the inherited sql member, which
 * every step overwrites before running.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    /// <summary>
    /// 报表相关接口
    /// </summary>
    public class WelredexReportService : WelredexBaseService
    {
        private static WelredexReportService instance;

        /// <summary>
        /// Returns the static instance when it is set and otherwise constructs a new
        /// WelredexReportService. Because the constructor is private, code outside the class can
        /// only obtain the service through here.
        /// </summary>
        public static WelredexReportService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexReportService();
            }
            return instance;
        }

        private string tableName = "proRecord";
        private WelredexReportService()
        {

        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, e.g.
        /// O'Neil becomes O''Neil. Null stays null and other characters are left as they are.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 轨道交通-首页数据统计
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetCountForIndex(HttpContext context, JObject jsonObj)
        {
            // An exception from any step below discards the partial counts and answers with
            // ToJsonResultFail. Failures inside GetCountBy never reach this catch, because that
            // method returns "0" instead.
            try
            {
                //anchor 获取请求中的参数
                var userId = EscapeSqlValue(GetUserId(context, jsonObj));
                // The user entity is read only for its UserId, which scopes the project-tracking
                // and solution counts below.
                var user = GetUserEntity(context, jsonObj);
                string exWhere = "";
                //anchor 项目范围
                string proSql = " select keyId from prorecord where isDelete = '0'";

                //anchor 未读消息数量
                sql = string.Format(@"select count(*) as count from proMessageSend s
                        right join proMessage m on s.proMessageId = m.keyId 
                        where s.recUserId = '{0}' and s.isRead = 'N' and s.proId in ({1})", userId, proSql);
                // proSql is inlined as a subquery, so the unread and target-notice counts only
                // include messages of projects that are not deleted. The right join keeps messages
                // without a send row, but the s.recUserId condition then filters those out.
                string unReadCount = GetCountBy(sql);

                //anchor 目标通知数量
                exWhere = string.Format("1=1 and s.MessageType = '{0}' and s.recUserId = '{1}' and m.recTargetTime >= '{2}'"
                    , (int)MessageTypeEnum.TargetTimeSend, userId, DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
                // Target notices are sends of type TargetTimeSend to this user whose message
                // target time is today or later. The cut-off is today's date at a literal
                // 00:00:00, so a target set for earlier today still counts.
                sql = string.Format(@"select count(*) as count from proMessageSend s
                        right join proMessage m on s.proMessageId = m.keyId
                        where {0} and s.proId in ({1})", exWhere, proSql);
                string targetNoticeCount = GetCountBy(sql);

                //anchor 项目总数量
                string whereStr = "1=1 and isDelete = '0'";
                // exWhere1 keeps only projects whose proUserId list contains the user between
                // commas. With proUserId ",3,17," user 17 matches but user 7 does not, since
                // "%,7,%" needs a comma directly before the 7.
                string exWhere1 = string.Format(" and proUserId like '%,{0},%'", EscapeSqlValue(user.UserId.ToString()));
                sql = string.Format(@"select count(*) as count from proRecord where {0}", whereStr);
                // allCount uses only whereStr, so it counts every non-deleted project regardless
                // of the user.
                string allCount = GetCountBy(sql);

                //anchor 关注项目
                sql = string.Format(@"select count(*) as count from proRecord where {0} and keyId in ( select proId from profocuson where userId = '{1}' and isDelete = '0' )", whereStr, userId);
                // Focused projects are those named in non-deleted profocuson rows for this user.
                string focusCount = GetCountBy(sql);

                //anchor 项目跟踪(本人话题)
                sql = string.Format(@"select count(*) as count from proRecord where {0} {1} and proStatusMainId = '1' and proUserMasterId = '{2}'", whereStr, exWhere1, userId);
                // Counts status '1' projects where the user is in proUserId and is also
                // proUserMasterId. The next query drops the master condition and counts every
                // status '1' project the user takes part in.
                string masterFollowCount = GetCountBy(sql);

                //anchor 项目跟踪(全部话题)
                sql = string.Format(@"select count(*) as count from proRecord where {0} {1} and proStatusMainId = '1'", whereStr, exWhere1);
                string normalFollowCount = GetCountBy(sql);

                //anchor 解决方案(本人话题)
                sql = string.Format(@"select count(*) as count from proRecord where {0} {1} and proStatusMainId = '3' and proUserMasterId = '{2}'", whereStr, exWhere1, userId);
                // The same pair of counts for status '3': first the projects the user leads, then
                // all the projects the user participates in.
                string masterSuccessCount = GetCountBy(sql);

                //anchor 解决方案(全部话题)
                sql = string.Format(@"select count(*) as count from proRecord where {0} {1} and proStatusMainId = '3'", whereStr, exWhere1);
                string normalSuccessCount = GetCountBy(sql);

                //anchor 返回数据
                Dictionary<string, string> paramDic = new Dictionary<string, string>();
                // Keys are the field names the caller reads. Each value is the count as text,
                // which is "0" when its query failed or returned no row.
                paramDic.Add("unReadCount", unReadCount);
                paramDic.Add("targetNoticeCount", targetNoticeCount);
                paramDic.Add("allCount", allCount);
                paramDic.Add("focusCount", focusCount);
                paramDic.Add("masterFollowCount", masterFollowCount);
                paramDic.Add("normalFollowCount", normalFollowCount);
                paramDic.Add("masterSuccessCount", masterSuccessCount);
                paramDic.Add("normalSuccessCount", normalSuccessCount);

                base.ToJsonResultDic(context, null, paramDic);
            }
            catch (Exception ex)
            {
                base.ToJsonResultFail(context);
            }
        }

        /// <summary>
        /// 轨道交通-统计报表，获取全部下拉数据
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetCountForReport(HttpContext context, JObject jsonObj)
        {
            // Reads the raw tables once so the per-status and per-person helpers can count from
            // them instead of issuing one query per status or per user.
            try
            {
                //anchor 获取请求中的参数
                var userId = GetUserId(context, jsonObj);
                // All non-deleted projects. This table feeds both status helpers and the
                // per-person counts.
                sql = string.Format(@"select * from prorecord r where r.isDelete = '0'");
                DataTable dt = DbHelper.Search(sql, "WelredexDB");

                // Users are sorted by roleId and then orderNum, and that order becomes the row
                // order of personCountList.
                sql = string.Format(@"select keyId,trueName from sysuser where isDelete = '0' order by roleId asc,orderNum asc");
                DataTable dtUser = DbHelper.Search(sql, "WelredexDB");

                // Talk records are limited to non-deleted projects with the same subquery, so
                // per-person talk counts leave out records of deleted projects.
                sql = string.Format(@"select * from protalkout where isDelete = '0' and proId in (select keyId from prorecord where isDelete = '0')");
                DataTable dtTalkOut = DbHelper.Search(sql, "WelredexDB");

                sql = string.Format(@"select * from protalkIn where isDelete = '0' and proId in (select keyId from prorecord where isDelete = '0')");
                DataTable dtTalkIn = DbHelper.Search(sql, "WelredexDB");

                // The area, kind and type helpers query the database themselves. The status
                // helpers receive the project table and the quote-escaped userId, because userId
                // is placed inside quoted filter strings.
                var areaCountList = GetAreaCount();
                var bridgeKindCountList = GetBridgeKindCount();
                var bridgeTypeCountList = GetBridgeTypeCount();
                var statusMainCountList = GetStatusMainCount(dt, EscapeSqlValue(userId));
                var statusFollowCountList = GetStatusFollowCount(dt, EscapeSqlValue(userId));
                var personCountList = GetPersonCount(dtUser, dt, dtTalkOut, dtTalkIn);

                //anchor 返回数据
                Dictionary<string, string> paramJson = new Dictionary<string, string>();
                // Each value is already a JSON string, or empty when its helper failed, so one bad
                // section leaves the others intact.
                paramJson.Add("bridgeKindCountList", bridgeKindCountList);
                paramJson.Add("bridgeTypeCountList", bridgeTypeCountList);
                paramJson.Add("areaCountList", areaCountList);
                paramJson.Add("statusMainCountList", statusMainCountList);
                paramJson.Add("statusFollowCountList", statusFollowCountList);
                paramJson.Add("personCountList", personCountList);

                base.ToJsonResultDic(context, paramJson);
            }
            catch (Exception ex)
            {
                base.ToJsonResultFail(context);
            }
        }

        /// <summary>
        /// Runs a single-value count query and returns its "count" column as text: a result row
        /// with count 5 gives "5". A null or empty table gives "0", and any exception is swallowed
        /// and also gives "0", so a failed query reads as zero. The result is held in the inherited
        /// dt member, which every call overwrites.
        /// </summary>
        public string GetCountBy(string sql)
        {
            try
            {
                string count = "0";
                dt = DbEntry.GetDataTable(sql, "WelredexDB");
                if (dt != null && dt.Rows.Count > 0)
                {
                    count = base.GetColumnVal(dt.Rows[0], "count");
                }
                return count;
            }
            catch (Exception ex)
            {
                return "0";
            }
        }

        /// <summary>
        /// 桥梁种类统计分析
        /// </summary>
        /// <returns></returns>
        private string GetBridgeKindCount()
        {
            try
            {
                // The isDelete test on k sits in the where clause. As a result, projects whose
                // kind is missing or deleted fall out of the left join and appear in no group.
                sql = string.Format(@"select k.bridgeKindName,count(*) as count from prorecord r
                    left join probridgekind k on r.proBridgeKindId = k.keyId
                    where r.isDelete = '0' and k.isDelete = '0'
                    group by r.proBridgeKindId,k.bridgeKindName");
                DataTable linkCountList = DbHelper.Search(sql, "WelredexDB");
                return base.GetJsonStr(linkCountList);
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 桥梁形式统计分析
        /// </summary>
        /// <returns></returns>
        private string GetBridgeTypeCount()
        {
            try
            {
                // As with bridge kinds, projects with no type or a deleted type are not counted,
                // because k.isDelete is tested in the where clause.
                sql = string.Format(@"select k.bridgeTypeName,count(*) as count from prorecord r
                    left join probridgeType k on r.proBridgeTypeId = k.keyId
                    where r.isDelete = '0' and k.isDelete = '0'
                    group by r.proBridgeTypeId,k.bridgeTypeName");
                DataTable linkCountList = DbHelper.Search(sql, "WelredexDB");
                return base.GetJsonStr(linkCountList);
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 省市统计分析
        /// </summary>
        private string GetAreaCount()
        {
            try
            {
                // Counts non-deleted projects per area name with no filter on proarea. Projects
                // without a matching area therefore form one group with a null areaName, and
                // count(r.keyId) counts projects, not areas.
                sql = string.Format(@"select a.areaName,count(r.keyId) as count from prorecord r
                        left join proarea a on r.proAreaId = a.keyId
                        where r.isDelete = '0' group by a.areaName order by a.orderNum");
                DataTable areaCountList = DbHelper.Search(sql, "WelredexDB");
                return base.GetJsonStr(areaCountList);
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Adds four count columns to a copy of the user table, leaving dtUser itself unchanged,
        /// and fills them for each user from the already loaded tables. Follow and Join count the
        /// status '1' projects the user leads or joins. The talk counts cover only records the user
        /// created within the current calendar year.
        /// </summary>
        private string GetPersonCount(DataTable dtUser, DataTable dtRecord, DataTable dtTalkOut, DataTable dtTalkIn)
        {
            try
            {
                DataTable dtCountList = dtUser.Copy();
                dtCountList.Columns.Add("FollowCount", typeof(string));
                dtCountList.Columns.Add("JoinCount", typeof(string));
                dtCountList.Columns.Add("TalkOutCount", typeof(string));
                dtCountList.Columns.Add("TalkInCount", typeof(string));
                DataRow[] dataRows = null;
                string whereStr = "";
                string userId = "";
                // For year Y the window runs from Y-01-01 to Y-12-31. The talk-out filter compares
                // talkDate with those dates, while the talk-in filter pads them to 00:00:00 and
                // 23:59:59 because createTime carries a time of day.
                string year = DateTime.Now.Year.ToString();
                string dateStart = year + "-01-01";
                string dateEnd = year + "-12-31";
                int rowCount = 0;
                foreach (DataRow row in dtCountList.Rows)
                {
                    // The keyId of the user row is the id matched against proUserMasterId,
                    // proUserId and createUserId below.
                    userId = base.GetColumnVal(row, "keyId");
                    //anchor 话题跟踪人
                    whereStr = "proStatusMainId = '1' and proUserMasterId = '" + userId + "'";
                    // Each count comes from GetRowCountBy applied to the passed table and filter
                    // string, with no new database query. dataRows is reused through ref on every
                    // call.
                    rowCount = base.GetRowCountBy(dtRecord, whereStr, ref dataRows);
                    row["FollowCount"] = rowCount;

                    //anchor 参与人员
                    whereStr = "proStatusMainId = '1' and proUserId like '%," + userId + ",%'";
                    rowCount = base.GetRowCountBy(dtRecord, whereStr, ref dataRows);;
                    row["JoinCount"] = rowCount;

                    //anchor 外部沟通记录
                    whereStr = "talkDate>='" + dateStart + "' and talkDate <= '" + dateEnd + "' and createUserId = '" + userId + "'";
                    rowCount = base.GetRowCountBy(dtTalkOut, whereStr, ref dataRows);;
                    row["TalkOutCount"] = rowCount;

                    //anchor 内部沟通记录
                    whereStr = "createTime>='" + dateStart + " 00:00:00' and createTime <= '" + dateEnd + " 23:59:59' and createUserId = '" + userId + "'";
                    rowCount = base.GetRowCountBy(dtTalkIn, whereStr, ref dataRows);;
                    row["TalkInCount"] = rowCount;
                }
                return base.GetJsonStr(dtCountList);
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Builds one row per main status from proStatusMain, in orderNum order. Each row gets
        /// three counts from dtRecord: all projects with that status, those the user leads, and
        /// those whose proUserId contains the user. The fetched table is copied before the columns
        /// are added, and a final row sums the three columns across all statuses.
        /// </summary>
        private string GetStatusMainCount(DataTable dtRecord, string userId)
        {
            try
            {
                sql = string.Format(@"select keyId,statusName,orderNum from proStatusMain where isDelete = '0' order by orderNum");
                DataTable dtCountList = DbHelper.Search(sql, "WelredexDB").Copy();

                dtCountList.Columns.Add("Count", typeof(string));//anchor 全部数量
                dtCountList.Columns.Add("MasterCount", typeof(string));//anchor 本人话题
                dtCountList.Columns.Add("JoinCount", typeof(string));//anchor 参与话题

                string statusId = "";
                string whereStr = "";
                DataRow[] dataRows = null;

                int rowCount = 0;
                int allMasterCount = 0;
                int allJoinCount = 0;
                int allRowCount = 0;

                foreach (DataRow row in dtCountList.Rows)
                {
                    statusId = base.GetColumnVal(row, "keyId");

                    whereStr = "proStatusMainId = '" + statusId + "'";
                    rowCount = base.GetRowCountBy(dtRecord, whereStr, ref dataRows);
                    row["Count"] = rowCount;
                    // Running totals feed the summary row. With two statuses holding 3 and 2
                    // projects, allRowCount ends at 5.
                    allRowCount += rowCount;

                    whereStr = "proStatusMainId = '" + statusId + "' and proUserMasterId = '" + userId + "'";
                    rowCount = base.GetRowCountBy(dtRecord, whereStr, ref dataRows);
                    row["MasterCount"] = rowCount;
                    allMasterCount += rowCount;

                    // Join and master counts are taken independently, so a project the user both
                    // leads and is listed in adds to both.
                    whereStr = "proStatusMainId = '" + statusId + "' and proUserId like '%," + userId + ",%'";
                    rowCount = base.GetRowCountBy(dtRecord, whereStr, ref dataRows);
                    row["JoinCount"] = rowCount;
                    allJoinCount += rowCount;
                }

                // The summary row takes keyId 0, orderNum 0 and the name 全部. It is appended after
                // the loop, so it is the last row in the JSON even though its orderNum is the
                // lowest.
                DataRow allRow = dtCountList.NewRow();
                allRow["keyId"] = 0;
                allRow["orderNum"] = 0;
                allRow["statusName"] = "全部";
                allRow["Count"] = allRowCount;
                allRow["MasterCount"] = allMasterCount;
                allRow["JoinCount"] = allJoinCount;
                dtCountList.Rows.Add(allRow);

                return base.GetJsonStr(dtCountList);
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Has the same shape as GetStatusMainCount but groups by follow status, matching
        /// proStatusFollowId against the proStatusFollow keys. It also appends a 全部 total row at
        /// the end.
        /// </summary>
        private string GetStatusFollowCount(DataTable dtRecord, string userId)
        {
            try
            {
                sql = string.Format(@"select keyId,statusName,orderNum from proStatusFollow where isDelete = '0' order by orderNum");
                DataTable dtCountList = DbHelper.Search(sql, "WelredexDB").Copy();

                dtCountList.Columns.Add("Count", typeof(string));//anchor 全部数量
                dtCountList.Columns.Add("MasterCount", typeof(string));//anchor 本人话题
                dtCountList.Columns.Add("JoinCount", typeof(string));//anchor 参与话题

                string statusId = "";
                string whereStr = "";
                DataRow[] dataRows = null;

                int rowCount = 0;
                int allMasterCount = 0;
                int allJoinCount = 0;
                int allRowCount = 0;
                foreach (DataRow row in dtCountList.Rows)
                {
                    statusId = base.GetColumnVal(row, "keyId");

                    whereStr = "proStatusFollowId = '" + statusId + "'";
                    rowCount = base.GetRowCountBy(dtRecord, whereStr, ref dataRows);
                    row["Count"] = rowCount;
                    allRowCount += rowCount;

                    whereStr = "proStatusFollowId = '" + statusId + "' and proUserMasterId = '" + userId + "'";
                    rowCount = base.GetRowCountBy(dtRecord, whereStr, ref dataRows);
                    row["MasterCount"] = rowCount;
                    allMasterCount += rowCount;

                    whereStr = "proStatusFollowId = '" + statusId + "' and proUserId like '%," + userId + ",%'";
                    rowCount = base.GetRowCountBy(dtRecord, whereStr, ref dataRows);
                    row["JoinCount"] = rowCount;
                    allJoinCount += rowCount;
                }

                DataRow allRow = dtCountList.NewRow();
                allRow["keyId"] = 0;
                allRow["orderNum"] = 0;
                allRow["statusName"] = "全部";
                allRow["Count"] = allRowCount;
                allRow["MasterCount"] = allMasterCount;
                allRow["JoinCount"] = allJoinCount;
                dtCountList.Rows.Add(allRow);

                return base.GetJsonStr(dtCountList);
            }
            catch (Exception ex)
            {
                return "";
            }
        }

    }
}
