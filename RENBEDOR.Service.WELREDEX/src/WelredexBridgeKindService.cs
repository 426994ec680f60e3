/*
 * Maintains the proBridgeKind table of bridge kinds through handlers for saving, listing and
 * removing entries. Each handler reads its inputs with GetParamVal, builds SQL against the table
 * and answers with JSON on the HttpContext. A save writes isDelete back to '0', and the listing
 * shows only rows with isDelete '0'. The handlers keep their SQL and query result in the inherited
 * sql and dt fields.
 */
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexBridgeKindService : WelredexBaseService
    {
        private static WelredexBridgeKindService instance;

        /// <summary>
        /// Returns the static field if it is set and otherwise a new service. The private
        /// constructor makes this method the only way to obtain one.
        /// </summary>
        public static WelredexBridgeKindService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexBridgeKindService();
            }
            return instance;
        }

        /// <summary>
        /// Every statement this service builds targets this table.
        /// </summary>
        string tableName = "proBridgeKind";

        private WelredexBridgeKindService()
        {

        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateBridgeKind(HttpContext context,JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            string bridgeKindName = GetParamVal(context,jsonObj, "bridgeKindName");
            string orderNum = GetParamVal(context,jsonObj, "orderNum");

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("bridgeKindName", bridgeKindName);
            dic.Add("orderNum", orderNum);
            dic.Add("isDelete", "0");

            // UpdateSql receives the name, the order value and the reset delete flag, with keyId
            // as the row key. An empty keyId is passed through unchanged.
            sql = UpdateSql(dic, tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }

        /// <summary>
        /// 获取桥梁种类列表
        /// </summary>
        /// <param name="context"></param>
        public void GetBridgeKindList(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            string searchText = GetParamVal(context,jsonObj, "searchText");

            // The "1=1" prefix lets each optional condition start with "and". A search for "steel"
            // adds " and bridgeKindName like '%steel%'" after the quotes are doubled.
            string whereStr = " 1=1 and isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and keyId = '" + EscapeSql(keyId) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                whereStr += " and bridgeKindName like '%" + EscapeSql(searchText) + "%'";
            }

            // Rows come back sorted by orderNum ascending. GetDataTable yields null if the query
            // fails.
            dt = GetDataTable(tableName, whereStr);
            ToJsonResultDt(context, dt);
        }

        /// <summary>
        /// 逻辑删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveBridgeKind(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            sql = DeleteSql(tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }
    }
}
