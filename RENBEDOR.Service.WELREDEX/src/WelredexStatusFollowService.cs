using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexStatusFollowService : WelredexBaseService
    {
        private static WelredexStatusFollowService instance;

        public static WelredexStatusFollowService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexStatusFollowService();
            }
            return instance;
        }


        string tableName = "proStatusFollow";

        private WelredexStatusFollowService()
        {

        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateStatusFollow(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            string statusName = GetParamVal(context,jsonObj, "statusName");
            string orderNum = GetParamVal(context,jsonObj, "orderNum");

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("statusName", statusName);
            dic.Add("orderNum", orderNum);
            dic.Add("isDelete", "0");

            sql = UpdateSql(dic, tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }

        /// <summary>
        /// 获取跟进状态列表
        /// </summary>
        /// <param name="context"></param>
        public void GetStatusFollowList(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            string searchText = GetParamVal(context,jsonObj, "searchText");

            string whereStr = " 1=1 and isDelete = '0'";
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and keyId = '" + EscapeSql(keyId) + "'";
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                whereStr += " and statusName like '%" + EscapeSql(searchText) + "%'";
            }
            dt = GetDataTable(tableName, whereStr);
            ToJsonResultDt(context, dt);
        }

        /// <summary>
        /// 逻辑删除
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void RemoveStatusFollow(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context,jsonObj, "keyId");
            sql = DeleteSql(tableName, keyId);
            ToJsonResultSqlNoQuery(context, sql, "WelredexDB");
        }
    }
}
