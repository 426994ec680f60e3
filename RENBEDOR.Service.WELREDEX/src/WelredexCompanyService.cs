/*
 * Serves company records from the proCompany table. Each public handler reads its inputs with
 * GetParamVal, builds SQL text with every user value passed through WelredexSqlText.Escape, runs
 * it on the WelredexDB connection and writes a JSON reply to the response. Rows carry an isDelete
 * flag: the queries here keep only rows with '0', and MergeCompany retires a company by setting
 * the flag to '1'. Listing goes through the two GetCompanyDT overloads. The first turns request
 * filters into a where clause, and the second adds per-company counts. The handlers store
 * intermediate values in the inherited sql, result and dt members, so each call overwrites them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexCompanyService: WelredexBaseService
    {
        private static WelredexCompanyService instance;

        public static WelredexCompanyService GetInstance()
        {
            if (instance == null) return new WelredexCompanyService();
            return instance;
        }

        /// <summary>
        /// UpdateCompany, RemoveCompany, CheckRepeatCompany and GetCompanyDT target this table;
        /// MergeCompany names procompany directly in its SQL.
        /// </summary>
        private string tableName = "proCompany";
        /// <summary>
        /// Private, so objects are only created through GetInstance.
        /// </summary>
        private WelredexCompanyService()
        {

        }

        /// <summary>
        /// Sends a field map keyed on keyId to UpdateSql. The map always carries isDelete = '0'
        /// alongside the four edited fields, so a row flagged '1' is set back to '0' by an update.
        /// </summary>
        public void UpdateCompany(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string companyName = GetParamVal(context, jsonObj, "companyName");
            string companyFlag = GetParamVal(context, jsonObj, "companyFlag");
            // Flag and code can hold several comma-separated entries. CheckRepeatCompany formats
            // codes with the same FormatMultiStr options, so stored and searched codes are
            // formatted the same way.
            companyFlag = FormatMultiStr(companyFlag, ",", true, true);
            string companyCode = GetParamVal(context, jsonObj, "companyCode");
            companyCode = FormatMultiStr(companyCode, ",", true, true);
            string remark = GetParamVal(context, jsonObj, "remark");

            Dictionary<string, string> myDic = new Dictionary<string, string>();
            myDic.Add("companyName", companyName);
            myDic.Add("companyFlag", companyFlag);
            myDic.Add("companyCode", companyCode);
            myDic.Add("remark", remark);
            myDic.Add("isDelete", "0");
            sql = UpdateSql(myDic, tableName, keyId, "keyId");
            // result holds the affected-row count, and ToJsonResultInt passes it back to the
            // client.
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
            ToJsonResultInt(context, result);
        }

        //获取单位列表
        public void GetCompanyList(HttpContext context, JObject jsonObj)
        {
            // All filtering is delegated to GetCompanyDT, so this endpoint accepts the same keyId,
            // searchText, proId, sourcePanel and companyFlag parameters.
            dt = GetCompanyDT(context, jsonObj);
            ToJsonResultDt(context, dt);
        }

        //删除
        public void RemoveCompany(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            // The row is identified only by keyId; ToJsonResultSqlNoQuery both runs the statement
            // and writes the outcome.
            sql = DeleteSql(tableName, keyId, "keyId");
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }

        //检查重复
        public void CheckRepeatCompany(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string companyName = GetParamVal(context, jsonObj, "companyName");
            string companyCode = GetParamVal(context, jsonObj, "companyCode");
            companyCode = FormatMultiStr(companyCode, ",", true, true);

            string whereStr = "1=1 and isDelete = '0'";
            // When keyId is given, the company being edited is excluded so it is not reported as
            // its own duplicate.
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and keyId != '" + WelredexSqlText.Escape(keyId) + "'";
            }
            // Opens a parenthesised OR group of match conditions. Without a name, the group starts
            // from the always-false 1=0, so only code entries can add matches; both branches below
            // close the parenthesis.
            if (!string.IsNullOrEmpty(companyName))
            {
                whereStr += " and ( companyName like '%" + WelredexSqlText.Escape(companyName) + "%'";
            }
            else
            {
                whereStr += " and ( 1=0";
            }
            if (!string.IsNullOrEmpty(companyCode))
            {
                // Each code entry is matched against both name and code. Example: name "ABC",
                // codes "X1,X2" gives "( companyName like '%ABC%' or companyName like '%X1%' or
                // companyCode like '%X1%' or companyName like '%X2%' or companyCode like '%X2%')".
                List<string> list = UtilForList.ToList(companyCode, ",");
                string str = "";
                for (int i = 0; i < list.Count; i++)
                {
                    str = list[i];
                    // Empty entries, such as those between doubled commas, are skipped so they
                    // cannot add a match-everything '%%' pattern.
                    if (!string.IsNullOrEmpty(str))
                    {
                        whereStr += " or companyName like '%" + WelredexSqlText.Escape(str) + "%' or companyCode like '%" + WelredexSqlText.Escape(str) + "%'";
                    }
                }
                whereStr += ")";
            }
            else
            {
                whereStr += ")";
            }

            // Returns every column of all active rows that resemble the input; an empty table
            // means no likely duplicate.
            sql = "select * from " + tableName + " where " + whereStr;
            dt = DbHelper.Search(sql, "WelredexDB");
            jsonStr = GetJsonStr(dt);

            ToJsonResultDt(context, dt);
        }

        //合并单位
        public void MergeCompany(HttpContext context, JObject jsonObj)
        {
            // Moves every reference from the removed company to the kept one. The removed row is
            // flagged isDelete = '1', and the procompanyex, procompanyuser, protalkout and
            // protenderex rows are repointed by companyId.
            try
            {
                string companyIdSave = GetParamVal(context, jsonObj, "companyIdSave");
                string companyNameSave = GetParamVal(context, jsonObj, "companyNameSave");
                string companyFlagSave = GetParamVal(context, jsonObj, "companyFlagSave");
                string companyIdRemove = GetParamVal(context, jsonObj, "companyIdRemove");
                string companyNameRemove = GetParamVal(context, jsonObj, "companyNameRemove");
                string companyFlagRemove = GetParamVal(context, jsonObj, "companyFlagRemove");
                //标记删除(与以下相关表的更新同在一个事务中，一处失败则全部回滚)
                List<string> sqlList = new List<string>();
                sql = "update procompany set isDelete = '1' where keyId = '" + WelredexSqlText.Escape(companyIdRemove) + "'";
                sqlList.Add(sql);
                //更新相关表
                sql = "update procompanyex set companyId = '" + WelredexSqlText.Escape(companyIdSave) + "' where companyId = '" + WelredexSqlText.Escape(companyIdRemove) + "'";
                sqlList.Add(sql);
                sql = "update procompanyuser set companyId = '" + WelredexSqlText.Escape(companyIdSave) + "' where companyId = '" + WelredexSqlText.Escape(companyIdRemove) + "'";
                sqlList.Add(sql);
                sql = "update protalkout set companyId = '" + WelredexSqlText.Escape(companyIdSave) + "' where companyId = '" + WelredexSqlText.Escape(companyIdRemove) + "'";
                sqlList.Add(sql);
                sql = "update protenderex set companyId = '" + WelredexSqlText.Escape(companyIdSave) + "' where companyId = '" + WelredexSqlText.Escape(companyIdRemove) + "'";
                sqlList.Add(sql);
                // Messages are matched by the old company name rather than by id, because these
                // rows store the name in messageRemark_1 and the flag in messageRemark_2.
                sql = "update promessage set messageRemark_1 = '" + WelredexSqlText.Escape(companyNameSave) + "',messageRemark_2='" + WelredexSqlText.Escape(companyFlagSave) + "' where messageRemark_1 = '" + WelredexSqlText.Escape(companyNameRemove) + "'";
                sqlList.Add(sql);
                result = DbHelper.ExecuteNonQueryBulk(sqlList, "WelredexDB");
                // A return of 0 from the bulk run is reported as failure; any other value is
                // reported as success.
                if (result == 0)
                {
                    ToJsonResultFail(context);
                    return;
                }
                ToJsonResultOk(context);
            }
            catch (Exception ex)
            {
                // Any exception, including a failed parameter read, gives a plain failure reply
                // with no detail.
                ToJsonResultFail(context);
            }
        }

        /// <summary>
        /// Each filter is added only when its parameter is non-empty, all filters are combined with
        /// AND on alias r, and the clause is handed to the string overload.
        /// </summary>
        public DataTable GetCompanyDT(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string searchText = GetParamVal(context, jsonObj, "searchText");
            string proId = GetParamVal(context, jsonObj, "proId");
            string companyType = GetParamVal(context, jsonObj, "companyType");
            string sourcePanel = GetParamVal(context, jsonObj, "sourcePanel");
            string companyFlag = GetParamVal(context, jsonObj, "companyFlag");

            string whereStr = "1=1 and r.isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and r.keyId = '" + WelredexSqlText.Escape(keyId) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                // One search box matches a substring of the name, flag or code.
                whereStr += " and ( r.companyName like '%" + WelredexSqlText.Escape(searchText) + "%' or r.companyFlag like '%" + WelredexSqlText.Escape(searchText) + "%' or r.companyCode like '%" + WelredexSqlText.Escape(searchText) + "%' )";
            }
            if (!string.IsNullOrEmpty(companyFlag))
            {
                whereStr += " and r.companyFlag like '%" + WelredexSqlText.Escape(companyFlag) + "%'";
            }
            if (!string.IsNullOrEmpty(proId))
            {
                // proId only has an effect for two panels. recordDetail lists companies not yet
                // linked to the project through active proCompanyEx rows, and talkOutAdd lists
                // only linked ones. Any other sourcePanel ignores proId.
                if (sourcePanel.Equals("recordDetail")) whereStr += " and r.keyId not in ( select companyId from proCompanyEx where proId = '" + WelredexSqlText.Escape(proId) + "' and isDelete = '0' )";
                else if (sourcePanel.Equals("talkOutAdd")) whereStr += " and r.keyId in ( select companyId from proCompanyEx where proId = '" + WelredexSqlText.Escape(proId) + "' and isDelete = '0' )";
            }
            return GetCompanyDT(whereStr);
        }

        /// <summary>
        /// whereStr is inserted unchanged and must refer to the table as r, so callers must escape
        /// their own values. Ordering by keyId keeps the listing in a stable order.
        /// </summary>
        public DataTable GetCompanyDT(string whereStr)
        {
            // proCount is active proCompanyEx links to active prorecord rows. tenderCount counts
            // distinct projects, not tenders, whose protenderEx row, project and tender are all
            // active. userCount is active procompanyuser rows.
            sql = @"select r.*,
                    (select count(*) from procompanyex ex where ex.companyId = r.keyId and ex.isDelete = '0' and proId in (select keyId from prorecord where isDelete = '0')) as proCount,
                    (select count(DISTINCT proId) from protenderEx t where t.companyId = r.keyId and t.isDelete = '0' and proId in (select keyId from prorecord where isDelete = '0') and tenderId in (select keyId from protender where isDelete = '0')) as tenderCount,
                    (select count(*) from procompanyuser us where us.companyId = r.keyId and us.isDelete = '0') as userCount
                    from " + tableName + @" r
                    where " + whereStr + " order by r.keyId";
            return DbEntry.GetDataTable(sql, "WelredexDB");
        }
    }
}
