/*
 * Manages timed reminders in the proTargetSend table and keeps each one paired with a message
 * record through its proMessageId column. Saving a reminder writes the row and bumps the project's
 * last operation time. On an edit it then deletes the previously linked message. It inserts a new
 * TargetTimeSend message and writes that message's key back into the row. Removal deletes the row
 * and then the linked message and its send records. Request handlers read parameters through
 * GetParamVal and answer through the inherited JSON result helpers, while GetTargetSendDT serves
 * callers that supply their own SQL condition.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Data;
using System.Web;


namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexTargetSendService : WelredexBaseService
    {
        #region 构造
        static WelredexTargetSendService instance = null;
        public static WelredexTargetSendService GetInstance()
        {
            // instance is never assigned in this class, so every call constructs a new service and
            // the inherited sql and result fields are not shared between callers.
            if (null == instance)
            {
                return new WelredexTargetSendService();
            }
            return instance;
        }

        private WelredexTargetSendService()
        {
        }

        #endregion

        #region 项目记录
        string tableName = "proTargetSend";

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SafeSql(string value)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal; for
            // example it's becomes it''s, and null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取proMessageId
        /// </summary>
        /// <param name="targetKeyId"></param>
        /// <returns></returns>
        public string GetProMessageId(string targetKeyId)
        {
            // An empty key or any exception during the lookup yields an empty string, so callers
            // cannot tell a missing row from a failed query.
            try
            {
                if (string.IsNullOrEmpty(targetKeyId))
                {
                    return "";
                }
                sql = "select proMessageId from " + tableName + " where keyId = '" + SafeSql(targetKeyId) + "'";
                return DbEntry.ExecuteScalar(sql, WelredexStatic.dbName);
            }
            catch (System.Exception ex)
            {
                return "";
            }
        }

        public void UpdateTargetSend(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            // An empty keyId means a new reminder and a non-empty one edits that row, so isAdd and
            // isEdit are always opposites.
            bool isAdd = string.IsNullOrEmpty(keyId);
            bool isEdit = !string.IsNullOrEmpty(keyId);
            string proId = GetParamVal(context, jsonObj, "proId");
            string remark = GetParamVal(context, jsonObj, "remark");
            string sendDate = GetParamVal(context, jsonObj, "sendDate");
            UtilForDateTime.ToDateTime(sendDate);

            Dictionary<string, string> paramDic = new Dictionary<string, string>();
            paramDic.Add("proId", proId);
            paramDic.Add("sendDate", sendDate);
            paramDic.Add("remark", remark);
            paramDic.Add("isDelete", "0");
            string userId = GetUserId(context, jsonObj);
            // Creator and creation time are written only when adding, so an edit keeps the
            // original values.
            if (string.IsNullOrEmpty(keyId))
            {
                //添加
                paramDic.Add("createUserId", GetUserId(context, jsonObj));
                paramDic.Add("createTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            // UpdateSql receives the empty keyId on an add, and the statement is held in the
            // inherited sql field before it runs against the Welredex database.
            sql = UpdateSql(paramDic, tableName, keyId);
            int result = DbEntry.ExecuteNonQuery(sql, WelredexStatic.dbName);
            if (result > 0)
            {
                if (string.IsNullOrEmpty(keyId))
                {
                    // On an add, the positive value returned by ExecuteNonQuery is used as the new
                    // row's keyId, and the proMessageId update further down depends on that value.
                    keyId = result + "";
                }
                //项目最近操作时间
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);

                //删除旧的消息通知
                if (isEdit)
                {
                    // The old link is read before a new message is created, because the row's
                    // proMessageId is only overwritten after InsertMessage succeeds; the send
                    // records are deleted before the message itself.
                    string oldProMessageId = GetProMessageId(keyId);
                    WelredexMessageService.GetInstance().DeleteMessageSend(oldProMessageId);
                    WelredexMessageService.GetInstance().DeleteMessage(oldProMessageId);
                }

                //同步消息通知
                string timeStr = UtilForDateTime.FormatTime(sendDate, DateType._Date_YearMonthDay);
                // The message is addressed back to the same user who saved the reminder, with
                // RecTargetTime holding the standardized date and MessageRemark_1 keeping the raw
                // sendDate text.
                WelredexMessageEntity messageEntity = new WelredexMessageEntity();
                messageEntity.ProId = proId;
                messageEntity.MessageTitle = isAdd ? "添加定时提醒" : "编辑定时提醒";
                messageEntity.MessageContent = "添加了定时提醒、提醒日期为（ " + timeStr + " ）、备注信息为（ " + remark + " ）。";
                messageEntity.MessageContentShort = isAdd ? "添加了定时提醒、提醒日期是" + timeStr : "编辑了定时提醒、提醒日期是" + timeStr;
                messageEntity.CreateUserId = GetUserId(context, jsonObj);
                messageEntity.RecUserId = GetUserId(context, jsonObj);
                messageEntity.MessageType = MessageTypeEnum.TargetTimeSend;
                messageEntity.RecTargetTime = UtilForDateTime.FormatStandard(sendDate);
                messageEntity.MessageRemark_1 = sendDate;
                messageEntity.MessageRemark_Long = remark;
                var messageResult = WelredexMessageService.GetInstance().InsertMessage(messageEntity);
                // Only a positive InsertMessage result is stored as the row's proMessageId.
                if (messageResult > 0)
                {
                    sql = $@"update {tableName} set proMessageId = '{messageResult}' where keyId = '{SafeSql(keyId)}'";
                    DbEntry.ExecuteNonQuery(sql, WelredexStatic.dbName);
                }

                // Success is reported once the row write succeeded, whatever the message steps
                // returned.
                ToJsonResultOk(context);
            }
            else
            {
                ToJsonResultFail(context);
            }
        }

        public void GetTargetSendList(HttpContext context, JObject jsonObj)
        {
            // 参数
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");
            string messageId = GetParamVal(context, jsonObj, "messageId");
            string searchText = GetParamVal(context, jsonObj, "searchText");

            // Each optional filter is ANDed onto a base that always excludes soft-deleted rows;
            // for example proId 5 with searchText x gives 1=1 and r.isDelete = '0' and r.proId =
            // '5' and r.remark like '%x%'.
            string searchWhere = "1=1 and r.isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
                searchWhere += " and r.keyId = '" + SafeSql(keyId) + "'";
            if (!string.IsNullOrEmpty(proId))
                searchWhere += " and r.proId = '" + SafeSql(proId) + "'";
            if (!string.IsNullOrEmpty(messageId))
                searchWhere += " and r.proMessageId = '" + SafeSql(messageId) + "'";
            if (!string.IsNullOrEmpty(searchText))
                searchWhere += " and r.remark like '%" + SafeSql(searchText) + "%'";

            // Alias r here is proTargetSend itself, and results come newest send date first, then
            // newest creation time.
            sql = "select * from " + tableName + " r where " + searchWhere + " order by sendDate desc,createTime desc";
            ToJsonResultSql(context, sql, WelredexStatic.dbName);
        }

        public void RemoveTargetSend(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");

            // GetProId is given the request proId and keyId before the delete runs, and its result
            // drives the last-operation-time update.
            proId = GetProId(tableName, proId, keyId);

            sql = DeleteSql(tableName, keyId);
            result = DbEntry.ExecuteNonQuery(sql, WelredexStatic.dbName);
            if (result > 0)
            {
                //项目最近操作时间
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);

                //同步消息通知
                string oldProMessageId = GetProMessageId(keyId);
                WelredexMessageService.GetInstance().DeleteMessageSend(oldProMessageId);
                WelredexMessageService.GetInstance().DeleteMessage(oldProMessageId);

                ToJsonResultOk(context);
            }
            else
            {
                ToJsonResultFail(context);
            }
        }

        public DataTable GetTargetSendDT(string whereStr, string orderByStr = "order by sendDate desc,createTime desc")
        {
            // whereStr and orderByStr are spliced in raw, so callers must escape their values and
            // include the order by keyword; alias o is proTargetSend and r is the project record,
            // unlike in the list query.
            int msgTypeEnum = (int)MessageTypeEnum.TargetTimeSend;
            // The messageType test in the WHERE clause makes the promessage left join act as an
            // inner join: a reminder with no linked message, or linked to a message of another
            // type, returns no row.
            sql = $@"select o.*,us.trueName,us.mobile,m.messageTitle,m.messageType,m.messageContent 
                        from {tableName} o
                        left join prorecord r on o.proId = r.keyId
                        left join sysuser us on o.createUserId = us.keyId
                        left join promessage m on o.proMessageId = m.keyId where {whereStr} and m.messageType = '{msgTypeEnum}' {orderByStr}";
            return DbEntry.GetDataTable(sql, WelredexStatic.dbName);
        }
        #endregion

    }
}
