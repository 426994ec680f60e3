/*
 * Creates, edits, lists and deletes the contract rows of a project in proContract. Writes are
 * built by UpdateSql or DeleteSql from the base class. On a nonzero row count, the project's
 * last-operate time and its contract date field are refreshed through WelredexProRecordService,
 * and an ok or fail JSON reply is written to the context. Listing builds a where clause from
 * optional request values and passes it to GetContractDT, which adds the creator's name and
 * mobile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexContractService : WelredexBaseService
    {
        private static WelredexContractService instance;

        public static WelredexContractService GetInstance()
        {
            if (instance == null) return new WelredexContractService();
            return instance;
        }

        private string tableName = "proContract";
        private WelredexContractService()
        {

        }

        public void UpdateContract(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");
            string contractCode = GetParamVal(context, jsonObj, "contractCode");
            string contractMoney = GetParamVal(context, jsonObj, "contractMoney");
            string contractDate = GetParamVal(context, jsonObj, "contractDate");
            string contractRemark = GetParamVal(context, jsonObj, "contractRemark");

            Dictionary<string, string> myDic = new Dictionary<string, string>();
            myDic.Add("proId", proId);
            myDic.Add("contractCode", contractCode);
            myDic.Add("contractMoney", contractMoney);
            myDic.Add("contractDate", contractDate);
            myDic.Add("contractRemark", contractRemark);
            myDic.Add("isDelete", "0");
            // The creator and creation time enter the dictionary only when no keyId is given, so
            // an edit of an existing row leaves those columns out of the dictionary.
            if (string.IsNullOrEmpty(keyId))
            {
                myDic.Add("createUserId", GetUserId(context, jsonObj));
                myDic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            sql = UpdateSql(myDic, tableName, keyId, "keyId");
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
            if (result > 0)
            {
                // Both project refreshes run only after a successful write, so a failed save
                // leaves the project record untouched.
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                WelredexProRecordService.GetInstance().UpdateProContractDateFact(proId);
                ToJsonResultOk(context);
            }
            else
            {
                ToJsonResultFail(context);
            }
        }

        public void GetContractList(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string searchText = GetParamVal(context, jsonObj, "searchText");

            // Each filter is optional and joined with and. With no request values, this lists
            // every non-deleted contract.
            string whereStr = "1=1 and r.isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and r.keyId = '" + WelredexSqlText.Escape(keyId) + "'";
            }
            string proId = GetParamVal(context, jsonObj, "proId");
            if (!string.IsNullOrEmpty(proId))
            {
                whereStr += " and r.proId = '" + WelredexSqlText.Escape(proId) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                // The same escaped text is tested against both code and remark. Any % and _ in it
                // are not escaped, so they keep their LIKE wildcard meaning.
                whereStr += " and ( r.contractCode like '%" + WelredexSqlText.Escape(searchText) + "%' or r.contractRemark like '%" + WelredexSqlText.Escape(searchText) + "%' )";
            }
            dt = GetContractDT(whereStr);
            ToJsonResultDt(context, dt);
        }

        //删除
        public void RemoveContract(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");
            // The project id is resolved before the delete runs, so any lookup it makes by keyId
            // can still find the row.
            proId = GetProId(tableName, proId, keyId);
            sql = DeleteSql(tableName, keyId, "keyId");
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
            if (result > 0)
            {
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                WelredexProRecordService.GetInstance().UpdateProContractDateFact(proId);
                ToJsonResultOk(context);
            }
            else
            {
                ToJsonResultFail(context);
            }
        }

        public DataTable GetContractDT(string whereStr)
        {
            // whereStr is placed into the text as it is, so the values in it must already be
            // escaped, as GetContractList does. Rows come newest contractDate first, and the left
            // join keeps contracts whose creator has no sysuser row.
            sql = "select r.*,us.trueName,us.mobile from " + tableName + " r left join sysuser us on r.createUserId = us.keyId where " + whereStr + " order by contractDate desc";
            return DbEntry.GetDataTable(sql, "WelredexDB");
        }
    }
}
