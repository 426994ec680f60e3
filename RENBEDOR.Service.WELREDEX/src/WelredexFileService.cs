/*
 * Stores, lists and deletes file records attached to a project in proFile. UpdateProFile saves the
 * file's name, stored name, path and type, refreshes the project's last-operate time and posts a
 * project message naming the file. RemoveProFile deletes a record and refreshes the time. Both
 * write an ok or fail JSON reply to the context. GetProFileList builds an optional filter and
 * hands it to GetProFileDT, which adds the uploader's name and mobile from sysuser.
 */
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexFileService : WelredexBaseService
    {
        private static WelredexFileService instance;

        public static WelredexFileService GetInstance()
        {
            if (instance == null) return new WelredexFileService();
            return instance;
        }

        private string tableName = "proFile";
        private WelredexFileService()
        {

        }

        public void UpdateProFile(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");
            string proName = GetParamVal(context, jsonObj, "proName");
            string fileName = GetParamVal(context, jsonObj, "fileName");
            string fileNameGuid = GetParamVal(context, jsonObj, "fileNameGuid");
            string filePath = GetParamVal(context, jsonObj, "filePath");
            string fileType = GetParamVal(context, jsonObj, "fileType");

            Dictionary<string, string> myDic = new Dictionary<string, string>();
            myDic.Add("proId", proId);
            myDic.Add("isDelete", "0");
            // The creator and time go into the dictionary on every call, even when a keyId is
            // given. Each save therefore passes the current user and time to UpdateSql.
            myDic.Add("createUserId", GetUserId(context, jsonObj));
            myDic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            myDic.Add("fileName", fileName);
            myDic.Add("fileNameGuid", fileNameGuid);
            myDic.Add("fileType", fileType);
            myDic.Add("filePath",filePath);
            sql = UpdateSql(myDic, tableName, keyId, "keyId");
            int result = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
            if (result > 0)
            {
                // The message is posted only after a row was written. proName is read from the
                // request just for this message and is not put into the proFile dictionary.
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                WelredexMessageEntity messageEntity = new WelredexMessageEntity();
                messageEntity.ProId = proId;
                messageEntity.ProName = proName;
                messageEntity.MessageTitle = "上传附件";
                messageEntity.MessageContentShort = "上传了附件（" + fileName + "）";
                messageEntity.MessageContent = "上传了附件（" + fileName + "）";
                messageEntity.CreateUserId = GetUserId(context, jsonObj);
                messageEntity.MessageRemark_Long = messageEntity.MessageContent;
                // The message's short text, full text and long remark all carry the same sentence
                // naming fileName, and its creator is the user from the request.
                WelredexMessageService.GetInstance().InsertMessage(messageEntity, null);
                ToJsonResultOk(context);
            }
            else
            {
                ToJsonResultFail(context);
            }
        }

        public void GetProFileList(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");
            string searchText = GetParamVal(context, jsonObj, "searchText");

            // Filters are optional and joined with and. A searchText is matched anywhere inside
            // fileName.
            string whereStr = "1=1 and r.isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and r.keyId = '" + WelredexSqlText.Escape(keyId) + "'";
            }
            if (!string.IsNullOrEmpty(proId))
            {
                whereStr += " and r.proId = '" + WelredexSqlText.Escape(proId) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                whereStr += " and r.fileName like '%" + WelredexSqlText.Escape(searchText) + "%'";
            }
            dt = GetProFileDT(whereStr);
            ToJsonResultDt(context, dt);
        }

        public void RemoveProFile(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");
            // proId is resolved before the delete, so any lookup it makes by keyId still sees the
            // row that is about to be removed.
            proId = GetProId(tableName, proId, keyId);
            sql = DeleteSql(tableName, keyId, "keyId");
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
            if (result > 0)
            {
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                ToJsonResultOk(context);
            }
            else
            {
                ToJsonResultFail(context);
            }
        }

        public DataTable GetProFileDT(string whereStr)
        {
            // Any exception while building or running the query is caught and null is returned. In
            // that case GetProFileList passes null on to ToJsonResultDt.
            try
            {
                // whereStr is inserted as it is, so its values must already be escaped. Files come
                // oldest first by r.createTime.
                sql = @"select r.*,us.trueName,us.mobile from " + tableName + @" r 
                        left join sysuser us on r.createUserId = us.keyId
                        where " + whereStr + " order by r.createTime";
                return DbEntry.GetDataTable(sql, "WelredexDB");
            }
            catch (Exception e)
            {
                return null;
            }
        }
    }
}
