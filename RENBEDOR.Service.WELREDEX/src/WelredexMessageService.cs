/*
 * Serves message requests for the signed-in user and records new messages with one delivery row
 * per recipient. Request handlers read parameters through the base-class helpers, build SQL
 * strings with each value passed through WelredexSqlValue.Escape, and answer through the
 * ToJsonResult helpers. Message text lives in proMessage and per-recipient state (read, handled,
 * sent) in proMessageSend, linked by proMessageId; listing and read flags work on the
 * proMessageSend rows. InsertMessageSend depends on entity.KeyId, which InsertMessage sets from
 * the insert result before calling it. The inherited sql, dt and result fields are used by most
 * methods and are overwritten at each step.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexMessageService : WelredexBaseService
    {
        private static WelredexMessageService instance = null;
        public static WelredexMessageService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexMessageService();
            }
            return instance;
        }

        /// <summary>
        /// Table that InsertMessage writes; the queries below name their tables directly.
        /// </summary>
        string tableName = "proMessage";

        private WelredexMessageService() { }
        public void GetUserMessageBy(HttpContext context, JObject jsonObj)
        {
            try
            {
                // Default newest-first order; the targetNotice type replaces it below.
                string orderByStr = "order by m.createTime desc";
                string userId = GetUserId(context, jsonObj);
                string type = GetParamVal(context, jsonObj, "type");
                string messageId = GetParamVal(context, jsonObj, "messageId");
                string updateIsRead = GetParamVal(context, jsonObj, "updateIsRead");
                string searchText = GetParamVal(context, jsonObj, "searchText");
                // Any non-empty value turns the detail columns on, so "0" or "false" enable them
                // just as "true" does.
                bool showMessageContentDetail = (!string.IsNullOrEmpty(GetParamVal(context, jsonObj, "showMessageContentDetail")));
                string topCount = GetParamVal(context, jsonObj, "topCount");
                // An absent topCount becomes a limit of 100 rows; a value that is not an integer,
                // such as "all", later yields no limit at all in GetMessageSendDT.
                topCount = string.IsNullOrEmpty(topCount) ? "100" : topCount;

                // Marking read happens before the query, so when both updateIsRead and messageId
                // are set the returned row already shows isRead = 'Y'. The update only touches the
                // caller's own delivery row.
                if (!string.IsNullOrEmpty(updateIsRead) && !string.IsNullOrEmpty(messageId))
                {
                    sql = "update proMessageSend set isRead = 'Y' where keyId = '" + WelredexSqlValue.Escape(messageId) + "' and recUserId = '" + WelredexSqlValue.Escape(userId) + "'";
                    result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
                }

                // Rows are kept only when their project still exists in proRecord with isDelete =
                // '0'.
                string whereStr = "1=1 and s.ProId in (select keyId from proRecord where isDelete = '0')";
                // With no user id the list is not limited to one recipient.
                if (!string.IsNullOrEmpty(userId))
                {
                    whereStr += " and s.recUserId = '" + WelredexSqlValue.Escape(userId) + "'";
                }
                if (!string.IsNullOrEmpty(messageId))
                {
                    // messageId here is the proMessageSend key, not the proMessage key.
                    whereStr += " and s.keyId = '" + WelredexSqlValue.Escape(messageId) + "'";
                }
                if (!string.IsNullOrEmpty(searchText))
                {
                    // The escaped text is matched as a substring of the title, project name,
                    // remarks 1 to 4, the long remark and the creator's name (alias us in
                    // GetMessageSendDT).
                    string searchValue = WelredexSqlValue.Escape(searchText);
                    whereStr += " and (m.proName like '%" + searchValue + @"%' 
                                or m.messageRemark_1 like '%" + searchValue + @"%' 
                                or m.messageRemark_2 like '%" + searchValue + @"%' 
                                or m.messageRemark_3 like '%" + searchValue + @"%' 
                                or m.messageRemark_4 like '%" + searchValue + @"%'
                                or m.messageRemark_long like '%" + searchValue + @"%'
                                or us.trueName like '%" + searchValue + @"%'
                                or m.messageTitle like '%" + searchValue + @"%'
                            )";
                }
                // Only unRead, read and targetNotice add a filter; any other type value returns
                // all of the user's messages.
                if (!string.IsNullOrEmpty(type))
                {
                    if (type.Equals("unRead"))
                    {
                        whereStr += " and s.isRead = 'N'";
                    }
                    else if (type.Equals("read"))
                    {
                        whereStr += " and s.isRead = 'Y'";
                    }
                    else if (type.Equals("targetNotice"))
                    {
                        // The enum is written as its integer value, matching the numeric
                        // MessageType that InsertMessageSend stores; these notices sort by
                        // messageRemark_1 first, then newest first.
                        whereStr += string.Format(" and s.MessageType = '{0}'", (int)MessageTypeEnum.TargetTimeSend);
                        orderByStr = "order by m.messageRemark_1 desc,m.createTime desc";
                    }
                }

                dt = GetMessageSendDT(whereStr, topCount, showMessageContentDetail, orderByStr);
                ToJsonResultDt(context, dt);
            }
            catch (Exception ex)
            {
                // Any exception while updating or querying produces the generic failure reply.
                ToJsonResultFail(context);
            }
        }

        /// <summary>
        /// 获取未读消息个数
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void GetUnReadCount(HttpContext context, JObject jsonObj)
        {
            try
            {
                string userId = GetUserId(context, jsonObj);
                string endDate = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
                // Counts this user's delivery rows still marked 'N'.
                sql = "select count(*) as count from proMessageSend s where s.recUserId = '" + WelredexSqlValue.Escape(userId) + "' and s.isRead = 'N'";
                dt = DbEntry.GetDataTable(sql, "WelredexDB", "");
                // Stays "0" when the query returns no table or no row; the count is sent back as a
                // string.
                string count = "0";
                if (dt != null && dt.Rows.Count > 0)
                {
                    count = GetColumnVal(dt.Rows[0], "count");
                }
                ToJsonResultOk(context, count);
            }
            catch (Exception ex)
            {
                ToJsonResultFail(context);
            }
        }

        /// <summary>
        /// 设置消息都是已读
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void SetAllToRead(HttpContext context, JObject jsonObj)
        {
            try
            {
                string userId = GetUserId(context, jsonObj);
                string endDate = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
                // Marks every unread delivery row of the user read in one statement; rows already
                // 'Y' are not touched.
                sql = "update proMessageSend set isRead = 'Y' where recUserId = '" + WelredexSqlValue.Escape(userId) + "' and isRead = 'N'";

                result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
                // Success is reported whatever the number of changed rows, including zero.
                ToJsonResultOk(context);
            }
            catch (Exception ex)
            {
                ToJsonResultFail(context);
            }
        }

        /// <summary>
        /// 设置某条消息已读
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void SetMessageRead(HttpContext context, JObject jsonObj)
        {
            // Has no try block, so a database error propagates to the caller.
            string messageId = GetParamVal(context, jsonObj, "messageId");
            string userId = GetUserId(context, jsonObj);
            sql = "update proMessageSend set isRead = 'Y' where keyId = '" + WelredexSqlValue.Escape(messageId) + "' and recUserId = '" + WelredexSqlValue.Escape(userId) + "'";
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            // Replies with the affected row count, 0 when no delivery row of this user has that
            // key.
            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 添加消息
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public int InsertMessage(WelredexMessageEntity entity, WelredexUserEntity userEntity = null)
        {
            // The creator's user record is loaded once here and handed on to InsertMessageSend,
            // which would otherwise load it again.
            if (userEntity == null)
            {
                userEntity = GetUserEntityById(entity.CreateUserId);
            }
            DateTime now = DateTime.Now;
            // Creation and target time fall back to the current moment and the type to OperateLog,
            // so the later .Value reads on CreateTime and MessageType do not meet null.
            if (entity.CreateTime == null)
            {
                entity.CreateTime = now;
            }
            if (string.IsNullOrEmpty(entity.RecTargetTime))
            {
                entity.RecTargetTime = now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            if (entity.MessageType == null)
            {
                entity.MessageType = MessageTypeEnum.OperateLog;
            }

            #region 根据proId获得proName

            // The project row supplies ProName, overwriting any value on the entity, and a
            // recipient list from ProUserId only when the caller gave none; if no project is found
            // both stay as passed in.
            sql = "select * from proRecord where keyId = '" + WelredexSqlValue.Escape(entity.ProId) + "'";
            dt = DbEntry.GetDataTable(sql, "WelredexDB", "");
            if (dt != null && dt.Rows.Count > 0)
            {
                entity.ProName = GetColumnVal(dt.Rows[0], "ProName");
                if (string.IsNullOrEmpty(entity.RecUserId))
                {
                    entity.RecUserId = GetColumnVal(dt.Rows[0], "ProUserId");
                }
            }
            #endregion
            int messageType = (int)entity.MessageType.Value;
            // Each column is added whether or not the entity field is set; MessageType is stored
            // as its integer value.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("ProId", entity.ProId);
            dic.Add("ProName", entity.ProName);
            dic.Add("MessageTitle", entity.MessageTitle);
            dic.Add("MessageContent", entity.MessageContent);
            dic.Add("MessageContentShort", entity.MessageContentShort);
            dic.Add("MessageRemark_1", entity.MessageRemark_1);
            dic.Add("MessageRemark_2", entity.MessageRemark_2);
            dic.Add("MessageRemark_3", entity.MessageRemark_3);
            dic.Add("MessageRemark_4", entity.MessageRemark_4);
            dic.Add("MessageRemark_5", entity.MessageRemark_5);
            dic.Add("MessageRemark_6", entity.MessageRemark_6);
            dic.Add("MessageRemark_Long", entity.MessageRemark_Long);
            dic.Add("RecUserId", entity.RecUserId);
            dic.Add("RecTargetTime", entity.RecTargetTime);
            dic.Add("MessageType", messageType.ToString());
            dic.Add("CreateUserId", entity.CreateUserId);
            dic.Add("CreateTime", entity.CreateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            sql = GetInsertSQLByDic(dic, tableName);
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            int keyId = 0;
            // A result of 0 leaves keyId at 0, skips the send rows and returns 0 to the caller.
            if (result > 0)
            {
                keyId = result; //insert返回新消息的keyId
                entity.KeyId = keyId;

                // Send rows are created unless OpenSendMessage is explicitly false; null counts as
                // on.
                if (!entity.OpenSendMessage.HasValue || entity.OpenSendMessage.Value == true)
                {
                    InsertMessageSend(entity, userEntity);
                }
            }

            return keyId;
        }

        /// <summary>
        /// Writes one proMessageSend row per recipient, each unread, unhandled and not yet sent.
        /// Needs entity.KeyId from a successful message insert and a non-null MessageType, whose
        /// .Value read throws otherwise.
        /// </summary>
        public void InsertMessageSend(WelredexMessageEntity entity, WelredexUserEntity userEntity = null)
        {
            if (userEntity == null)
            {
                userEntity = GetUserEntityById(entity.CreateUserId);
            }
            int messageType = (int)entity.MessageType.Value;
            // One dictionary is reused for every row; only RecUserId changes between inserts.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("ProId", entity.ProId);
            dic.Add("ProMessageId", entity.KeyId.ToString());
            dic.Add("MessageType", messageType.ToString());
            dic.Add("IsSendSuccess", "N");
            dic.Add("IsRead", "N");
            dic.Add("IsHandle", "N");
            dic.Add("RecUserId", "");
            // The adjusted list is written back to the entity, so the caller sees the final
            // recipients after this call.
            entity.RecUserId = HandleRecUserId(entity, userEntity);
            List<string> recUserIdList = UtilForList.ToList(entity.RecUserId, ",");
            for (int i = 0; i < recUserIdList.Count; i++)
            {
                // Empty entries are skipped, so leading, trailing or doubled commas in the list
                // add no blank recipient.
                if (!string.IsNullOrEmpty(recUserIdList[i]))
                {
                    dic["RecUserId"] = recUserIdList[i];
                    sql = GetInsertSQLByDic(dic, "proMessageSend");
                    // The insert result is not checked; one failed row does not stop the others.
                    DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
                }
            }
        }

        /// <summary>
        /// Adjusts the comma-separated recipient list by message type and returns it; types not
        /// handled below return it unchanged.
        /// </summary>
        public string HandleRecUserId(WelredexMessageEntity entity, WelredexUserEntity userEntity = null)
        {
            string recUserIds = entity.RecUserId;
            try
            {
                // Ids are matched with a comma on both sides, so the list must be in the form
                // ",a,b," for the sender to be found and removed.
                string userStr = "," + userEntity.UserId + ",";

                // For operation logs and outgoing talk the sender is removed and, unless the
                // sender has role 1, every undeleted user with role 1 is added. Example: list
                // ",3,5," from sender 3 with one such user 9 becomes ",5," and then ",5,9,".
                if (entity.MessageType == MessageTypeEnum.OperateLog || entity.MessageType == MessageTypeEnum.TalkOut)
                {
                    recUserIds = recUserIds.Replace(userStr, ",");
                    //如果自己的角色身份不是管理员，那么需要推送给管理员
                    if (userEntity.RoleId != 1)
                    {
                        sql = "select keyId from sysuser where roleId = '1' and isDelete = '0'";
                        dt = DbEntry.GetDataTable(sql, "WelredexDB", "");
                        string managerId = "";
                        foreach (System.Data.DataRow tempRow in dt.Rows)
                        {
                            managerId = GetColumnVal(tempRow, "keyId");
                            // Users already on the list are not added twice; appending "id,"
                            // relies on the list already ending with a comma.
                            if (!recUserIds.Contains("," + managerId + ","))
                            {
                                recUserIds += (managerId + ",");
                            }
                        }

                    }
                }
                // Incoming talk only drops the sender.
                if (entity.MessageType == MessageTypeEnum.TalkIn)
                {
                    recUserIds = recUserIds.Replace(userStr, ",");
                }
                // A target-time notice goes to the sender alone, replacing whatever list was
                // given.
                if (entity.MessageType == MessageTypeEnum.TargetTimeSend)
                {
                    recUserIds = userEntity.UserId + "";
                }
                return recUserIds;
            }
            catch (Exception ex)
            {
                return recUserIds;
            }

        }

        /// <summary>
        /// Removes every delivery row of one message; an empty id does nothing and any database
        /// error is caught and dropped.
        /// </summary>
        public void DeleteMessageSend(string proMessageId)
        {
            try
            {
                if (string.IsNullOrEmpty(proMessageId))
                {
                    return;
                }
                sql = "delete from proMessageSend where proMessageId = '" + WelredexSqlValue.Escape(proMessageId) + "'";

                result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Removes only the proMessage row; its delivery rows are removed separately through
        /// DeleteMessageSend.
        /// </summary>
        public void DeleteMessage(string proMessageId)
        {
            try
            {
                if (string.IsNullOrEmpty(proMessageId))
                {
                    return;
                }
                sql = "delete from proMessage where keyId = '" + WelredexSqlValue.Escape(proMessageId) + "'";

                result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 获取消息列表
        /// </summary>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        public System.Data.DataTable GetMessageDT(string whereStr, bool showMessageContentDetail = false, string orderByStr = "order by m.createTime desc")
        {
            try
            {
                // The full body column is added only on request; its trailing comma keeps the
                // select list valid where it is inserted.
                string messageContent = showMessageContentDetail ? "m.messageContent," : "";
                // whereStr and orderByStr are inserted as raw SQL, so callers must escape any
                // values they put in them.
                sql = @"select m.keyId,m.createTime,m.messageType,m.messageTitle,m.messageContentShort," + messageContent + @"
                        us.trueName as createUserName,us.mobile as createUserMobile
                        from promessage m 
                        left join sysuser us on m.createUserId = us.keyId
                        where " + whereStr + " " + orderByStr;
                return DbEntry.GetDataTable(sql, "WelredexDB", "");
            }
            catch (Exception ex)
            {
                // Returns null on any error instead of throwing.
                return null;
            }
        }

        /// <summary>
        /// 消息下发列表
        /// </summary>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        public System.Data.DataTable GetMessageSendDT(string whereStr, string topCount = "", bool showMessageContentDetail = false, string orderByStr = "order by m.createTime desc")
        {
            try
            {
                // Detail mode adds the body and all seven remark columns; the trailing comma joins
                // it to the creator columns.
                string messageContent = showMessageContentDetail ? "m.messageContent,m.messageRemark_1,m.messageRemark_2,m.messageRemark_3,m.messageRemark_4,m.messageRemark_5,m.messageRemark_6,m.messageRemark_Long," : "";
                int topCountNum;
                // Example: "20" gives "limit 20", while "" or "abc" fail to parse and leave the
                // result unlimited.
                string topCountStr = int.TryParse(topCount, out topCountNum) ? "limit " + topCountNum : "";
                string endDate = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
                // proMessage is right joined, so a message with no delivery row would appear with
                // empty s columns unless the where clause tests s fields, as GetUserMessageBy's
                // does; us is the creator and us2 the recipient.
                sql = @"select s.*,m.createTime,m.proName,m.messageTitle,m.messageContentShort," + messageContent + @"
                        us.trueName as createUserName,us.mobile as createUserMobile,
                        us2.trueName as recUserName,us2.mobile as recUserMobile
                        from proMessageSend s
                        right join proMessage m on s.proMessageId = m.keyId
                        left join sysuser us on m.createUserId = us.keyId
                        left join sysuser us2 on s.recUserId = us2.keyId
                        where " + whereStr + " " + orderByStr + " " + topCountStr;
                return DbEntry.GetDataTable(sql, "WelredexDB", "");
            }
            catch (Exception ex)
            {
                // Null on any error.
                return null;
            }
        }
    }
}
