/*
 * Handles a project's internal communication records in the proTalkIn table: saving, listing,
 * deleting, and loading them with recipient names. A save writes the record and refreshes the
 * project's last operate and last talk-in times. On an add, or on an edit with resend requested,
 * the save also creates a message through WelredexMessageService and stores its id back in
 * proMessageId. GetProMessageId reads that link so edits and deletes can remove the message sends
 * tied to a record. Statements are built in the inherited sql member.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    /// <summary>
    /// 项目管理-内部沟通
    /// </summary>
    public class WelredexTalkInService : WelredexBaseService
    {
        private static WelredexTalkInService instance;

        /// <summary>
        /// Returns the static instance when it is set and otherwise a new service. The private
        /// constructor makes this the way to obtain one from outside the class.
        /// </summary>
        public static WelredexTalkInService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexTalkInService();
            }
            return instance;
        }

        private string tableName = "proTalkIn";
        private WelredexTalkInService()
        {

        }

        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Looks up the message linked to a talk-in record. An empty key returns "" without
        /// querying, and an exception also yields "". Callers pass the result straight to
        /// DeleteMessageSend.
        /// </summary>
        public string GetProMessageId(string talkInKeyId)
        {
            try
            {
                if (string.IsNullOrEmpty(talkInKeyId))
                {
                    return "";
                }
                sql = "select proMessageId from " + tableName + " where keyId = '" + EscapeSqlValue(talkInKeyId) + "'";
                return DbEntry.ExecuteScalar(sql, "WelredexDB");
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 录入内部沟通
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateTalkIn(HttpContext context, JObject jsonObj)
        {
            //anchor 获取请求中的参数
            var keyId = base.GetParamVal(context, jsonObj, "keyId");
            // An empty keyId means a new record and a present one means an edit, so isEdit is
            // always the opposite of isAdd.
            bool isAdd = string.IsNullOrEmpty(keyId);
            bool isEdit = !string.IsNullOrEmpty(keyId);
            // A reSendMessage of "Y" lets an edit replace the recipients and rebuild the message.
            // Any other value keeps both as they are stored.
            var reSendMessage = base.GetParamVal(context, jsonObj, "reSendMessage");
            var proId = base.GetParamVal(context, jsonObj, "proId");
            var remark = base.GetParamVal(context, jsonObj, "remark");
            var recUserId = base.GetParamVal(context, jsonObj, "recUserId");
            recUserId = base.FormatMultiStr(recUserId, ",");

            Dictionary<string, string> attrDic = new Dictionary<string, string>();
            attrDic.Add("proId", proId);
            attrDic.Add("remark", remark);
            attrDic.Add("isDelete", "0");

            var userId = GetUserId(context, jsonObj);
            // Creator and creation time are set only on add, so an edit does not overwrite them.
            // Recipients are written on add or on a resend edit, so a plain edit keeps the stored
            // recUserId.
            if (isAdd)
            {
                attrDic.Add("recUserId", recUserId);
                attrDic.Add("createUserId", GetUserId(context, jsonObj));
                attrDic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            if (isEdit && reSendMessage.Equals("Y"))
            {
                attrDic.Add("recUserId", recUserId);
            }

            //anchor 执行sql
            sql = base.UpdateSql(attrDic, tableName, keyId);
            // UpdateSql receives the empty keyId on add, and the value returned here is then taken
            // as the new record's keyId. A result of 0 or less is reported as failure, and none of
            // the follow-up steps run.
            int newId = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
            if (newId > 0)
            {
                if (isAdd)
                {
                    keyId = newId.ToString();
                }

                //anchor 更新项目操作时间
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                // Both project timestamps are refreshed on every successful save, whether add or
                // edit.
                WelredexProRecordService.GetInstance().UpdateLastTalkInTime(proId);

                //anchor 插入新消息
                if (isEdit && reSendMessage.Equals("Y"))
                {
                    // On a resend edit, the sends of the previously linked message are removed
                    // before the new message is created.
                    var proMessageId = GetProMessageId(keyId);
                    WelredexMessageService.GetInstance().DeleteMessageSend(proMessageId);
                }
                if (isAdd || (isEdit && reSendMessage.Equals("Y")))
                {
                    // The title and short text depend on add versus edit. The full content embeds
                    // the remark, and the recipients are the formatted recUserId list.
                    WelredexMessageEntity messageEntity = new WelredexMessageEntity();
                    messageEntity.ProId = proId;
                    messageEntity.MessageTitle = isAdd ? "添加内部沟通" : "编辑内部沟通";
                    messageEntity.MessageContent = "添加了内部沟通记录，沟通内容为（ " + remark + " ）。";
                    messageEntity.MessageContentShort = isAdd ? "添加了内部沟通记录" : "编辑了内部沟通记录";
                    messageEntity.CreateUserId = GetUserId(context, jsonObj);
                    messageEntity.RecUserId = recUserId;
                    messageEntity.MessageType = MessageTypeEnum.TalkIn;
                    messageEntity.MessageRemark_Long = remark;
                    int msgId = WelredexMessageService.GetInstance().InsertMessage(messageEntity);
                    if (msgId > 0)
                    {
                        // Writing the new message id back to the record lets GetProMessageId find
                        // it on the next edit or delete. If InsertMessage returns 0 or less, the
                        // record keeps its previous link.
                        sql = string.Format(@"update {0} set proMessageId = '{1}' where keyId = '{2}'", tableName, msgId, EscapeSqlValue(keyId));
                        DbEntry.ExecuteNonQuery(sql, "WelredexDB");
                    }
                }

                base.ToJsonResultOk(context);
            }
            else
            {
                base.ToJsonResultFail(context);
            }
        }

        /// <summary>
        /// 查询内部沟通列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetTalkInList(HttpContext context, JObject jsonObj)
        {
            //anchor 操作数据库，获取返回数据
            var keyId = base.GetParamVal(context, jsonObj, "keyId");
            var proId = base.GetParamVal(context, jsonObj, "proId");
            var searchText = base.GetParamVal(context, jsonObj, "searchText");
            var whereStr = "1=1 and r.isDelete = '0'";
            // Each filter is optional and joined with and, so with none given every non-deleted
            // record is listed. searchText matches anywhere in remark, and results are ordered by
            // createTime ascending.
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and r.keyId = '" + EscapeSqlValue(keyId) + "'";
            }
            if (!string.IsNullOrEmpty(proId))
            {
                whereStr += " and r.proId = '" + EscapeSqlValue(proId) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                whereStr += " and r.remark like '%" + EscapeSqlValue(searchText) + "%'";
            }

            sql = string.Format(@"select * from {0} r where {1} order by createTime", tableName, whereStr);
            base.ToJsonResultSql(context, sql, "WelredexDB");
        }

        /// <summary>
        /// 删除内部沟通
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveTalkIn(HttpContext context, JObject jsonObj)
        {
            //anchor 获取请求中的参数
            var keyId = base.GetParamVal(context, jsonObj, "keyId");
            var proId = base.GetParamVal(context, jsonObj, "proId");
            // proId is resolved through GetProId from the passed proId and keyId before the delete
            // runs. It is then used to refresh the project's operate time.
            proId = GetProId(tableName, proId, keyId);

            //anchor 删除数据
            sql = base.DeleteSql(tableName, keyId);
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
            if (result > 0)
            {
                //anchor 更新项目操作时间
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);

                // The record's message sends are removed only after a delete that changed a row.
                // Unlike a save, a delete does not touch the last talk-in time.
                var proMessageId = GetProMessageId(keyId);
                WelredexMessageService.GetInstance().DeleteMessageSend(proMessageId);

                //anchor 给前台返回数据
                base.ToJsonResultOk(context);
            }
            else
            {
                base.ToJsonResultFail(context);
            }
        }

        /// <summary>
        /// Returns talk-in rows joined with the project, the creator and the message, plus a
        /// RecUserName column. whereStr and orderByStr are inserted as raw SQL, so callers write
        /// them against the aliases o, r, us and m. The m.messageType test drops records with no
        /// linked message or with a message of another type.
        /// </summary>
        public DataTable GetTalkInDT(string whereStr, string orderByStr = "order by createTime desc")
        {
            int messageTypeId = (int)MessageTypeEnum.TalkIn;
            sql = string.Format(@"select * from sysuser where isDelete = '0' order by roleId,orderNum");
            // All users are loaded once so recipient names can be looked up for each row without
            // further queries.
            DataTable dtUser = DbEntry.GetDataTable(sql, "WelredexDB");
            sql = string.Format(@"select o.*,us.trueName,us.mobile,m.messageTitle,m.messageType,m.messageContent 
                        from proTalkIn o
                        left join prorecord r on o.proId = r.keyId
                        left join sysuser us on o.createUserId = us.keyId
                        left join promessage m on o.proMessageId = m.keyId where {0} and m.messageType = '{1}' {2}", whereStr, messageTypeId, orderByStr);
            // The result is copied so the RecUserName column can be added to a separate table.
            DataTable dt = DbEntry.GetDataTable(sql, "WelredexDB").Copy();
            dt.Columns.Add("RecUserName", typeof(string));
            string whereStr1 = "";
            string recUserId = "";
            string recUserName = "";
            foreach (DataRow row in dt.Rows)
            {
                recUserId = base.GetColumnVal(row, "recUserId");
                // Rows without recipients are skipped and keep a null RecUserName.
                if (!string.IsNullOrEmpty(recUserId))
                {
                    recUserName = "";
                    // ToWhereStr turns the stored recUserId into the contents of an in list, which
                    // DataTable.Select then matches against keyId.
                    recUserId = base.ToWhereStr(recUserId);
                    whereStr1 = " keyId in (" + recUserId + ")";
                    DataRow[] rows = dtUser.Select(whereStr1);
                    if (rows != null && rows.Length > 0)
                    {
                        // Names are joined with 、 and no trailing separator: two matched users A
                        // and B give "A、B". Ids that match no user add nothing.
                        for (int i = 0; i < rows.Length; i++)
                        {
                            recUserName += base.GetColumnVal(rows[i], "trueName");
                            if (i != rows.Length - 1)
                            {
                                recUserName += "、";
                            }
                        }
                    }
                    row["RecUserName"] = recUserName;
                }
            }
            return dt;
        }
    }
}
