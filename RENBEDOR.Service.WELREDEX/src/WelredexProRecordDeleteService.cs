/*
 * Handles a project deletion request and its outcome. A request writes a log row to
 * proRecordDelete and then locks the project; cancel, accept and reject each unlock it through
 * WelredexProRecordService.UpdateIsLock, differing only in the third argument.
 */
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexProRecordDeleteService : WelredexBaseService
    {
        private static WelredexProRecordDeleteService instance = null;
        public static WelredexProRecordDeleteService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexProRecordDeleteService();
            }
            return instance;
        }

        string tableName = "proRecordDelete";

        private WelredexProRecordDeleteService() { }

        public void InsertProRecordDeleteLog(HttpContext context, JObject jsonObj)
        {
            // The project name and reason are taken from the request as sent, not looked up.
            string proId = GetProId(context, jsonObj);
            string remark = GetParamVal(context, jsonObj, "remark");
            string proName = GetParamVal(context, jsonObj, "proName");
            string createUserId = GetUserId(context, jsonObj);
            string createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("proId", proId);
            dic.Add("proName", proName);
            dic.Add("remark", remark);
            dic.Add("createUserId", createUserId);
            dic.Add("createTime", createTime);
            sql = GetInsertSQLByDic(dic, tableName);
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            // The project is locked and its last-operate time touched only after the log row is
            // written; a failed insert leaves the project as it was.
            if (result > 0)
            {
                // Arguments "Y" and "0" lock the project; the three calls below pass "N".
                WelredexProRecordService.GetInstance().UpdateIsLock(proId, "Y", "0");
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                ToJsonResultOk(context);
                return;
            }
            ToJsonResultFail(context);
        }

        public void CancelDelete(HttpContext context, JObject jsonObj)
        {
            string proId = GetProId(context, jsonObj);
            // Cancel and reject send identical arguments, "N" and "0".
            result = WelredexProRecordService.GetInstance().UpdateIsLock(proId, "N", "0");
            ToJsonResultInt(context, result);
        }

        public void AcceptDelete(HttpContext context, JObject jsonObj)
        {
            string proId = GetProId(context, jsonObj);
            // Accept is the only call that passes "1" as the third argument.
            result = WelredexProRecordService.GetInstance().UpdateIsLock(proId, "N", "1");
            // Replies with UpdateIsLock's return value.
            ToJsonResultInt(context, result);
        }

        public void RejectDelete(HttpContext context, JObject jsonObj)
        {
            string proId = GetProId(context, jsonObj);
            result = WelredexProRecordService.GetInstance().UpdateIsLock(proId, "N", "0");
            ToJsonResultInt(context, result);
        }
    }
}
