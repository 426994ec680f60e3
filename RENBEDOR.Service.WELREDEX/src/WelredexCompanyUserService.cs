/*
 * Manages the people in proCompanyUser, each of whom belongs to a company in procompany, together
 * with their project participation. Saving a person with a proId also links them to that project
 * through WelredexCompanyUserExService. The list query joins each person to their company and adds
 * a proJoinCount column. Without a proId, that column counts the distinct live projects the person
 * has joined. With a proId, it counts the live link rows for that one project. The request
 * handlers read their parameters with GetParamVal and respond with JSON, and the DataTable
 * builders are public so that callers can take the rows directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System.Data;
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexCompanyUserService : WelredexBaseService
    {
        private static WelredexCompanyUserService instance;

        public static WelredexCompanyUserService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexCompanyUserService();
            }
            return instance;
        }

        string tableName = "proCompanyUser";

        private WelredexCompanyUserService()
        {

        }

        public void UpdateCompanyUser(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            // An empty keyId means a new person. The flag is taken before the save so that the
            // link step afterwards knows how to read result.
            bool isAdd = string.IsNullOrEmpty(keyId);

            string companyId = GetParamVal(context, jsonObj, "companyId");
            string userName = GetParamVal(context, jsonObj, "userName");
            string userFlag = GetParamVal(context, jsonObj, "userFlag");
            string mobile = GetParamVal(context, jsonObj, "mobile");
            string remark = GetParamVal(context, jsonObj, "remark");
            string proId = GetParamVal(context, jsonObj, "proId");
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("companyId", companyId);
            dic.Add("userName", userName);
            dic.Add("userFlag", userFlag);
            dic.Add("mobile", mobile);
            dic.Add("remark", remark);
            dic.Add("isDelete", "0");
            string userId = GetUserId(context,jsonObj);
            // The creator and the creation time are added only for new rows, so an edit leaves the
            // stored values untouched.
            if (string.IsNullOrEmpty(keyId))
            {
                dic.Add("createUserId", userId);
                dic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            sql = UpdateSql(dic, tableName, keyId);
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
            // When the save affected rows and a proId was sent, the person is linked to the
            // project with isJoin "Y" and an empty remark. For a new person the code treats result
            // itself as the new key, so a result of 57 links companyUserId "57". For an edit it
            // uses keyId.
            if (result > 0 && !string.IsNullOrEmpty(proId)) {
                //得到增加的人员包括：insert + update id
                string companyUserId = isAdd ? result.ToString() : keyId;
                WelredexCompanyUserExService.GetInstance().HandleCompanyUserEx(proId, companyUserId, "Y", "", userId);
            }
            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 获取单位人员列表
        /// </summary>
        /// <param name="context"></param>
        public void GetCompanyUserList(HttpContext context, JObject jsonObj)
        {
            dt = GetCompanyUserDT(context, jsonObj);
            ToJsonResultDt(context, dt);
        }

        /// <summary>
        /// 逻辑删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveCompanyUser(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            sql = DeleteSql(tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }

        public DataTable GetCompanyUserDT(HttpContext context, JObject jsonObj) {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string companyId = GetParamVal(context, jsonObj, "companyId");
            string proId = GetParamVal(context, jsonObj, "proId");
            string searchText = GetParamVal(context, jsonObj, "searchText");
            string userFilter = GetParamVal(context, jsonObj, "userFilter");

            // Both the person and the company must have isDelete '0'. Because the condition on c
            // sits in the where clause, a person whose company row is missing is dropped despite
            // the left join.
            string whereStr = " 1=1 and r.isDelete = '0' and c.isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and r.keyId = '" + EscapeSql(keyId) + "'";
            }
            if (!string.IsNullOrEmpty(companyId))
            {
                whereStr += " and r.companyId = '" + EscapeSql(companyId) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                string searchVal = EscapeSql(searchText);
                // One search term is matched against name, flag, mobile, remark and company name
                // at once. The term "138" therefore finds a mobile such as 13800001111 as well as
                // any name that contains it.
                whereStr += " and (r.userName like '%" + searchVal + "%' or r.userFlag like '%" + searchVal + "%' or r.mobile like '%" + searchVal + "%' or r.remark like '%" + searchVal + "%' or c.companyName like '%" + searchVal + "%')";
            }

            //userFilter：其他筛选条件：项目id 参与人
            if (!string.IsNullOrEmpty(proId) && userFilter.Contains("参与"))
            {
                // This filter applies only when a proId is given and userFilter contains 参与. It
                // keeps only the people who have an undeleted link row for that project.
                whereStr += " and r.keyId in (select companyUserId from procompanyuserex where proId = '" + EscapeSql(proId) + "' and isDelete = '0')";
            }

            // The choice of builder depends on whether a project is given, because the project
            // version also adds that project's link data to each row.
            if (string.IsNullOrEmpty(proId))
            {
                return GetCompanyUserDT(whereStr);
            }
            else {
                return GetCompanyUserDTEx(whereStr, proId);
            }
        }

        public DataTable GetCompanyUserDT(string whereStr)
        {
            // proJoinCount counts the distinct projects a person is linked to, but only where both
            // the link row and the prorecord row are undeleted. The rows are grouped by company
            // key and then by person key.
            sql = @"select r.*,c.companyName,c.companyFlag,
                    (select count(distinct proId) from procompanyuserex ex where ex.companyUserId = r.keyId and ex.isDelete = '0' and ex.proId in (select keyId from prorecord where isDelete = '0')) as proJoinCount
                    from " + tableName + @" r
                    left join procompany c on r.companyId = c.keyId
                    where " + whereStr + " order by c.keyId,r.keyId";

            return DbEntry.GetDataTable(sql, "WelredexDB");
        }

        public DataTable GetCompanyUserDTEx(string whereStr,string proId)
        {
            // Here proJoinCount counts the live link rows for this one project, so people outside
            // the project get 0. proRoleRemark comes from the joined link row. That join does not
            // test isDelete, so a removed link still supplies its remark.
            sql = "select r.*,c.companyName,c.companyFlag,(select count(*) from procompanyuserex where proId = '" + EscapeSql(proId) + @"' and r.keyId = companyUserId and isDelete = '0') as proJoinCount,ex.remark as proRoleRemark 
                    from " + tableName + @" r
                    left join procompany c on r.companyId = c.keyId
                    left join procompanyuserex ex on r.keyId = ex.companyUserId and ex.proId = '" + EscapeSql(proId) + @"'
                    where " + whereStr + " order by keyId";

            return DbEntry.GetDataTable(sql, "WelredexDB");
        }
    }
}
