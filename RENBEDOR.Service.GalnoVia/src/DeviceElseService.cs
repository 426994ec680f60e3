/*
 * Serves the system info and notice texts, user feedback and dashboard counts. Info and notice
 * share the sysInfo table and are told apart by infoType. UpdateInfo keeps one record per type by
 * inserting when none exists and updating by infoType otherwise. Feedback is inserted or edited in
 * sysFeedback and listed newest first, with the user's name and mobile. Lookups that take request
 * values use the parameterized query helpers.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json.Linq;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 系统信息、系统公告(sysInfo，按infoType各一条)，意见反馈(sysFeedback)，统计数量
    /// </summary>
    public class DeviceElseService : DeviceBaseService
    {
        private static DeviceElseService instance;
        public static DeviceElseService GetInstance()
        {
            if (instance == null)
            {
                instance = new DeviceElseService();
            }
            return instance;
        }

        private string infoTableName = "sysInfo";
        private string feedbackTableName = "sysFeedback";

        public void UpdateSysInfo(HttpContext context, JObject jsonObj)
        {
            UpdateInfo(context, jsonObj, "info");
        }

        public void GetSysInfo(HttpContext context, JObject jsonObj)
        {
            GetInfo(context, "info");
        }

        public void UpdateSysNotice(HttpContext context, JObject jsonObj)
        {
            UpdateInfo(context, jsonObj, "notice");
        }

        public void GetSysNotice(HttpContext context, JObject jsonObj)
        {
            GetInfo(context, "notice");
        }

        /// <summary>
        /// 提交(keyId为空)或修改意见反馈
        /// </summary>
        public void UpdateSysFeedback(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string content = GetParamVal(context, jsonObj, "content");
            if (string.IsNullOrEmpty(content))
            {
                ToJsonResultFail(context, "内容为空");
                return;
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("content", content);
            // With no keyId the row is a new submission, so the current user and the creation time
            // are added. An edit changes only the content.
            if (string.IsNullOrEmpty(keyId))
            {
                dic.Add("userId", GetUserId(context, jsonObj));
                dic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            sql = UpdateSql(dic, feedbackTableName, keyId);
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 意见反馈列表，新的在前；targetUserId 不为空时只看该用户的
        /// </summary>
        public void GetSysFeedBack(HttpContext context, JObject jsonObj)
        {
            string targetUserId = GetParamVal(context, jsonObj, "targetUserId");
            // Starting from 1=1 lets the optional filter be added with "and" whether or not it is
            // present.
            string whereStr = "1=1";
            if (!string.IsNullOrEmpty(targetUserId))
            {
                whereStr += " and f.userId = @p0";
            }
            // Rows with the same createTime are ordered by keyId, newest first.
            sql = "select f.*,u.trueName,u.mobile from " + feedbackTableName + " f left join sysuser u on f.userId = u.keyId where " + whereStr + " order by f.createTime desc,f.keyId desc";
            dt = SearchBySql(sql, targetUserId);
            ToJsonResultDt(context, dt);
        }

        /// <summary>
        /// 统计：设备数、在线设备数(心跳在DeviceStatic.heartMinutes内)、用户数、待处理的申请数
        /// </summary>
        public void GetCountData(HttpContext context, JObject jsonObj)
        {
            // The cutoff is now minus DeviceStatic.heartMinutes. For example, with 5, a device
            // counts as online when its lastHeartTime is at or after five minutes ago.
            string onlineTime = DateTime.Now.AddMinutes(-DeviceStatic.heartMinutes).ToString("yyyy-MM-dd HH:mm:ss");
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Each count falls back to 0 when its query fails or returns no row, so one failing
            // count does not stop the response.
            dic.Add("deviceCount", ExecuteScalarIntBySql("select count(*) from deviceRecord where isDelete = '0'").ToString());
            dic.Add("onlineCount", ExecuteScalarIntBySql("select count(*) from deviceRecord where isDelete = '0' and lastHeartTime >= @p0", onlineTime).ToString());
            dic.Add("userCount", ExecuteScalarIntBySql("select count(*) from sysuser where isDelete = '0'").ToString());
            // Pending applications are deviceBind rows whose canSet is 'wait'.
            dic.Add("applyCount", ExecuteScalarIntBySql("select count(*) from deviceBind where canSet = 'wait'").ToString());
            ToJsonResultDic(context, null, dic);
        }

        /// <summary>
        /// 保存某类信息(infoType)：没有则新增，有则修改
        /// </summary>
        private void UpdateInfo(HttpContext context, JObject jsonObj, string infoType)
        {
            // content is not checked, so an empty value is stored. The current user and time
            // record who saved it and when.
            string content = GetParamVal(context, jsonObj, "content");
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("infoType", infoType);
            dic.Add("content", content);
            dic.Add("updateUserId", GetUserId(context, jsonObj));
            dic.Add("updateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            sql = "select count(*) from " + infoTableName + " where infoType = @p0";
            // Insert when no row has this infoType. Otherwise update the row keyed by the infoType
            // column instead of keyId.
            if (ExecuteScalarIntBySql(sql, infoType) == 0)
            {
                sql = GetInsertSQLByDic(dic, infoTableName);
            }
            else
            {
                sql = UpdateSql(dic, infoTableName, infoType, "infoType");
            }
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        private void GetInfo(HttpContext context, string infoType)
        {
            // Returns whatever rows exist for the type. Before the first save this is an empty
            // table.
            sql = "select * from " + infoTableName + " where infoType = @p0";
            dt = SearchBySql(sql, infoType);
            ToJsonResultDt(context, dt);
        }
    }
}
