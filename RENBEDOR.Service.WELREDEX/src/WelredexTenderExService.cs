/*
 * Maintains bid-result rows in proTenderEx, each tying a project and tender to a company with its
 * result, amount, score and a tenderBaoJian value. Saves and removals each run one SQL statement
 * built by the inherited UpdateSql or DeleteSql helper. On success they refresh the project's last
 * operation time through WelredexProRecordService. The list handler builds a filter on alias r and
 * hands it to GetTenderExDT, which adds the company name and flag from procompany.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Data;
using System.Web;


namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexTenderExService : WelredexBaseService
    {
        #region 构造
        static WelredexTenderExService instance = null;
        public static WelredexTenderExService GetInstance()
        {
            // instance is never assigned in this class, so every call constructs a new service.
            if (null == instance)
            {
                return new WelredexTenderExService();
            }
            return instance;
        }

        private WelredexTenderExService()
        {
        }

        #endregion

        #region 中标(评标)单位
        string tableName = "proTenderEx";

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SafeSql(string value)
        {
            // Doubles single quotes so a value fits inside a quoted SQL literal, and null stays
            // null.
            return value == null ? null : value.Replace("'", "''");
        }
        
        public void UpdateTenderEx(HttpContext context, JObject jsonObj)
        {
            // An empty keyId creates a row and a non-empty one updates that row; every field is
            // written as the string GetParamVal returns, with no conversion here.
            string keyId = GetParamVal(context, jsonObj, "keyId");
            bool isAdd = string.IsNullOrEmpty(keyId);
            string proId = GetParamVal(context, jsonObj, "proId");
            string tenderId = GetParamVal(context, jsonObj, "tenderId");
            string companyId = GetParamVal(context, jsonObj, "companyId");
            string tenderResult = GetParamVal(context, jsonObj, "tenderResult");
            string tenderMoney = GetParamVal(context, jsonObj, "tenderMoney");
            string tenderScore = GetParamVal(context, jsonObj, "tenderScore");
            string tenderBaoJian = GetParamVal(context, jsonObj, "tenderBaoJian");

            Dictionary<string, string> paramDic = new Dictionary<string, string>();
            paramDic.Add("proId", proId);
            paramDic.Add("tenderId", tenderId);
            paramDic.Add("companyId", companyId);
            paramDic.Add("tenderResult", tenderResult);
            paramDic.Add("tenderMoney", tenderMoney);
            paramDic.Add("tenderScore", tenderScore);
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

        public void GetTenderExList(HttpContext context, JObject jsonObj)
        {
            // 参数
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string searchText = GetParamVal(context, jsonObj, "searchText");

            // Optional filters are ANDed onto a base that always excludes soft-deleted rows, and
            // searchText matches anywhere in tenderResult, so win matches any result containing
            // win.
            string searchWhere = "1=1 and r.isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
                searchWhere += " and r.keyId = '" + SafeSql(keyId) + "'";
            string proId = GetParamVal(context, jsonObj, "proId");
            if (!string.IsNullOrEmpty(proId))
                searchWhere += " and r.proId = '" + SafeSql(proId) + "'";
            if (!string.IsNullOrEmpty(searchText))
                searchWhere += " and r.tenderResult like '%" + SafeSql(searchText) + "%'";

            // The r alias used in the condition matches the proTenderEx alias inside
            // GetTenderExDT, so the condition can be passed through unchanged.
            dt = GetTenderExDT(searchWhere);
            ToJsonResultDt(context, dt);
        }

        public void RemoveTenderEx(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");

            // proId is derived through GetProId from the request value and keyId before the delete
            // runs, and it is used only after a successful delete.
            proId = GetProId(tableName, proId, keyId);

            sql = DeleteSql(tableName, keyId);
            result = DbEntry.ExecuteNonQuery(sql, WelredexStatic.dbName);
            // A delete that affects no row reports failure and leaves the project's operation time
            // untouched.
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

        public DataTable GetTenderExDT(string whereStr)
        {
            // whereStr is inserted unescaped, and testing c.isDelete in WHERE makes the company
            // left join act as an inner join, so a row whose company is missing or soft-deleted is
            // dropped; rows come oldest first by creation time.
            sql = "select r.*,c.companyName,c.companyFlag from proTenderEx r left join procompany c on r.companyId = c.keyid where " + whereStr + " and c.isDelete = '0' order by r.createTime";
            return DbEntry.GetDataTable(sql, WelredexStatic.dbName);
        }
        #endregion

    }
}
