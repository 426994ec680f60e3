/*
 * Maintains the proArea table of areas through three request handlers. Each handler reads its
 * inputs with GetParamVal, builds SQL for proArea and writes a JSON response to the HttpContext.
 * Every update writes isDelete back to '0', and the listing returns only rows whose isDelete is
 * '0'. Each handler leaves its SQL or its result table in the inherited sql and dt fields before
 * it responds.
 */
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexAreaService : WelredexBaseService
    {
        private static WelredexAreaService instance;

        /// <summary>
        /// Returns the static field when it is set and otherwise a newly constructed service.
        /// Because the constructor is private, this is the only way outside code gets an instance.
        /// </summary>
        public static WelredexAreaService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexAreaService();
            }
            return instance;
        }

        /// <summary>
        /// Every statement this service builds targets this table.
        /// </summary>
        string tableName = "proArea";

        private WelredexAreaService()
        {

        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateArea(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            string areaName = GetParamVal(context,jsonObj, "areaName");
            string orderNum = GetParamVal(context,jsonObj, "orderNum");

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("areaName", areaName);
            dic.Add("orderNum", orderNum);
            dic.Add("isDelete", "0");

            // The three columns go to UpdateSql with keyId as the row key. An empty keyId from a
            // new entry is passed on as it is.
            sql = UpdateSql(dic, tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }

        /// <summary>
        /// 获取区段表列表
        /// </summary>
        /// <param name="context"></param>
        public void GetAreaList(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            string searchText = GetParamVal(context,jsonObj, "searchText");

            // Starting with "1=1" lets each optional filter be appended with a leading "and". With
            // keyId 5 and searchText "east", the clause becomes " 1=1 and isDelete = '0' and keyId
            // = '5' and areaName like '%east%'".
            string whereStr = " 1=1 and isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and keyId = '" + EscapeSql(keyId) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                whereStr += " and areaName like '%" + EscapeSql(searchText) + "%'";
            }
            // GetDataTable sorts by orderNum ascending and returns null if the query throws, so
            // ToJsonResultDt can receive null.
            dt = GetDataTable(tableName, whereStr);
            ToJsonResultDt(context, dt);
        }

        /// <summary>
        /// 逻辑删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveArea(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            sql = DeleteSql(tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }
    }
}
