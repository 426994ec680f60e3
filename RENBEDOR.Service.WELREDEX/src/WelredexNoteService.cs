/*
 * Saves, lists and removes free-text notes on a project in proNote, following the same pattern as
 * the monthly remarks: build a column dictionary or filter, run it, and touch the project's
 * last-operate time through WelredexProRecordService once at least one row changed.
 */
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexNoteService : WelredexBaseService
    {
        private static WelredexNoteService instance = null;
        public static WelredexNoteService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexNoteService();
            }
            return instance;
        }

        string tableName = "proNote";

        private WelredexNoteService() { }
        /// <summary>
        /// 添加或者编辑备注
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateNote(HttpContext context, JObject jsonObj)
        {
            // Empty keyId creates a note; otherwise keyId names the row that UpdateSql changes.
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");
            string remark = GetParamVal(context, jsonObj, "remark");

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("proId", proId);
            dic.Add("remark", remark);
            // isDelete is reset to '0' on every save.
            dic.Add("isDelete", "0");
            // Creator and time are only set when creating, so editing does not replace them.
            if (string.IsNullOrEmpty(keyId))
            {
                dic.Add("createUserId", GetUserId(context, jsonObj));
                dic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            sql = UpdateSql(dic, tableName, keyId, "keyId");

            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            // 0 affected rows skips the project timestamp and sends the failure reply.
            if (result > 0)
            {
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                ToJsonResultOk(context);
                return;
            }

            ToJsonResultFail(context);

        }

        public void GetNoteList(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");
            string searchText = GetParamVal(context, jsonObj, "searchText");

            // Deleted notes are never listed; keyId, proId and searchText each add a filter only
            // when non-empty.
            string whereStr = "1=1" + " and r.isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and r.keyId = '" + WelredexSqlValue.Escape(keyId) + "'";
            }
            if (!string.IsNullOrEmpty(proId))
            {
                whereStr += " and r.proId = '" + WelredexSqlValue.Escape(proId) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                whereStr += " and r.remark like '%" + WelredexSqlValue.Escape(searchText) + "%'";
            }
            dt = GetNoteDT(whereStr);
            ToJsonResultDt(context, dt);

        }

        public void RemoveNote(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");

            // Resolved before the delete, since GetProId receives this table and key and the row
            // is gone afterwards.
            proId = GetProId(tableName, proId, keyId);


            sql = DeleteSql(tableName, keyId, "keyId");
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            if (result > 0)
            {
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                ToJsonResultOk(context);
                return;
            }

            ToJsonResultFail(context);

        }

        /// <summary>
        /// 获取备注列表
        /// </summary>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        public System.Data.DataTable GetNoteDT(string whereStr)
        {
            try
            {
                // Newest notes first, with the creator's name and mobile.
                sql = @"select r.*,us.trueName,us.mobile from " + tableName + @" r 
                        left join sysuser us on r.createUserId = us.keyId
                        where " + whereStr + " order by r.createTime desc";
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
