/*
 * Serves project-tracking records stored in the proRecord table. UpdateProRecord saves a project
 * from request parameters, logs a message about the change and stamps the last-operate time.
 * GetProRecordList loads one or more projects through GetProRecordDT, which turns filter and sort
 * parameters into a single SQL query, and can then attach related lists and permission flags on
 * request. A set of Update methods recompute derived columns such as last talk times, contract
 * month and price totals. The methods share inherited sql, dt and result fields, so each call
 * overwrites what the one before it left there.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    /**
     * 项目跟踪
     */
    public class WelredexProRecordService : WelredexBaseService
    {
        private static WelredexProRecordService instance;
        /// <summary>
        /// The constructor is private, so callers obtain the service through GetInstance rather
        /// than with new.
        /// </summary>
        private WelredexProRecordService()
        {
        }
        /// <summary>
        /// Returns the object held in the static instance field when it is set, and otherwise
        /// constructs a new service object.
        /// </summary>
        public static WelredexProRecordService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexProRecordService();
            }
            else
            {
                return instance;
            }
        }
        /// <summary>
        /// Table name used by UpdateSql, DeleteSql and the time-stamp updates below; several other
        /// queries in this class spell the table name out directly.
        /// </summary>
        private String tableName = "proRecord";

        // 添加或编辑项目
        public void UpdateProRecord(HttpContext context, JObject jsonObj)
        {
            // An empty proId is what marks the request as a new project: only then are the code
            // and creator fields added and the insert branch of the message built.
            String proId = GetProId(context, jsonObj);
            Boolean isInsert = String.IsNullOrEmpty(proId);

            String proName = GetParamVal(context, jsonObj, "proName");
            String proStatusMainId = GetParamVal(context, jsonObj, "proStatusMainId");
            String proStatusFollowId = GetParamVal(context, jsonObj, "proStatusFollowId");
            String proBridgeTypeId = GetParamVal(context, jsonObj, "proBridgeTypeId");
            String proAreaId = GetParamVal(context, jsonObj, "proAreaId");
            String proUserId = GetParamVal(context, jsonObj, "proUserId"); // 可多个人，逗号隔开
            // The member list is stored wrapped in commas so that GetProRecordDT can find one
            // member with like '%,id,%'. For example "[12,34]" becomes "12,34" once the brackets
            // are stripped, then ",12,34," after the commas are added; "[]" ends up as a single
            // ",".
            if (!String.IsNullOrEmpty(proUserId))
            {
                proUserId = proUserId.Replace("[", "");
                proUserId = proUserId.Replace("]", "");

                if (proUserId.StartsWith(","))
                {
                    // 已 , 开头
                }
                else
                {
                    proUserId = "," + proUserId;
                }
                if (proUserId.EndsWith(","))
                {
                    // 已 , 结尾
                }
                else
                {
                    proUserId = proUserId + ",";
                }
            }
            String proProvince = GetParamVal(context, jsonObj, "proProvince");
            String proCity = GetParamVal(context, jsonObj, "proCity");
            String proBridgeLength = GetParamVal(context, jsonObj, "proBridgeLength");
            String proRemark = GetParamVal(context, jsonObj, "proRemark");
            String proContractDate = GetParamVal(context, jsonObj, "proContractDate");
            String proContractDateFact = GetParamVal(context, jsonObj, "proContractDateFact");
            String proBridgeKindId = GetParamVal(context, jsonObj, "proBridgeKindId");
            String proUserMasterId = GetParamVal(context, jsonObj, "proUserMasterId");
            String createUserId = GetUserId(context, jsonObj);
            // Fixed-width timestamp text; the other time stamps in this class use the same format,
            // so these values compare correctly as strings in the date filters.
            String createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            Dictionary<String, String> data = new Dictionary<String, String>();
            data.Add("proName", proName);
            data.Add("proStatusMainId", proStatusMainId);
            data.Add("proStatusFollowId", proStatusFollowId);
            data.Add("proBridgeKindId", proBridgeKindId);
            data.Add("proBridgeTypeId", proBridgeTypeId);
            data.Add("proAreaId", proAreaId);
            data.Add("proUserMasterId", proUserMasterId);
            data.Add("proUserId", proUserId);
            data.Add("proProvince", proProvince);
            data.Add("proCity", proCity);
            data.Add("proBridgeLength", proBridgeLength);
            data.Add("proRemark", proRemark);
            data.Add("proContractDate", proContractDate);
            // Every save writes isDelete '0', so saving a record that was in the recycle bin also
            // brings it back.
            data.Add("isDelete", "0");
            String projectCode = "";
            if (isInsert)
            {
                // The next project code is read before the statement runs, but it is written back
                // to sysparams only after the statement reports affected rows, so a failed insert
                // does not use up a number.
                projectCode = GetProCode();
                data.Add("ProCode", projectCode);
                data.Add("createUserId", createUserId);
                data.Add("createTime", createTime);
            }

            // The same key set goes to UpdateSql for both cases, and the insert-only keys are
            // present only when proId was empty.
            sql = UpdateSql(data, tableName, proId, "keyId");
            Int32 result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            // Only a positive return from ExecuteNonQuery triggers the log message and the time
            // stamp; otherwise the client gets a failure result and nothing else happens.
            if (result > 0)
            {
                // 发消息
                String proBridgeKindName = GetParamVal(context, jsonObj, "proBridgeKindName");
                String proBridgeTypeName = GetParamVal(context, jsonObj, "proBridgeTypeName");
                String proAreaName = GetParamVal(context, jsonObj, "proAreaName");
                String proStatusMainName = GetParamVal(context, jsonObj, "proStatusMainName");
                String proStatusFollowName = GetParamVal(context, jsonObj, "proStatusFollowName");
                String proUserMasterTrueName = GetParamVal(context, jsonObj, "proUserMasterTrueName");
                String proUserTrueName = GetParamVal(context, jsonObj, "proUserTrueName");
                StringBuilder emailContent = new StringBuilder();
                // Each present label adds a segment ending in "、"; labels that are missing are
                // skipped, so the text lists only the fields the request supplied.
                if (!String.IsNullOrEmpty(proBridgeKindName)) { emailContent.Append("桥梁类型为（ " + proBridgeKindName + " ）、"); }
                if (!String.IsNullOrEmpty(proBridgeTypeName)) { emailContent.Append("桥梁结构为（ " + proBridgeTypeName + " ）、"); }
                if (!String.IsNullOrEmpty(proAreaName)) { emailContent.Append("项目所属区域为（ " + proAreaName + " ）、"); }
                if (!String.IsNullOrEmpty(proStatusMainName)) { emailContent.Append("项目状态为（ " + proStatusMainName + " ）、"); }
                if (!String.IsNullOrEmpty(proStatusFollowName)) { emailContent.Append("跟踪状态为（ " + proStatusFollowName + " ）、"); }
                if (!String.IsNullOrEmpty(proUserMasterTrueName)) { emailContent.Append("指定项目负责人为（ " + proUserMasterTrueName + " ）、"); }
                // The member names arrive with one trailing separator, which is cut off. For
                // example "A,B," becomes "A,B". This segment has no trailing "、", so when it is
                // missing the text ends in "、".
                if (!String.IsNullOrEmpty(proUserTrueName)) { proUserTrueName = proUserTrueName.Substring(0, proUserTrueName.Length - 1); emailContent.Append("参与项目的成员为（ " + proUserTrueName + " ）"); }

                WelredexMessageEntity message = new WelredexMessageEntity();
                message.ProName = proName;
                message.MessageTitle = (isInsert ? "添加新项目" : "编辑项目信息");
                message.CreateUserId = GetUserId(context, jsonObj);
                // The recipients are the comma-wrapped member list built above, in the same
                // ",id,id," form that is stored in the table.
                message.RecUserId = proUserId;
                message.MessageType = MessageTypeEnum.OperateLog;
                message.MessageContent = emailContent.ToString();
                message.MessageRemark_Long = emailContent.ToString();
                if (isInsert)
                {
                    // 保存项目编号
                    sql = "update sysparams set value = '" + projectCode + "' where code = 'projectNum'";
                    DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");

                    // On insert the message's ProId is the value returned by ExecuteNonQuery; the
                    // following UpdateLastOperateTime call then uses that value as the key.
                    message.ProId = result.ToString();
                    message.MessageTitle = "添加新项目";
                    message.MessageContentShort = "添加了新项目（" + proName + "）";
                }
                else
                {
                    message.ProId = proId;
                    message.MessageTitle = "编辑项目信息";
                    message.MessageContentShort = "编辑了项目（" + proName + "）";
                }
                // The message is written after the project row so that it can carry the project id
                // chosen above.
                WelredexMessageService.GetInstance().InsertMessage(message, null);

                // 更新操作时间
                UpdateLastOperateTime(message.ProId);

                ToJsonResultOk(context);
            }
            else
            {
                ToJsonResultFail(context);
            }
        }

        // 获得项目列表
        public void GetProRecordList(HttpContext context, JObject jsonObj)
        {
            // The ids are escaped once here, because they are concatenated into many of the
            // conditions below.
            String userId = EscapeSql(GetUserId(context, jsonObj));
            String proId = EscapeSql(GetProId(context, jsonObj));
            WelredexUserEntity user = GetUserEntity(context, jsonObj);

            // Runs the same filtered query as the list view; when a proId is given it narrows the
            // result to that one project.
            dt = GetProRecordDT(context, jsonObj);
            DataRow row = null;
            if (dt != null && dt.Rows.Count > 0)
            {
                // The first row is taken now, because dt is reused by every section below and
                // would be replaced. With an empty result row stays null.
                row = dt.Rows[0];
            }
            // Serialised before dt is reused, so dataList always holds the project rows and never
            // a related list.
            String dataList = UtilForJson.ToJson(dt);
            
            // 项目人员
            String searchProUser = GetParamVal(context, jsonObj, "searchProUser");
            String proUserName = "";
            if (!String.IsNullOrEmpty(searchProUser))
            {
                // Resolves the names of the members in the first row's ProUserId list; any error
                // there produces an empty string.
                proUserName = GetProUserName(row);
            }

            // 是否关注（高）
            String condition = "";
            String searchIsFocusOn = GetParamVal(context, jsonObj, "searchIsFocusOn");
            String isFocusOn = "";
            // Needs both the flag and a project id; the result is "Y" when the current user has a
            // non-deleted follow row for the project and "N" when the count is "0".
            if (!String.IsNullOrEmpty(searchIsFocusOn) && !String.IsNullOrEmpty(proId))
            {
                sql = "select count(*) as Count from proFocusOn where isDelete = '0' and proId = '" + proId + "' and userId = '" + userId + "'";
                dt = DbEntry.GetDataTable(sql, "WelredexDB", "");
                isFocusOn = GetColumnVal(dt.Rows[0], "Count").Equals("0") ? "N" : "Y";
            }

            // 项目产品
            String searchProProduct = GetParamVal(context, jsonObj, "searchProProduct");
            String proProductList = "";
            if (!String.IsNullOrEmpty(searchProProduct))
            {
                // Only the product, company and company-user sections add the isDelete filter
                // themselves; the others pass it inside the condition text they build.
                condition = "r.proId = '" + proId + "' and r.isDelete = '0'";
                dt = WelredexProductExService.GetInstance().GetProductDT(condition);
                proProductList = GetJsonStr(dt);
            }

            // 项目供应商
            String searchProCompany = GetParamVal(context, jsonObj, "searchProCompany");
            String proCompanyList = "";
            // This section and the next one also require a proId, while the other sections only
            // check their flag.
            if (!String.IsNullOrEmpty(searchProCompany) && !String.IsNullOrEmpty(proId))
            {
                dt = WelredexCompanyExService.GetInstance().GetCompanyExDT(proId, null, null);
                proCompanyList = GetJsonStr(dt);
            }

            // 项目供应商人员
            String searchProCompanyUser = GetParamVal(context, jsonObj, "searchProCompanyUser");
            String proCompanyUserList = "";
            if (!String.IsNullOrEmpty(searchProCompanyUser) && !String.IsNullOrEmpty(proId))
            {
                // Finds supplier staff whose company is linked to this project through a
                // non-deleted proCompanyEx row.
                condition = "1=1 and r.isDelete = '0' and r.companyId in (select companyId from proCompanyEx where isDelete = '0' and proId = '" + proId + "')";
                dt = WelredexCompanyUserService.GetInstance().GetCompanyUserDT(condition);
                proCompanyUserList = GetJsonStr(dt);
            }

            // 项目招投标
            String searchProTender = GetParamVal(context, jsonObj, "searchProTender");
            String proTenderList = "";
            if (!String.IsNullOrEmpty(searchProTender))
            {
                condition = "1=1 and r.isDelete = '0' and r.proId = '" + proId + "'";
                dt = WelredexTenderService.GetInstance().GetTenderDT(condition);
                proTenderList = GetJsonStr(dt);
            }

            // 项目商务谈判
            String searchProTenderEx = GetParamVal(context, jsonObj, "searchProTenderEx");
            String proTenderExList = "";
            if (!String.IsNullOrEmpty(searchProTenderEx))
            {
                condition = "1=1 and r.isDelete = '0' and r.proId = '" + proId + "'";
                dt = WelredexTenderExService.GetInstance().GetTenderExDT(condition);
                proTenderExList = GetJsonStr(dt);
            }

            // 项目合同
            String searchProContract = GetParamVal(context, jsonObj, "searchProContract");
            String proContractList = "";
            if (!String.IsNullOrEmpty(searchProContract))
            {
                condition = "1=1 and r.isDelete = '0' and r.ProId = '" + proId + "'";
                dt = WelredexContractService.GetInstance().GetContractDT(condition);
                proContractList = GetJsonStr(dt);
            }

            // 项目内部消息
            String searchProMessage = GetParamVal(context, jsonObj, "searchProMessage");
            String proMessageList = "";
            if (!String.IsNullOrEmpty(searchProMessage))
            {
                condition = "1=1 and m.ProId = '" + proId + "'";
                dt = WelredexMessageService.GetInstance().GetMessageDT(condition, false, "order by m.createTime desc");
                proMessageList = GetJsonStr(dt);
            }

            // 项目发送记录
            String searchProMessageSend = GetParamVal(context, jsonObj, "searchProMessageSend");
            String proMessageSendList = "";
            if (!String.IsNullOrEmpty(searchProMessageSend))
            {
                // Also limits the results to projects whose record is not deleted.
                condition = "1=1 and s.ProId = '" + proId + "' and s.ProId in (select keyId from proRecord where isDelete = '0')";
                dt = WelredexMessageService.GetInstance().GetMessageSendDT(condition, "", false, "order by m.createTime desc");
                proMessageSendList = GetJsonStr(dt);
            }

            // 外部沟通
            String searchTalkOut = GetParamVal(context, jsonObj, "searchTalkOut");
            String proTalkOutList = "";
            if (!String.IsNullOrEmpty(searchTalkOut))
            {
                condition = "1=1 and o.isDelete = '0' and o.ProId = '" + proId + "'";
                dt = WelredexTalkOutService.GetInstance().GetTalkOutDT(condition, "order by createTime desc");
                proTalkOutList = GetJsonStr(dt);
            }

            // 内部沟通
            String searchTalkIn = GetParamVal(context, jsonObj, "searchTalkIn");
            String proTalkInList = "";
            if (!String.IsNullOrEmpty(searchTalkIn))
            {
                condition = "1=1 and o.isDelete = '0' and o.ProId = '" + proId + "'";
                dt = WelredexTalkInService.GetInstance().GetTalkInDT(condition, "order by createTime desc");
                proTalkInList = GetJsonStr(dt);
            }

            // 对内标讯
            String searchTargetSend = GetParamVal(context, jsonObj, "searchTargetSend");
            String proTargetSendList = "";
            if (!String.IsNullOrEmpty(searchTargetSend))
            {
                // Only messages of this kind created by the current user are returned, not those
                // of the other members.
                condition = "1=1 and o.isDelete = '0' and o.ProId = '" + proId + "' and o.createUserId = '" + userId + "'";
                dt = WelredexTargetSendService.GetInstance().GetTargetSendDT(condition, "order by sendDate desc,createTime desc");
                proTargetSendList = GetJsonStr(dt);
            }

            // 项目文件
            String searchFile = GetParamVal(context, jsonObj, "searchFile");
            String proFileList = "";
            if (!String.IsNullOrEmpty(searchFile))
            {
                condition = "1=1 and r.isDelete = '0' and r.ProId = '" + proId + "'";
                dt = WelredexFileService.GetInstance().GetProFileDT(condition);
                proFileList = GetJsonStr(dt);
            }

            // 周度反馈
            String searchMonthRemark = GetParamVal(context, jsonObj, "searchMonthRemark");
            String proMonthRemarkList = "";
            if (!String.IsNullOrEmpty(searchMonthRemark))
            {
                condition = "1=1 and r.isDelete = '0' and r.ProId = '" + proId + "'";
                dt = WelredexMonthRemarkService.GetInstance().GetMonthRemarkDT(condition);
                proMonthRemarkList = GetJsonStr(dt);
            }

            // 备忘录
            String searchNote = GetParamVal(context, jsonObj, "searchNote");
            String proNoteList = "";
            if (!String.IsNullOrEmpty(searchNote))
            {
                // Notes are private to their author: the condition also matches createUserId
                // against the current user.
                condition = "1=1 and r.isDelete = '0' and r.ProId = '" + proId + "' and r.createUserId = '" + userId + "'";
                dt = WelredexNoteService.GetInstance().GetNoteDT(condition);
                proNoteList = GetJsonStr(dt);
            }

            // 是否可编辑
            String proUserMasterId = GetColumnVal(row, "proUserMasterId");
            String searchCanEditProRecord = GetParamVal(context, jsonObj, "searchCanEditProRecord");
            String canEditProRecord = "";
            if (!String.IsNullOrEmpty(searchCanEditProRecord))
            {
                if (user.IsAdmin || proUserMasterId.Equals(userId))
                {
                    canEditProRecord = "Y";
                }
                else
                {
                    canEditProRecord = "N";
                }
            }

            // 是否可删除
            String searchCanDeleteProRecord = GetParamVal(context, jsonObj, "searchCanDeleteProRecord");
            String canDeleteProRecord = "";
            if (!String.IsNullOrEmpty(searchCanDeleteProRecord))
            {
                if (user.IsAdmin || proUserMasterId.Equals(userId))
                {
                    canDeleteProRecord = "Y";
                }
                else
                {
                    canDeleteProRecord = "N";
                }
            }

            // Holds the JSON text of every list; keys for sections that were not requested carry
            // "".
            Dictionary<String, String> data = new Dictionary<string, string>();
            data.Add("dataList", dataList);
            data.Add("proProductList", proProductList);
            data.Add("proCompanyList", proCompanyList);
            data.Add("proCompanyUserList", proCompanyUserList);
            data.Add("proTenderList", proTenderList);
            data.Add("proTenderExList", proTenderExList);
            data.Add("proContractList", proContractList);
            data.Add("proMessageList", proMessageList);
            data.Add("proMessageSendList", proMessageSendList);
            data.Add("proTalkOutList", proTalkOutList);
            data.Add("proTalkInList", proTalkInList);
            data.Add("proTargetSendList", proTargetSendList);
            data.Add("proFileList", proFileList);
            data.Add("proMonthRemarkList", proMonthRemarkList);
            data.Add("proNoteList", proNoteList);

            // Single-value results, kept apart from the lists and passed to ToJsonResultDic as a
            // separate dictionary.
            Dictionary<String, String> others = new Dictionary<string, string>();
            others.Add("proUserName", proUserName);
            others.Add("canEditProRecord", canEditProRecord);
            others.Add("canDeleteProRecord", canDeleteProRecord);
            others.Add("isFocusOn", isFocusOn);

            ToJsonResultDic(context, data, others, null);
        }

        public void RemoveProRecord(HttpContext context, JObject jsonObj)
        {
            String proId = GetProId(context, jsonObj);
            // The statement comes from DeleteSql using this class's table and the keyId column;
            // the time stamp below is written only when rows were affected.
            sql = DeleteSql(tableName, proId, "keyId");
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            if (result > 0)
            {
                // 更新操作时间
                UpdateLastOperateTime(proId);
            }
            // The client response is produced by ToJsonResultSqlNoQuery from the same statement
            // text.
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB", "");
        }

        // 更新项目记录的最新操作时间
        public void UpdateLastOperateTime(String proId)
        {
            // Errors are swallowed, because this runs after a main operation has already succeeded
            // and should not change its result.
            try
            {
                // With no project id there is nothing to stamp; this also covers an insert whose
                // returned id came back empty.
                if (String.IsNullOrEmpty(proId))
                {
                    return;
                }
                String lastOperateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Sets lastOperateTime, which GetProRecordDT uses as its default sort, so the
                // project just touched moves to the top of the list.
                sql = "update " + this.tableName + " set lastOperateTime = '" + lastOperateTime + "' where keyId = '" + EscapeSql(proId) + "'";
                result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            }
            catch (Exception ex)
            {
                // ignore ex
            }
        }

        // 更新项目记录的最新沟通时间
        public void UpdateLastTalkOutTime(String proId)
        {
            try
            {
                // Takes the latest talkDate over all of this project's proTalkOut rows instead of
                // using the current time, so it also gives the right value after a talk is edited
                // or removed.
                sql = "select max(talkDate) as talkDate from proTalkOut where proId = '" + EscapeSql(proId) + "'";
                dt = DbEntry.GetDataTable(sql, "WelredexDB", "");
                String talkDate = "";
                if (dt != null && dt.Rows.Count > 0)
                {
                    talkDate = GetColumnVal(dt.Rows[0], "talkDate");
                    // Formats the date as year-month-day and passes the raw value as the third
                    // argument to FormatTime.
                    talkDate = UtilForDateTime.FormatTime(talkDate, DateType._Date_YearMonthDay, talkDate);
                }

                // lastTalkTime drives the "three months / half a year / one year" filters and the
                // sumDays column in GetProRecordDT.
                sql = "update proRecord set lastTalkTime = '" + talkDate + "' where keyId = '" + EscapeSql(proId) + "'";
                result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            }
            catch (Exception ex)
            {
                // ignore ex
            }
        }

        // 更新项目记录的最近内部讨论时间
        public void UpdateLastTalkInTime(String proId)
        {
            try
            {
                if (String.IsNullOrEmpty(proId))
                {
                    return;
                }
                // Unlike the talk-out version, this stores the current time rather than a date
                // taken from the talk records.
                String lastTalkInTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                sql = "update " + this.tableName + " set lastTalkInTime = '" + lastTalkInTime + "' where keyId = '" + EscapeSql(proId) + "'";
                result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            }
            catch (Exception ex)
            {
                // ignore ex
            }
        }

        // 更新项目实际的月份
        public void UpdateProContractDateFact(String proId)
        {
            try
            {
                // Only contracts that are not deleted count, so deleting the latest contract moves
                // the stored month back to the one before it.
                String condition = "r.isDelete = '0' and r.proId = '" + EscapeSql(proId) + "'";
                sql = "select max(contractDate) as proContractDateFact from proContract r where " + condition;
                DataTable dt = DbEntry.GetDataTable(sql, "WelredexDB", "");
                String proContractDateFact = "";
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Uses the DataRow extension form of GetColumnVal, reading the single
                    // aggregate row of the query.
                    proContractDateFact = dt.Rows[0].GetColumnVal("proContractDateFact");
                }

                // The result feeds the qyTimeFrom/qyTimeTo range filters in GetProRecordDT.
                sql = "update prorecord set proContractDateFact = '" + proContractDateFact + "' where keyId = '" + EscapeSql(proId) + "'";
                result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            }
            catch (Exception ex)
            {
                // ignore ex
            }
        }

        // 是否锁定项目
        public int UpdateIsLock(String proId, String isLock, String isDelete)
        {
            try
            {
                // Both flags are written in one statement. GetProRecordDT's recycle-bin view shows
                // rows that have isDelete '1' or isLock 'Y'.
                sql = "update " + this.tableName + " set isLock = '" + EscapeSql(isLock) + "',isDelete = '" + EscapeSql(isDelete) + "' where keyId = '" + EscapeSql(proId) + "'";
                result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
                // Returns the affected row count; any exception is reported as 0, so callers can
                // treat 0 as "nothing changed".
                return result;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        // 更新项目的预估总额、签约总额
        public void UpdateProRecordSumPrice(String proId)
        {
            try
            {
                String condition = "r.isDelete = '0' && r.proId = '" + EscapeSql(proId) + "'";
                // Joins each project product to its product and contract rows, so the summed
                // columns can come from any of the three tables.
                sql = @"select * from proProduct r
                        left join product p on r.productId = p.keyId
                        left join procontract c on r.contractId = c.keyId
                        where " + condition + " order by r.createTime";
                dt = DbEntry.GetDataTable(sql, "WelredexDB", "");
                // Both totals default to 0.0, so a project with no product rows is saved with zero
                // totals rather than left unchanged.
                double productSumPrice = 0.0, productSumPriceFact = 0.0;
                if (dt != null && dt.Rows.Count > 0)
                {
                    // GetSumColumnValDouble sums the column over all returned rows; for rows of
                    // 100.5 and 200 the estimated total written would be 300.5.
                    productSumPrice = dt.GetSumColumnValDouble("productSumPrice");
                    productSumPriceFact = dt.GetSumColumnValDouble("productSumPriceFact");
                }

                // These stored totals are what the ygPrice and qyPrice range filters in
                // GetProRecordDT compare against.
                sql = String.Format("update prorecord set productSumPrice = '{0}',productSumPriceFact = '{1}' where keyId = '{2}'", productSumPrice, productSumPriceFact, EscapeSql(proId));
                result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            }
            catch (Exception ex)
            {
                // ignore ex
            }
        }

        // 获得项目
        public DataTable GetProRecordDT(HttpContext context, JObject jsonObj)
        {
            try
            {
                // Every free-text parameter concatenated into the SQL below goes through EscapeSql
                // first; the numeric product ranges use ToSqlNumber instead.
                String proId = EscapeSql(GetProId(context, jsonObj));
                String userId = EscapeSql(GetUserId(context, jsonObj));
                String searchText = EscapeSql(GetParamVal(context, jsonObj, "searchText")); // 搜索框
                WelredexUserEntity user = GetUserEntity(context, jsonObj);

                // 默认：未删除（0）
                String condition = "1=1";
                String isDelete = GetParamVal(context, jsonObj, "isDelete"); // 回收站（1已删除/ Y已锁定）
                // The delete and lock filter applies only to list queries. When a proId is given,
                // that one project loads whatever its isDelete or isLock state, which the detail
                // view of a recycled project needs.
                if (String.IsNullOrEmpty(proId)) // 未指定项目时，按回收站条件筛选
                {
                    if (!String.IsNullOrEmpty(isDelete))
                    {
                        // Any non-empty isDelete parameter switches to the recycle-bin view: rows
                        // that are deleted or locked.
                        condition += " and ( r.isDelete = '1' or r.isLock = 'Y' )";
                    }
                    else
                    {
                        condition += " and r.isDelete = '0'";
                    }
                }

                // 条件
                if (!String.IsNullOrEmpty(proId)) // ID
                {
                    condition += " and r.keyId = '" + proId + "'";
                }
                if (!String.IsNullOrEmpty(searchText)) // 搜索框
                {
                    // The search text is matched against the project's own columns and against the
                    // names from the joined kind, type and area tables, so the aliases bk, bt and
                    // a must stay in the FROM list below.
                    condition += @" and ( r.proName like '%" + searchText + @"%' or r.proCode like '%" + searchText + @"%'
                                        or r.proProvince like '%" + searchText + @"%' or r.proCity like '%" + searchText + @"%'
                                        or bk.bridgeKindName like '%" + searchText + @"%' or bt.bridgeTypeName like '%" + searchText + @"%'
                                        or a.areaName like '%" + searchText + @"%'
                                )";
                }

                String proBridgeKindId = EscapeSql(GetParamVal(context, jsonObj, "proBridgeKindId")); // 桥梁类型
                if (!String.IsNullOrEmpty(proBridgeKindId))
                {
                    condition += " and bk.keyId = '" + proBridgeKindId + "'";
                }

                String proBridgeTypeId = EscapeSql(GetParamVal(context, jsonObj, "proBridgeTypeId")); // 桥梁结构
                if (!String.IsNullOrEmpty(proBridgeTypeId))
                {
                    condition += " and bt.keyId = '" + proBridgeTypeId + "'";
                }

                String proAreaId = EscapeSql(GetParamVal(context, jsonObj, "proAreaId")); // 所属区域
                if (!String.IsNullOrEmpty(proAreaId))
                {
                    condition += " and a.keyId = '" + proAreaId + "'";
                }

                String proStatusMainId = EscapeSql(GetParamVal(context, jsonObj, "proStatusMainId")); // 项目状态
                if (!String.IsNullOrEmpty(proStatusMainId))
                {
                    condition += " and r.proStatusMainId = '" + proStatusMainId + "'";
                }

                String proStatusFollowId = EscapeSql(GetParamVal(context, jsonObj, "proStatusFollowId")); // 跟踪状态
                if (!String.IsNullOrEmpty(proStatusFollowId))
                {
                    condition += " and r.proStatusFollowId = '" + proStatusFollowId + "'";
                }

                String proUserMasterId = EscapeSql(GetParamVal(context, jsonObj, "proUserMasterId")); // 项目负责人
                if (!String.IsNullOrEmpty(proUserMasterId))
                {
                    condition += " and r.proUserMasterId = '" + proUserMasterId + "'";
                }

                String proUserId = EscapeSql(GetParamVal(context, jsonObj, "proUserId")); // 项目成员
                if (!String.IsNullOrEmpty(proUserId))
                {
                    // The commas match the ",id," form saved by UpdateProRecord, so id 2 matches
                    // ",2," but not ",12,".
                    condition += " and r.proUserId like '%," + proUserId + ",%'";
                }

                String ygPriceFrom = EscapeSql(GetParamVal(context, jsonObj, "ygPriceFrom")); // 项目预估总额：From
                if (!String.IsNullOrEmpty(ygPriceFrom))
                {
                    // The bounds are compared as quoted literals against the stored totals written
                    // by UpdateProRecordSumPrice.
                    condition += " and r.productSumPrice >= '" + ygPriceFrom + "'";
                }
                String ygPriceTo = EscapeSql(GetParamVal(context, jsonObj, "ygPriceTo")); // 项目预估总额：To
                if (!String.IsNullOrEmpty(ygPriceTo))
                {
                    condition += " and r.productSumPrice <= '" + ygPriceTo + "'";
                }

                String qyPriceFrom = EscapeSql(GetParamVal(context, jsonObj, "qyPriceFrom")); // 项目签约总额：From
                if (!String.IsNullOrEmpty(qyPriceFrom))
                {
                    condition += " and r.productSumPriceFact >= '" + qyPriceFrom + "'";
                }
                String qyPriceTo = EscapeSql(GetParamVal(context, jsonObj, "qyPriceTo")); // 项目签约总额：To
                if (!String.IsNullOrEmpty(qyPriceTo))
                {
                    condition += " and r.productSumPriceFact <= '" + qyPriceTo + "'";
                }

                String bridgeLengthFrom = EscapeSql(GetParamVal(context, jsonObj, "bridgeLengthFrom")); // 里程长度：From
                if (!String.IsNullOrEmpty(bridgeLengthFrom))
                {
                    condition += " and r.proBridgeLength >= '" + bridgeLengthFrom + "'";
                }
                String bridgeLengthTo = EscapeSql(GetParamVal(context, jsonObj, "bridgeLengthTo")); // 里程长度：To
                if (!String.IsNullOrEmpty(bridgeLengthTo))
                {
                    condition += " and r.proBridgeLength <= '" + bridgeLengthTo + "'";
                }

                String createTimeFrom = EscapeSql(GetParamVal(context, jsonObj, "createTimeFrom")); // 创建时间：From
                if (!String.IsNullOrEmpty(createTimeFrom))
                {
                    // The date-only bounds are widened to the start of the first day and the end
                    // of the last day, so both days are included.
                    condition += " and r.createTime >= '" + createTimeFrom + " 00:00:00'";
                }
                String createTimeTo = EscapeSql(GetParamVal(context, jsonObj, "createTimeTo")); // 创建时间：To
                if (!String.IsNullOrEmpty(createTimeTo))
                {
                    condition += " and r.createTime <= '" + createTimeTo + " 23:59:59'";
                }

                String ygTimeFrom = EscapeSql(GetParamVal(context, jsonObj, "ygTimeFrom")); // 预估月份：From
                if (!String.IsNullOrEmpty(ygTimeFrom))
                {
                    condition += " and r.proContractDate >= '" + ygTimeFrom + "'";
                }
                String ygTimeTo = EscapeSql(GetParamVal(context, jsonObj, "ygTimeTo")); // 预估月份：To
                if (!String.IsNullOrEmpty(ygTimeTo))
                {
                    condition += " and r.proContractDate <= '" + ygTimeTo + "'";
                }

                String qyTimeFrom = EscapeSql(GetParamVal(context, jsonObj, "qyTimeFrom")); // 签约月份：From
                if (!String.IsNullOrEmpty(qyTimeFrom))
                {
                    // qyTimeFrom and qyTimeTo are expected as year-month; the lower bound starts
                    // at the first day of that month.
                    condition += " and r.proContractDateFact >= '" + qyTimeFrom + "-01 00:00:00'";
                }
                String qyTimeTo = EscapeSql(GetParamVal(context, jsonObj, "qyTimeTo")); // 签约月份：To
                if (!String.IsNullOrEmpty(qyTimeTo))
                {
                    // The upper bound runs to the last day of the month: for a 30-day month the
                    // condition ends with "-30 23:59:59", and for February in a non-leap year with
                    // "-28 23:59:59".
                    DateTime selectedTime = UtilForDateTime.ToDateTime(qyTimeTo + "-01");
                    Int32 dayCountByMonth = UtilForDateTime.GetDayCountBy(selectedTime.Year, selectedTime.Month);
                    String endDay = dayCountByMonth < 10 ? ("0" + dayCountByMonth) : dayCountByMonth.ToString();
                    condition += " and r.proContractDateFact <= '" + qyTimeTo + "-" + endDay + " 23:59:59'";
                }

                String proMy = GetParamVal(context, jsonObj, "proMy"); // 项目范围
                if (!String.IsNullOrEmpty(proMy))
                {
                    // Matched with Contains, and the first label that matches wins, so only one
                    // scope filter is ever added.
                    if (proMy.Contains("我负责"))
                    {
                        condition += " and r.proUserMasterId = '" + userId + "'";
                    }
                    else if (proMy.Contains("我参与"))
                    {
                        // "Involved" and "not involved" use the same comma-wrapped pattern as the
                        // member filter above, but with the current user's id.
                        condition += " and r.proUserId like '%," + userId + ",%'";
                    }
                    else if (proMy.Contains("未参与"))
                    {
                        condition += " and r.proUserId not like '%," + userId + ",%'";
                    }
                    else if (proMy.Contains("我关注"))
                    {
                        condition += " and r.keyId in (select proId from proFocusOn where isDelete = '0' and userId = '" + userId + "')";
                    }
                }

                String proStatusMainName = GetParamVal(context, jsonObj, "proStatusMainName"); // 项目状态
                if (!String.IsNullOrEmpty(proStatusMainName))
                {
                    // The status label from the client is mapped to a fixed proStatusMainId; a
                    // label that matches none of these adds no filter.
                    if (proStatusMainName.Contains("跟踪中"))
                    {
                        condition += " and r.proStatusMainId = '1'";
                    }
                    else if (proStatusMainName.Contains("成功"))
                    {
                        condition += " and r.proStatusMainId = '3'";
                    }
                    else if (proStatusMainName.Contains("未中标"))
                    {
                        condition += " and r.proStatusMainId = '4'";
                    }
                    else if (proStatusMainName.Contains("放弃"))
                    {
                        condition += " and r.proStatusMainId = '5'";
                    }
                    else if (proStatusMainName.Contains("合作"))
                    {
                        condition += " and r.proStatusMainId = '6'";
                    }
                    else if (proStatusMainName.Contains("其他"))
                    {
                        condition += " and r.proStatusMainId = '388'";
                    }
                }

                String proStatusFollowName = GetParamVal(context, jsonObj, "proStatusFollowName"); // 跟踪状态
                if (!String.IsNullOrEmpty(proStatusFollowName))
                {
                    // Works in the same way as the main status mapping, choosing a fixed
                    // proStatusFollowId from the label text.
                    if (proStatusFollowName.Contains("设计入图"))
                    {
                        condition += " and r.proStatusFollowId = '1'";
                    }
                    else if (proStatusFollowName.Contains("项目跟踪"))
                    {
                        condition += " and r.proStatusFollowId = '2'";
                    }
                    else if (proStatusFollowName.Contains("商务谈判"))
                    {
                        condition += " and r.proStatusFollowId = '3'";
                    }
                    else if (proStatusFollowName.Contains("招投标"))
                    {
                        condition += " and r.proStatusFollowId = '4'";
                    }
                }

                String proTalkOut = GetParamVal(context, jsonObj, "proTalkOut"); // 对外沟通
                if (!String.IsNullOrEmpty(proTalkOut))
                {
                    // Exact string matches. The three windows count 3, 6 or 12 months back from
                    // now; the "no talk" variants also match projects whose lastTalkTime is null,
                    // meaning they never had a talk.
                    if (proTalkOut.Equals("无任何沟通"))
                    {
                        condition += " and r.lastTalkTime is null";
                    }
                    else if (proTalkOut.Equals("三个月内有沟通"))
                    {
                        condition += String.Format(" and r.lastTalkTime >= '{0}'", DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else if (proTalkOut.Equals("三个月内无沟通"))
                    {
                        condition += String.Format(" and ( r.lastTalkTime <= '{0}' or r.lastTalkTime is null )", DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else if (proTalkOut.Equals("半年内有沟通"))
                    {
                        condition += String.Format(" and r.lastTalkTime >= '{0}'", DateTime.Now.AddMonths(-6).ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else if (proTalkOut.Equals("半年内无沟通"))
                    {
                        condition += String.Format(" and ( r.lastTalkTime <= '{0}' or r.lastTalkTime is null )", DateTime.Now.AddMonths(-6).ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else if (proTalkOut.Equals("一年内有沟通"))
                    {
                        condition += String.Format(" and r.lastTalkTime >= '{0}'", DateTime.Now.AddMonths(-12).ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else if (proTalkOut.Equals("一年内无沟通"))
                    {
                        condition += String.Format(" and ( r.lastTalkTime <= '{0}' or r.lastTalkTime is null )", DateTime.Now.AddMonths(-12).ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                }

                String productId = EscapeSql(GetParamVal(context, jsonObj, "productId")); // 产品类型
                if (!String.IsNullOrEmpty(productId))
                {
                    // With a product type chosen, each unit range narrows which proProduct rows of
                    // that product qualify, and a project matches if at least one such row exists.
                    String condition_P = "1=1 and isDelete = '0' and productId = '" + productId + "' ";
                    String unit_1_From = GetParamVal(context, jsonObj, "unit_1_From"); // 预估总额：From
                    if (!String.IsNullOrEmpty(unit_1_From))
                    {
                        // ToSqlNumber lets only parsed numbers through; anything else becomes
                        // NULL, and a comparison with NULL is never true, so that bound then
                        // matches no product rows.
                        condition_P += " and unit_1_Value >= " + ToSqlNumber(unit_1_From);
                    }
                    String unit_1_To = GetParamVal(context, jsonObj, "unit_1_To"); // 预估总额：To
                    if (!String.IsNullOrEmpty(unit_1_To))
                    {
                        condition_P += " and unit_1_Value <= " + ToSqlNumber(unit_1_To);
                    }

                    String unit_2_From = GetParamVal(context, jsonObj, "unit_2_From"); // 弱筋槽口：From
                    if (!String.IsNullOrEmpty(unit_2_From))
                    {
                        condition_P += " and unit_2_Value >= " + ToSqlNumber(unit_2_From);
                    }
                    String unit_2_To = GetParamVal(context, jsonObj, "unit_2_To"); // 弱筋槽口：To
                    if (!String.IsNullOrEmpty(unit_2_To))
                    {
                        condition_P += " and unit_2_Value <= " + ToSqlNumber(unit_2_To);
                    }

                    String unit_3_From = GetParamVal(context, jsonObj, "unit_3_From"); // 强筋槽口：From
                    if (!String.IsNullOrEmpty(unit_3_From))
                    {
                        condition_P += " and unit_3_Value >= " + ToSqlNumber(unit_3_From);
                    }
                    String unit_3_To = GetParamVal(context, jsonObj, "unit_3_To"); // 强筋槽口：To
                    if (!String.IsNullOrEmpty(unit_3_To))
                    {
                        condition_P += " and unit_3_Value <= " + ToSqlNumber(unit_3_To);
                    }

                    String unit_4_From = GetParamVal(context, jsonObj, "unit_4_From"); // 材料单价：From
                    if (!String.IsNullOrEmpty(unit_4_From))
                    {
                        condition_P += " and unit_4_Value >= " + ToSqlNumber(unit_4_From);
                    }
                    String unit_4_To = GetParamVal(context, jsonObj, "unit_4_To"); // 材料单价：To
                    if (!String.IsNullOrEmpty(unit_4_To))
                    {
                        condition_P += " and unit_4_Value <= " + ToSqlNumber(unit_4_To);
                    }

                    condition += " and r.keyId in ( select proId from proProduct where " + condition_P + " )";
                }
                else
                {
                    String condition_P = "";

                    String type_1 = EscapeSql(GetParamVal(context, jsonObj, "type_1")); // 产品类型
                    if (!String.IsNullOrEmpty(type_1))
                    {
                        // Without a productId, the product category filters apply instead.
                        condition_P += " 1=1 and isDelete = '0' and productId in ( select keyId from product where type_1 = '" + type_1 + "' )";
                    }

                    String type_2 = EscapeSql(GetParamVal(context, jsonObj, "type_2")); // 分为双筋混凝土板、弹性垫层板
                    if (!String.IsNullOrEmpty(type_2))
                    {
                        // When both are set the second is joined with " and", so one proProduct
                        // row must have a product that matches both type_1 and type_2.
                        condition_P += (String.IsNullOrEmpty(condition_P) ? "" : " and") + " 1=1 and isDelete = '0' and productId in ( select keyId from product where type_2 = '" + type_2 + "' )";
                    }

                    // An empty condition_P means neither category was given, and no product
                    // subquery is added.
                    if (!String.IsNullOrEmpty(condition_P))
                    {
                        condition += " and r.keyId in ( select proId from proProduct where " + condition_P + " )";
                    }
                }
                
                // 排序
                String sortType = GetParamVal(context, jsonObj, "sortType");
                // Sort labels are matched with Contains. The specific "外部沟通" and "内部沟通" labels are
                // checked before the general "沟通时间", which falls back to lastTalkTime.
                String orderBy = "order by r.lastOperateTime desc"; // 操作时间（默认）
                if (!String.IsNullOrEmpty(sortType))
                {
                    if (sortType.Contains("创建时间"))
                    {
                        orderBy = "order by r.createTime desc";
                    }
                    else if (sortType.Contains("操作时间"))
                    {
                        orderBy = "order by r.lastOperateTime desc";
                    }
                    else if (sortType.Contains("外部沟通"))
                    {
                        orderBy = "order by r.lastTalkTime desc";
                    }
                    else if (sortType.Contains("内部沟通"))
                    {
                        orderBy = "order by r.lastTalkInTime desc";
                    }
                    else if (sortType.Contains("沟通时间"))
                    {
                        orderBy = "order by r.lastTalkTime desc";
                    }
                }

                // 供应商（供应项目、参与招投标）
                String companyId = EscapeSql(GetParamVal(context, jsonObj, "companyId"));
                if (!String.IsNullOrEmpty(companyId))
                {
                    String companyRelationType = GetParamVal(context, jsonObj, "companyRelationType");
                    // "relation" selects projects the company is linked to; "tender" selects
                    // projects where the company has a non-deleted tender entry whose tender is
                    // also not deleted.
                    if (companyRelationType.Equals("relation"))
                    {
                        condition += " and r.keyId in (select distinct proId from procompanyex where companyId = '" + companyId + "' and isDelete = '0')";
                    }
                    else if (companyRelationType.Equals("tender"))
                    {
                        condition += @" and r.keyId in (select distinct proId from protenderEx where companyId = '" + companyId + @"' and isDelete = '0'
                                and tenderId in (select keyId from protender where isDelete = '0') )";
                    }
                }

                // 供应商人员
                String companyUserId = EscapeSql(GetParamVal(context, jsonObj, "companyUserId"));
                String proRoleRemarkSql = "";
                if (!String.IsNullOrEmpty(companyUserId))
                {
                    // Adds an extra select column that ends in a comma, so it slots in before the
                    // deleteRemark subquery. When no companyUserId is given, the string is empty
                    // and the column list stays well formed.
                    proRoleRemarkSql = @"(select remark from procompanyuserex where companyUserId = '" + companyUserId + @"' and proId = r.keyId order by keyId desc limit 1) as proRoleRemark,";
                    condition += " and r.keyId in ( select proId from proCompanyUserEx where isDelete = '0' and companyUserId = '" + companyUserId + "' )";
                }

                // SYSDATE(), DATEDIFF and LIMIT are MySQL syntax. sumDays is the number of days
                // since the last external talk, focusOnCount tells whether the current user
                // follows the project, and deleteRemark is the remark of the newest
                // proRecordDelete row.
                sql = @"select r.*,bk.bridgeKindName,bt.bridgeTypeName,a.areaName,s.statusName,st.statusName as statusFollowName,us.trueName as createUserName,us.mobile,usB.trueName as masterName,
                        DATEDIFF(SYSDATE(),r.lastTalkTime) as sumDays,
                        (select count(*) from profocuson where isDelete = '0' and userId = '" + userId + @"' and proId = r.keyId ) as focusOnCount," + proRoleRemarkSql +
                        @"
                        (select remark from proRecordDelete rd where rd.proId = r.keyId order by rd.createTime desc limit 1 ) as deleteRemark
                        from proRecord r
                        left join proArea a on r.proAreaId = a.keyId     
                        left join proBridgeKind bk on r.proBridgeKindId = bk.keyId
                        left join proBridgeType bt on r.proBridgeTypeId = bt.keyId
                        left join proStatusMain s on r.proStatusMainId = s.keyId
                        left join proStatusFollow st on r.proStatusFollowId = st.keyId
                        left join sysuser us on r.createUserId = us.keyId
                        left join sysuser usB on r.proUserMasterId = usB.keyId
                    where " + condition + " " + orderBy;
                // Any exception while building or running the query returns null; GetProRecordList
                // checks for null before it reads a row.
                return DbEntry.GetDataTable(sql, "WelredexDB", "");
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        // 根据项目人员Id获得对应的名称
        private String GetProUserName(DataRow row)
        {
            try
            {
                // The column holds the comma-wrapped id list, which is passed unchanged to
                // GetUserNameBy. A null row or any lookup error yields "".
                String proUserId = GetColumnVal(row, "ProUserId");
                return WelredexUserService.GetInstance().GetUserNameBy(proUserId);
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        // 获得项目编码
        private String GetProCode()
        {
            // Codes have the form yyyyMM-NNN. A month with no saved sequence, or any failure,
            // starts again at 001.
            String yyyyMM = DateTime.Now.ToString("yyyyMM");
            String defaultCode = yyyyMM + "-001";
            try
            {
                // The saved code is used only if it contains the current year, so the counter
                // continues across the months of one year and restarts at 001 when the year
                // changes.
                String sqlX = @"select value from sysparams where code = 'projectNum' and value like '%{0}%'";
                String sqlText = String.Format(sqlX, DateTime.Now.Year);
                dt = DbEntry.GetDataTable(sqlText, "WelredexDB", "");
                if (dt == null || dt.Rows.Count == 0)
                {
                    return defaultCode;
                }
                String value = GetColumnVal(dt.Rows[0], "value");
                if (String.IsNullOrEmpty(value))
                {
                    return defaultCode;
                }

                // Drops the seven-character "yyyyMM-" prefix. For a saved value ending in "-041"
                // this leaves "041", which parses to 41 and then 42 after the increment.
                value = value.Remove(0, 7); // 去掉 "yyyyMM-"
                Int32 valueInt = Int32.Parse(value);
                valueInt = valueInt + 1;
                // The number is padded to three digits: 9 gives "-009" and 42 gives "-042", while
                // 1000 and above are written at full width. The prefix is always the current
                // month, even when the saved value came from an earlier month.
                if (valueInt < 10)
                {
                    return yyyyMM + "-00" + valueInt;
                }
                else if (valueInt >= 10 && valueInt < 100)
                {
                    return yyyyMM + "-0" + valueInt;
                }
                else
                {
                    return yyyyMM + "-" + valueInt;
                }
            }
            catch (Exception ex)
            {
                // Covers a value that is too short or not numeric after the prefix is removed, as
                // well as database errors.
                return defaultCode;
            }
        }

        // 转义拼入 SQL 字符串的值
        private static String EscapeSql(String value)
        {
            // Null and empty input are returned unchanged, so callers' IsNullOrEmpty checks still
            // work on the result.
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }
            // Backslashes are doubled and single quotes are doubled, so the value stays inside its
            // quoted SQL literal; for example a'b\c becomes a''b\\c.
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        // 仅允许数字拼入 SQL
        private static String ToSqlNumber(String value)
        {
            Decimal number;
            // Parsing uses the invariant culture with NumberStyles.Number, which accepts a sign, a
            // decimal point and thousands separators: "1,200.50" becomes "1200.50", with the
            // decimal keeping its scale.
            if (Decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            // Anything that does not parse is written as the SQL keyword NULL rather than as the
            // raw text.
            return "NULL";
        }
    }
}
