/*
 * Maintains the proBridgeType table of bridge forms through handlers for saving, listing and
 * removing entries. Each handler takes its parameters through GetParamVal, builds a statement for
 * the table and writes the JSON outcome to the HttpContext. Saving always sets isDelete to '0',
 * and the listing filters on isDelete '0'. The handlers place their SQL and result table in the
 * inherited sql and dt fields.
 */
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexBridgeTypeService : WelredexBaseService
    {
        private static WelredexBridgeTypeService instance;

        /// <summary>
        /// Hands back the static field when it is set and otherwise constructs a new service. Since
        /// the constructor is private, outside callers go through this method.
        /// </summary>
        public static WelredexBridgeTypeService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexBridgeTypeService();
            }
            return instance;
        }

        /// <summary>
        /// Every statement this service builds targets this table.
        /// </summary>
        string tableName = "proBridgeType";

        private WelredexBridgeTypeService()
        {

        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateBridgeType(HttpContext context,JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            string bridgeTypeName = GetParamVal(context,jsonObj, "bridgeTypeName");
            string orderNum = GetParamVal(context,jsonObj, "orderNum");

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("bridgeTypeName", bridgeTypeName);
            dic.Add("orderNum", orderNum);
            dic.Add("isDelete", "0");

            // The dictionary holds the type name, the order value and isDelete '0', and keyId
            // names the row. An empty keyId reaches UpdateSql as is.
            sql = UpdateSql(dic, tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }

        /// <summary>
        /// 获取桥梁形式列表
        /// </summary>
        /// <param name="context"></param>
        public void GetBridgeTypeList(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            string searchText = GetParamVal(context,jsonObj, "searchText");

            // Starting with "1=1" lets each optional filter be appended with "and". keyId 3 plus
            // the text "arch" give " and keyId = '3' and bridgeTypeName like '%arch%'".
            string whereStr = " 1=1 and isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and keyId = '" + EscapeSql(keyId) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                whereStr += " and bridgeTypeName like '%" + EscapeSql(searchText) + "%'";
            }
            // The result is sorted by orderNum ascending. It is null when the query throws.
            dt = GetDataTable(tableName, whereStr);
            ToJsonResultDt(context, dt);
        }

        /// <summary>
        /// 逻辑删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveBridgeType(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            sql = DeleteSql(tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }
    }
}
