/*
 * Links companies to projects in the proCompanyEx table and reads those links back with counts for
 * each company. InsertCompanyEx and RemoveCompanyEx take the project and company ids from the
 * request and change the database. On success they refresh the project's last-operate time, and
 * either way they write an ok or fail JSON reply to the context. GetCompanyExDT builds one query
 * that joins each link to its company row. The sql and result values are not declared here, so
 * they come from the base class and are overwritten on each call.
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
    public class WelredexCompanyExService : WelredexBaseService
    {
        private static WelredexCompanyExService instance;

        public static WelredexCompanyExService GetInstance()
        {
            if (instance == null) return new WelredexCompanyExService();
            return instance;
        }

        private string tableName = "proCompanyEx";
        private WelredexCompanyExService()
        {

        }

        public void InsertCompanyEx(HttpContext context, JObject jsonObj)
        {
            string proId = GetProId(context, jsonObj);
            string companyId = GetParamVal(context, jsonObj, "companyId");

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("proId", proId);
            dic.Add("companyId", companyId);
            // New links start with isDelete '0', which is the value the default filter in
            // GetCompanyExDT looks for.
            dic.Add("isDelete", "0");
            dic.Add("createUserId", GetUserId(context, jsonObj));
            dic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            sql = GetInsertSQLByDic(dic, "proCompanyEx");
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            // result is the affected row count. Zero means nothing was written, so the project
            // timestamp is not touched and a fail reply is sent.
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

        public void RemoveCompanyEx(HttpContext context, JObject jsonObj)
        {
            string proId = GetProId(context, jsonObj);
            string companyId = GetParamVal(context, jsonObj, "companyId");
            // The link row is removed outright rather than flagged, and every row matching the
            // proId and companyId pair goes, duplicates included.
            sql = "delete from proCompanyEx where proId = '" + WelredexSqlText.Escape(proId) + "' and companyId = '" + WelredexSqlText.Escape(companyId) + "'";
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            if (result > 0)
            {
                // The project's member entries for this company's users are flagged deleted only
                // after a link was actually removed. The row count of this update is not checked,
                // so the reply depends on the delete alone.
                sql = "update proCompanyUserEx set isDelete = '1' where proId = '" + WelredexSqlText.Escape(proId) + "' and companyUserId " +
                    "in ( select keyId from proCompanyUser where companyId = '" + WelredexSqlText.Escape(companyId) + "')";
                DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                ToJsonResultOk(context);
            }
            else
            {
                ToJsonResultFail(context);
            }
        }

        public DataTable GetCompanyExDT(string proId, string companyId, string whereStr)
        {
            // A whereStr from the caller replaces this default, so the isDelete filters then apply
            // only if the caller wrote them. The proId and companyId conditions below are appended
            // in both cases.
            if (string.IsNullOrEmpty(whereStr)) whereStr = " 1=1 and r.isDelete = '0' and c.isDelete = '0'";
            string whereStr2 = "";
            if (!string.IsNullOrEmpty(proId))
            {
                whereStr += " and r.proId = '" + WelredexSqlText.Escape(proId) + "'";
                // With a proId, userJoinCount counts only the company users joined to that
                // project. Without one, whereStr2 stays empty and userJoinCount equals userCount.
                whereStr2 = " and keyId in ( select companyUserId from proCompanyUserEx where proId = '" + WelredexSqlText.Escape(proId) + "' and isDelete = '0' ) ";
            }
            if (!string.IsNullOrEmpty(companyId))
            {
                whereStr += " and r.companyId = '" + WelredexSqlText.Escape(companyId) + "'";
            }
            // proCount counts the company's links to non-deleted projects. tenderCount counts the
            // distinct non-deleted projects where the company has a non-deleted tender link to a
            // non-deleted tender.
            sql = @"select r.*,c.companyName,c.companyFlag,c.companyCode,c.remark,
                        (select count(*) from procompanyex ex where ex.companyId = c.keyId and ex.isDelete = '0' and proId in (select keyId from prorecord where isDelete = '0')) as proCount,
                        (select count(DISTINCT proId) from protenderEx t where t.companyId = c.keyId and t.isDelete = '0' and proId in (select keyId from prorecord where isDelete = '0') and tenderId in (select keyId from protender where isDelete = '0')) as tenderCount,
                        (select count(*) from procompanyuser us where us.companyId = c.keyId and us.isDelete = '0') as userCount,
                        (select count(*) from procompanyuser us where us.companyId = c.keyId and us.isDelete = '0' " + whereStr2 + @") as userJoinCount
                        from " + tableName + @" r
                        left join procompany c on r.companyId = c.keyId
                        where " + whereStr + " order by createTime";
            return DbEntry.GetDataTable(sql, "WelredexDB", "");
        }
    }
}
