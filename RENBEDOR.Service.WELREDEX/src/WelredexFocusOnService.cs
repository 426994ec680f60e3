/*
 * Records and removes a user's follow of a project in proFocusOn. The user comes from GetUserId
 * rather than from a request field. Each method hands its SQL to ToJsonResultSqlNoQuery or
 * ToJsonResultSql, which runs it against WelredexDB and writes the JSON reply.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexFocusOnService : WelredexBaseService
    {
        private static WelredexFocusOnService instance;

        public static WelredexFocusOnService GetInstance()
        {
            if (instance == null) return new WelredexFocusOnService();
            return instance;
        }

        private string tableName = "proFocusOn";
        private WelredexFocusOnService()
        {

        }

        public void UpdateFocusOn(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");
            string userId = GetUserId(context, jsonObj);

            Dictionary<string, string> myDic = new Dictionary<string, string>();
            myDic.Add("proId", proId);
            myDic.Add("userId", userId);
            myDic.Add("isDelete", "0");
            // Only proId, the current user and isDelete '0' are written, and keyId picks the row
            // UpdateSql targets.
            sql = UpdateSql(myDic, tableName, keyId, "keyId");
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }

        public void GetFocusOnList(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string searchText = GetParamVal(context, jsonObj, "searchText");

            // Only keyId narrows this list. Without it, every non-deleted follow of every user and
            // project is returned, ordered by keyId.
            string whereStr = "1=1 and isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and keyId = '" + WelredexSqlText.Escape(keyId) + "'";
            }
            sql = "select * from " + tableName + " where " + whereStr + " order by keyId";
            ToJsonResultSql(context, sql, "WelredexDB");
        }

        //删除
        public void RemoveFocusOn(HttpContext context, JObject jsonObj)
        {
            string proId = GetParamVal(context, jsonObj, "proId");
            string userId = GetUserId(context, jsonObj);
            // The row is deleted outright by proId and the current user, so duplicate follows of
            // the same project are all removed together.
            sql = "delete from " + tableName + " where proId = '" + WelredexSqlText.Escape(proId) + "' and userId = '" + WelredexSqlText.Escape(userId) + "'";
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }
    }
}
