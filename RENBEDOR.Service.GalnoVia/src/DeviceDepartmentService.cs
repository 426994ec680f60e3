/*
 * Handles department records in sysDepartment for request handlers: add, rename, remove by keyId,
 * and list. Each handler reads its parameters from the request and returns a failure response
 * early when a required one is empty. It then builds SQL with the inherited helpers and writes the
 * affected-row count or the table to the response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json.Linq;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 部门(公司)：sysDepartment，用户的departmentId
    /// </summary>
    public class DeviceDepartmentService : DeviceBaseService
    {
        private static DeviceDepartmentService instance;
        public static DeviceDepartmentService GetInstance()
        {
            if (instance == null)
            {
                instance = new DeviceDepartmentService();
            }
            return instance;
        }

        private string tableName = "sysDepartment";

        public void InsertDep(HttpContext context, JObject jsonObj)
        {
            string departmentName = GetParamVal(context, jsonObj, "departmentName");
            if (string.IsNullOrEmpty(departmentName))
            {
                // An empty name is rejected with a message. All other columns are set by the code.
                ToJsonResultFail(context, "部门名称为空");
                return;
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // A new department starts with isDelete "0", so GetDepList returns it. createTime is
            // the server's local time.
            dic.Add("departmentName", departmentName);
            dic.Add("isDelete", "0");
            dic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            sql = GetInsertSQLByDic(dic, tableName);
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        public void UpdateDep(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string departmentName = GetParamVal(context, jsonObj, "departmentName");
            // Both keyId and a name are required, and only departmentName is changed.
            if (string.IsNullOrEmpty(keyId) || string.IsNullOrEmpty(departmentName))
            {
                ToJsonResultFail(context);
                return;
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("departmentName", departmentName);
            sql = UpdateSql(dic, tableName, keyId);
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        /// <summary>
        /// 逻辑删除
        /// </summary>
        public void RemoveDep(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            if (string.IsNullOrEmpty(keyId))
            {
                ToJsonResultFail(context);
                return;
            }
            // The keyId from the request goes to DeleteSql unchanged; an empty one has already
            // been rejected above.
            sql = DeleteSql(tableName, keyId);
            result = ExecuteBySql(sql);
            ToJsonResultInt(context, result);
        }

        public void GetDepList(HttpContext context, JObject jsonObj)
        {
            // Only rows with isDelete '0' are listed, ordered by keyId. This SQL takes no request
            // input.
            sql = "select * from " + tableName + " where isDelete = '0' order by keyId";
            dt = SearchBySql(sql);
            ToJsonResultDt(context, dt);
        }
    }
}
