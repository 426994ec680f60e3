/*
 * Handles a project's external communication records in proTalkOut: saving with company details,
 * listing, deleting, and loading them joined with company, contact and message data. A save takes
 * the company and contact either from stored company rows or from free-text names, then writes the
 * record. It also links the company to the project in procompanyex and refreshes the project's
 * operate and talk-out times. Every successful save inserts a message whose OpenSendMessage flag
 * controls sending, and writes its id back to proMessageId. GetProMessageId reads that link when
 * sends must be removed, on delete or when sending is switched off.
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
    /// 项目管理-外部沟通
    /// </summary>
    public class WelredexTalkOutService : WelredexBaseService
    {
        private static WelredexTalkOutService instance;

        /// <summary>
        /// Returns the static instance when it is set and otherwise a new service, since the
        /// constructor is private.
        /// </summary>
        public static WelredexTalkOutService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexTalkOutService();
            }
            return instance;
        }

        private string tableName = "proTalkOut";
        private WelredexTalkOutService()
        {

        }

        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Follows the same contract as the internal-talk lookup: it returns "" for an empty key or
        /// on any exception, and otherwise the record's proMessageId.
        /// </summary>
        public string GetProMessageId(string talkOutKeyId)
        {
            try
            {
                if (string.IsNullOrEmpty(talkOutKeyId))
                {
                    return "";
                }
                sql = "select proMessageId from " + tableName + " where keyId = '" + EscapeSqlValue(talkOutKeyId) + "'";
                return DbEntry.ExecuteScalar(sql, "WelredexDB");
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 录入外部沟通
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateTalkOut(HttpContext context, JObject jsonObj)
        {
            //anchor 获取请求中的参数
            var keyId = base.GetParamVal(context, jsonObj, "keyId");
            // An empty keyId means add. This also decides which message title and short text are
            // used.
            bool isAdd = string.IsNullOrEmpty(keyId);
            var proId = base.GetParamVal(context, jsonObj, "proId");
            var companyId = base.GetParamVal(context, jsonObj, "companyId");
            var companyUserId = base.GetParamVal(context, jsonObj, "companyUserId");
            var talkDate = base.GetParamVal(context, jsonObj, "talkDate");
            var remark = base.GetParamVal(context, jsonObj, "remark");
            var recUserId = base.GetParamVal(context, jsonObj, "recUserId");
            recUserId = base.FormatMultiStr(recUserId, ",");
            var talkOutType = base.GetParamVal(context, jsonObj, "talkOutType");
            var companyNameEx = base.GetParamVal(context, jsonObj, "companyNameEx");
            var companyUserNameEx = base.GetParamVal(context, jsonObj, "companyUserNameEx");
            var openSendMessage = base.GetParamVal(context, jsonObj, "openSendMessage");
            // A missing openSendMessage defaults to "Y", so sending stays on unless the client
            // sends "N".
            if (string.IsNullOrEmpty(openSendMessage))
            {
                openSendMessage = "Y";
            }
            var proMessageId = "";
            // With sending off, the recipients are cleared before saving and the sends of the
            // currently linked message are deleted. On add, keyId is empty, so GetProMessageId
            // returns "" here.
            if (openSendMessage.Equals("N"))
            {
                recUserId = "";
                proMessageId = GetProMessageId(keyId);
                WelredexMessageService.GetInstance().DeleteMessageSend(proMessageId);
            }

            //anchor 获取作业单位、作业单位人员
            string companyName = "";
            string companyFlag = "";
            string companyUserName = "";
            string companyUserFlag = "";
            // With a companyId, the names and flags come from procompany and proCompanyUser, the
            // free-text fields are blanked and the type is fixed. Without one, the ids are blanked
            // and the free-text names are used instead. The client's talkOutType is overwritten in
            // both branches.
            if (!string.IsNullOrEmpty(companyId))
            {
                sql = "select * from procompany where keyId = '" + EscapeSqlValue(companyId) + "'";
                DataTable dtCompany = DbHelper.Search(sql, "WelredexDB");
                // If either lookup finds no row, the matching name and flag stay empty and the
                // save still goes on.
                if (dtCompany != null && dtCompany.Rows.Count > 0)
                {
                    companyName = base.GetColumnVal(dtCompany.Rows[0], "companyName");
                    companyFlag = base.GetColumnVal(dtCompany.Rows[0], "companyFlag");
                }

                sql = "select * from proCompanyUser where keyId = '" + EscapeSqlValue(companyUserId) + "'";
                DataTable dtCompanyUser = DbHelper.Search(sql, "WelredexDB");
                if (dtCompanyUser != null && dtCompanyUser.Rows.Count > 0)
                {
                    companyUserName = base.GetColumnVal(dtCompanyUser.Rows[0], "userName");
                    companyUserFlag = base.GetColumnVal(dtCompanyUser.Rows[0], "userFlag");
                }
                companyNameEx = "";
                companyUserNameEx = "";
                talkOutType = "与其他单位沟通";
            }
            else
            {
                companyId = "";
                companyUserId = "";
                companyName = companyNameEx;
                companyUserName = companyUserNameEx;
                talkOutType = "与其他部门沟通";
            }

            Dictionary<string, string> attrDic = new Dictionary<string, string>();
            attrDic.Add("proId", proId);
            attrDic.Add("companyId", companyId);
            attrDic.Add("companyUserId", companyUserId);
            attrDic.Add("talkDate", talkDate);
            attrDic.Add("recUserId", recUserId);
            attrDic.Add("openSendMessage", openSendMessage);
            attrDic.Add("remark", remark);
            attrDic.Add("talkOutType", talkOutType);
            attrDic.Add("companyNameEx", companyNameEx);
            attrDic.Add("companyUserNameEx", companyUserNameEx);
            attrDic.Add("isDelete", "0");

            var userId = GetUserId(context, jsonObj);
            // Creator and creation time are written only when adding.
            if (string.IsNullOrEmpty(keyId))
            {
                attrDic.Add("createUserId", userId);
                attrDic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            //anchor 执行sql
            sql = base.UpdateSql(attrDic, tableName, keyId);
            // On add, the returned value becomes the new keyId. A result of 0 or less reports
            // failure and skips every follow-up step.
            int newId = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
            if (newId > 0)
            {
                // Only records tied to a stored company register that company on the project.
                if (!string.IsNullOrEmpty(companyId))
                {
                    AddToProCompanyEx(proId, companyId, userId);
                }

                //anchor 更新项目操作时间
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                WelredexProRecordService.GetInstance().UpdateLastTalkOutTime(proId);
                //anchor 插入新消息
                if (string.IsNullOrEmpty(keyId))
                {
                    keyId = newId.ToString();
                }

                // Unlike the internal-talk save, a message is inserted on every successful save,
                // add or edit. OpenSendMessage carries whether it is sent, and with sending off
                // RecUserId is already empty.
                var openSendMessageBool = openSendMessage.Equals("Y");
                WelredexMessageEntity messageEntity = new WelredexMessageEntity();
                messageEntity.ProId = proId;
                messageEntity.MessageTitle = isAdd ? "添加外部沟通" : "编辑外部沟通";
                messageEntity.MessageContent = "添加了外部沟通记录，联系单位为（ " + companyName + " ）、联系人员为（ " + companyUserName
                    + " ）、联系日期为（ " + talkDate + " ）、沟通内容为（ " + remark + " ）。";
                messageEntity.MessageContentShort = isAdd ? "添加了外部沟通记录" : "编辑了外部沟通记录";
                messageEntity.CreateUserId = userId;
                messageEntity.RecUserId = recUserId;
                messageEntity.MessageType = MessageTypeEnum.TalkOut;
                // The five remark fields hold the company name and flag, the contact name and
                // flag, and the talk date, separately from the prose content.
                messageEntity.MessageRemark_1 = companyName;
                messageEntity.MessageRemark_2 = companyFlag;
                messageEntity.MessageRemark_3 = companyUserName;
                messageEntity.MessageRemark_4 = companyUserFlag;
                messageEntity.MessageRemark_5 = talkDate;
                messageEntity.MessageRemark_Long = remark;
                messageEntity.OpenSendMessage = openSendMessageBool;
                int msgId = WelredexMessageService.GetInstance().InsertMessage(messageEntity);
                if (msgId > 0)
                {
                    // Writing msgId back replaces the record's link, so later deletes and send
                    // toggles act on this newest message.
                    sql = string.Format(@"update {0} set proMessageId = '{1}' where keyId = '{2}'", tableName, msgId, EscapeSqlValue(keyId));
                    DbEntry.ExecuteNonQuery(sql, "WelredexDB");
                }

                base.ToJsonResultOk(context);
            }
            else
            {
                base.ToJsonResultFail(context);
            }
        }

        /// <summary>
        /// Adds a procompanyex row tying the company to the project only when no non-deleted row
        /// for that pair exists, so a repeat call for an existing pair inserts nothing. Any
        /// exception is swallowed, so a failure here never changes the save response.
        /// </summary>
        public void AddToProCompanyEx(string proId, string companyId, string createUserId)
        {
            try
            {
                sql = @"select count(*) from procompanyex where proId = '" + EscapeSqlValue(proId) + @"' 
                        and companyId = '" + EscapeSqlValue(companyId) + @"' and isDelete = '0'";
                int count = DbHelper.ExecuteScalarInt(sql, "WelredexDB");
                if (count == 0)
                {
                    Dictionary<string, string> paramDic = new Dictionary<string, string>();
                    paramDic.Add("proId", proId);
                    paramDic.Add("companyId", companyId);
                    paramDic.Add("createUserId", createUserId);
                    paramDic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    paramDic.Add("isDelete", "0");
                    sql = GetInsertSQLByDic(paramDic, "procompanyex");
                    DbEntry.ExecuteNonQuery(sql, "WelredexDB");
                }
            }
            catch(Exception ex)
            { }
        }

        /// <summary>
        /// 查询外部沟通列表
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetTalkOutList(HttpContext context, JObject jsonObj)
        {
            //anchor 操作数据库，获取返回数据
            var keyId = base.GetParamVal(context, jsonObj, "keyId");
            var proId = base.GetParamVal(context, jsonObj, "proId");
            var searchText = base.GetParamVal(context, jsonObj, "searchText");
            var whereStr = "1=1 and r.isDelete = '0'";
            // These are the same optional filters as in the internal list: key, project, and a
            // substring match on remark. Results are ordered by createTime ascending.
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
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveTalkOut(HttpContext context, JObject jsonObj)
        {
            //anchor 获取请求中的参数
            var keyId = base.GetParamVal(context, jsonObj, "keyId");
            var proId = base.GetParamVal(context, jsonObj, "proId");
            // proId is resolved via GetProId before deleting and is used afterwards to refresh the
            // project's operate time.
            proId = GetProId(tableName, proId, keyId);

            //anchor 删除数据
            sql = base.DeleteSql(tableName, keyId);
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
            if (result > 0)
            {
                //anchor 更新项目操作时间
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);

                // Message sends of the deleted record are removed only when the delete reported a
                // changed row.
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
        /// Returns the project, company and company contact rows for the given ids as three JSON
        /// strings in one dictionary. Each id is looked up on its own.
        /// </summary>
        public void GetTalkOutListEx(HttpContext context, JObject jsonObj)
        {
            var proId = base.GetParamVal(context, jsonObj, "proId");
            var companyId = base.GetParamVal(context, jsonObj, "companyId");
            var companyUserId = base.GetParamVal(context, jsonObj, "companyUserId");
            sql = "select * from prorecord where keyId = '" + EscapeSqlValue(proId) + "'";
            var proList = base.GetJsonStr(sql, "WelredexDB");

            sql = "select * from procompany where keyId = '" + EscapeSqlValue(companyId) + "'";
            var companyList = base.GetJsonStr(sql, "WelredexDB");

            sql = "select * from procompanyuser where keyId = '" + EscapeSqlValue(companyUserId) + "'";
            var companyUserList = base.GetJsonStr(sql, "WelredexDB");

            var paramDic = new Dictionary<string, string>();
            paramDic.Add("proList", proList);
            paramDic.Add("companyList", companyList);
            paramDic.Add("companyUserList", companyUserList);
            base.ToJsonResultDic(context, paramDic);
        }

        /// <summary>
        /// Joins talk-out rows with the project, company, contact, creator and message. whereStr
        /// and orderByStr are raw SQL fragments written against the aliases o, r, c, u, us and m.
        /// The m.messageType test keeps only records linked to a TalkOut message.
        /// </summary>
        public DataTable GetTalkOutDT(string whereStr, string orderByStr = "order by createTime desc")
        {
            int messageTypeId = (int)MessageTypeEnum.TalkOut;
            sql = string.Format(@"select o.*,c.companyName,c.companyFlag,u.userName,u.userFlag,u.mobile,us.trueName,m.messageTitle,m.messageType,m.messageContent 
                        from proTalkOut o
                        left join prorecord r on o.proId = r.keyId
                        left join procompany c on o.companyId = c.keyId
                        left join procompanyuser u on o.companyUserId = u.keyId
                        left join sysuser us on o.createUserId = us.keyId
                        left join promessage m on o.proMessageId = m.keyId where {0} and m.messageType = '{1}' {2}", whereStr, messageTypeId, orderByStr);
            return DbEntry.GetDataTable(sql, "WelredexDB");
        }
    }
}
