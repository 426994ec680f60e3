/*
 * Maintains tender announcement rows in proTender for a project, with date, result, amount, score,
 * remark and a tenderBaoJian id list. Saving normalizes that list to comma-wrapped form, writes
 * the row through the inherited UpdateSql helper and, on success, refreshes the project's last
 * operation time. Removal follows the same pattern with DeleteSql. The list handler turns request
 * filters into a condition that GetTenderDT runs, joining the creator's name and mobile from
 * sysuser.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Data;
using System.Web;


namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexTenderService : WelredexBaseService
    {
        #region 构造
        static WelredexTenderService instance = null;
        public static WelredexTenderService GetInstance()
        {
            // instance is never assigned in this class, so every call constructs a new service.
            if (null == instance)
            {
                return new WelredexTenderService();
            }
            return instance;
        }

        private WelredexTenderService()
        {
        }

        #endregion

        #region 招标公告
        string tableName = "proTender";

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SafeSql(string value)
        {
            // Doubles single quotes so a value fits inside a quoted SQL literal, and null stays
            // null.
            return value == null ? null : value.Replace("'", "''");
        }
        
        public void UpdateTender(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            // An empty keyId creates a row and a non-empty one updates that row.
            bool isAdd = string.IsNullOrEmpty(keyId);
            string proId = GetParamVal(context, jsonObj, "proId");
            string tenderDate = GetParamVal(context, jsonObj, "tenderDate");
            string tenderResult = GetParamVal(context, jsonObj, "tenderResult");
            string tenderRemark = GetParamVal(context, jsonObj, "tenderRemark");
            string tenderMoney = GetParamVal(context, jsonObj, "tenderMoney");
            string tenderScore = GetParamVal(context, jsonObj, "tenderScore");
            string tenderBaoJian = GetParamVal(context, jsonObj, "tenderBaoJian");
            // Wrapping the list in commas on both ends lets each id be matched as ,id, ; for
            // example 12,7 becomes ,12,7, so a search for ,2, cannot hit inside 12. An already
            // wrapped ,12,7, is left as is, and an empty value stays empty.
            if (!string.IsNullOrEmpty(tenderBaoJian))
            {
                //处理找不同Id时的匹配，逗号必须成对出现
                if (!tenderBaoJian.StartsWith(",")) tenderBaoJian = "," + tenderBaoJian;
                if (!tenderBaoJian.EndsWith(",")) tenderBaoJian += ",";
            }

            Dictionary<string, string> paramDic = new Dictionary<string, string>();
            paramDic.Add("proId", proId);
            paramDic.Add("tenderDate", tenderDate);
            paramDic.Add("tenderResult", tenderResult);
            paramDic.Add("tenderMoney", tenderMoney);
            paramDic.Add("tenderScore", tenderScore);
            paramDic.Add("tenderRemark", tenderRemark);
            paramDic.Add("tenderBaoJian", tenderBaoJian);
            paramDic.Add("isDelete", "0");
            // Creator and creation time are set only on add, so edits keep the original values.
            if (string.IsNullOrEmpty(keyId))
            {
                //添加
                paramDic.Add("createUserId", GetUserId(context, jsonObj));
                paramDic.Add("createTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            sql = UpdateSql(paramDic, tableName, keyId);
            result = DbEntry.ExecuteNonQuery(sql, WelredexStatic.dbName);
            // A result of zero or less reports failure and skips the last-operation-time update.
            if (result > 0)
            {
                //项目最近操作时间
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);

                ToJsonResultOk(context);
            }
            else
            {
                ToJsonResultFail(context);
            }
        }

        public void GetTenderList(HttpContext context, JObject jsonObj)
        {
            // 参数
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string searchText = GetParamVal(context, jsonObj, "searchText");

            // Optional filters are ANDed onto a base that always excludes soft-deleted rows; for
            // example keyId 9 with searchText ok gives 1=1 and r.isDelete = '0' and r.keyId = '9'
            // and r.tenderResult like '%ok%'.
            string searchWhere = "1=1 and r.isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
                searchWhere += " and r.keyId = '" + SafeSql(keyId) + "'";
            string proId = GetParamVal(context, jsonObj, "proId");
            if (!string.IsNullOrEmpty(proId))
                searchWhere += " and r.proId = '" + SafeSql(proId) + "'";
            if (!string.IsNullOrEmpty(searchText))
                searchWhere += " and r.tenderResult like '%" + SafeSql(searchText) + "%'";

            // The r alias in the condition matches the proTender alias used inside GetTenderDT.
            dt = GetTenderDT(searchWhere);
            ToJsonResultDt(context, dt);
        }

        public void RemoveTender(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");

            // proId is derived through GetProId from the request value and keyId before the delete
            // runs.
            proId = GetProId(tableName, proId, keyId);

            sql = DeleteSql(tableName, keyId);
            result = DbEntry.ExecuteNonQuery(sql, WelredexStatic.dbName);
            if (result > 0)
            {
                //项目最近操作时间
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);

                ToJsonResultOk(context);
            }
            else
            {
                ToJsonResultFail(context);
            }
        }

        public DataTable GetTenderDT(string whereStr)
        {
            // whereStr is inserted unescaped, with alias r for proTender. The sysuser left join
            // keeps tenders whose creator is missing, with null name and mobile, and rows sort by
            // tenderDate newest first.
            sql = "select r.*,us.trueName,us.mobile from " + tableName + " r left join sysuser us on r.createUserId = us.keyId where " + whereStr + " order by tenderDate desc";
            return DbEntry.GetDataTable(sql, WelredexStatic.dbName);
        }
        #endregion

    }
}
