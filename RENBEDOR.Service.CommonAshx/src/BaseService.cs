/*
 * Gives ashx handlers one place to answer with JSON, read request and row values, and build or run
 * SQL. Every JSON reply starts from GetResultObj, which sets the isSuccess, msg and dataList keys.
 * Every reply ends in WriteJson, which writes compact text to the response. The ToJsonResult*
 * methods differ only in how they fill those keys before writing. The value-reading and SQL
 * helpers hand their work straight to UtilForDataTable, UtilForContext, UtilForString and DbEntry,
 * so their rules live there.
 */
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace RENBEDOR.Service.CommonAshx
{
    /// <summary>
    /// 接口服务基类：输出json、取请求参数、拼装sql
    /// 输出的json统一为：{"isSuccess":true/false,"msg":"...","dataList":[...]}
    /// </summary>
    public class BaseService
    {
        protected string sql;
        protected DataTable dt;
        protected int result;
        protected string jsonStr;
        protected string updateSetStr;

        /// <summary>
        /// Returns a new BaseService on every call; no instance is cached or shared.
        /// </summary>
        public static BaseService CreateInstance()
        {
            return new BaseService();
        }

        #region 输出到json通用
        public void ToJsonResultOk(HttpContext context, string msg = "")
        {
            ToJsonResult(context, true, msg);
        }

        public void ToJsonResultFail(HttpContext context, string msg = "")
        {
            ToJsonResult(context, false, msg);
        }

        /// <summary>
        /// ToJsonResultOk and ToJsonResultFail both end here, so their replies carry only
        /// isSuccess, msg and an empty dataList array.
        /// </summary>
        public void ToJsonResult(HttpContext context, bool isSuccess, string msg = "")
        {
            WriteJson(context, GetResultObj(isSuccess, msg));
        }

        /// <summary>
        /// 影响行数大于0为成功，msg为影响行数
        /// </summary>
        public void ToJsonResultInt(HttpContext context, int result)
        {
            // Success follows the affected-row count: 3 gives isSuccess true and msg "3", while 0
            // gives false with msg "0", as does any negative count such as -1 with msg "-1".
            ToJsonResult(context, result > 0, result.ToString());
        }

        /// <summary>
        /// 数据行放在dataList下
        /// </summary>
        public void ToJsonResultDt(HttpContext context, DataTable dt)
        {
            // A null table still produces a reply, with isSuccess false and an empty dataList,
            // because GetJsonStr returns "[]" for null.
            JObject obj = GetResultObj(dt != null, "");
            // The table is serialized to a JSON array of row objects and parsed back, so it
            // replaces the placeholder array as a real array rather than as a quoted string.
            obj["dataList"] = JArray.Parse(GetJsonStr(dt));
            WriteJson(context, obj);
        }

        public void ToJsonResultSql(HttpContext context, string sql, string connName = "", string connString = "")
        {
            // Replies through ToJsonResultDt, so if DbEntry returns null the reply reports
            // isSuccess false.
            ToJsonResultDt(context, DbEntry.GetDataTable(sql, connName, connString));
        }

        public void ToJsonResultSqlNoQuery(HttpContext context, string sql, string connName = "", string connString = "")
        {
            // Runs the statement and reports its affected-row count through ToJsonResultInt.
            ToJsonResultInt(context, DbEntry.ExecuteNonQuery(sql, connName, connString));
        }

        /// <summary>
        /// dicArray：值为json数组（空为[]）；dicStr：值为字符串；dicObject：值为json对象
        /// </summary>
        public void ToJsonResultDic(HttpContext context, Dictionary<string, string> dicArray = null, Dictionary<string, string> dicStr = null, Dictionary<string, string> dicObject = null)
        {
            // isSuccess starts as true here. The dictionaries are applied in the order array,
            // string, object, so a later one overwrites an earlier one on the same key, and any of
            // them can replace isSuccess, msg or dataList.
            JObject obj = GetResultObj(true, "");
            if (dicArray != null)
            {
                // Any JSON text is parsed as-is, not only arrays, and JToken.Parse throws on text
                // that is not valid JSON.
                foreach (KeyValuePair<string, string> kv in dicArray)
                    obj[kv.Key] = string.IsNullOrEmpty(kv.Value) ? new JArray() : JToken.Parse(kv.Value);
            }
            if (dicStr != null)
            {
                // Values are stored as JSON strings without parsing, so "[1]" arrives as the text
                // "[1]".
                foreach (KeyValuePair<string, string> kv in dicStr)
                    obj[kv.Key] = kv.Value;
            }
            if (dicObject != null)
            {
                foreach (KeyValuePair<string, string> kv in dicObject)
                    obj[kv.Key] = string.IsNullOrEmpty(kv.Value) ? new JObject() : JToken.Parse(kv.Value);
            }
            WriteJson(context, obj);
        }

        public string GetJsonStr(DataTable dt)
        {
            // Null gives "[]" rather than "", so the result can always be parsed as an array, as
            // ToJsonResultDt does.
            if (dt == null)
                return "[]";
            return JsonConvert.SerializeObject(dt);
        }

        /// <summary>
        /// Only a connection name is passed here, unlike ToJsonResultSql, which also accepts a
        /// connection string.
        /// </summary>
        public string GetJsonStr(string sql, string connName = "")
        {
            return GetJsonStr(DbEntry.GetDataTable(sql, connName));
        }

        private JObject GetResultObj(bool isSuccess, string msg)
        {
            JObject obj = new JObject();
            obj["isSuccess"] = isSuccess;
            // A null msg is stored as "", so the msg key always holds a string.
            obj["msg"] = msg ?? "";
            // dataList is always present, as an empty array until a caller replaces it.
            obj["dataList"] = new JArray();
            return obj;
        }

        private void WriteJson(HttpContext context, JObject obj)
        {
            // Formatting.None writes the whole object on one line with no indentation.
            context.Response.Write(obj.ToString(Formatting.None));
        }
        #endregion

        #region 取值
        public string GetColumnVal(DataRow row, string columnName)
        {
            return UtilForDataTable.GetColumnVal(row, columnName);
        }

        public int GetColumnValInt(DataRow row, string columnName)
        {
            return UtilForDataTable.GetColumnValInt(row, columnName);
        }

        public double GetColumnValDouble(DataRow row, string columnName)
        {
            return UtilForDataTable.GetColumnValDouble(row, columnName);
        }

        public string GetParamVal(HttpContext context, string paramName)
        {
            return UtilForContext.GetParamVal(context, paramName);
        }

        public string GetParamVal(HttpContext context, JObject jsonObj, string paramName)
        {
            return UtilForContext.GetParamVal(context, jsonObj, paramName);
        }

        public Dictionary<string, string> GetRequestParams(HttpContext context)
        {
            return UtilForContext.GetRequestParams(context);
        }

        public Dictionary<string, string> GetRequestParams(JObject jsonObj)
        {
            return UtilForContext.GetRequestParams(jsonObj);
        }

        public int GetSumColumnValInt(DataTable dt, string columnName = "Count")
        {
            return UtilForDataTable.GetSumColumnValInt(dt, columnName);
        }

        public int GetSumColumnValInt(DataRow[] rows, string columnName = "Count")
        {
            return UtilForDataTable.GetSumColumnValInt(rows, columnName);
        }

        public double GetSumColumnValDouble(DataTable dt, string columnName = "Count")
        {
            return UtilForDataTable.GetSumColumnValDouble(dt, columnName);
        }

        public double GetSumColumnValDouble(DataRow[] rows, string columnName = "Count")
        {
            return UtilForDataTable.GetSumColumnValDouble(rows, columnName);
        }

        /// <summary>
        /// 获取符合指定过滤条件的数据的条数
        /// </summary>
        public int GetRowCountBy(DataTable dt, string filterStr)
        {
            return UtilForDataTable.GetRowCount(dt, filterStr);
        }

        /// <summary>
        /// The ref argument is only passed on to an out parameter, so whatever the caller's array
        /// held is replaced. Because it is ref, the caller must still assign it before the call.
        /// </summary>
        public int GetRowCountBy(DataTable dt, string filterStr, ref DataRow[] rows)
        {
            return UtilForDataTable.GetRowCount(dt, filterStr, out rows);
        }

        /// <summary>
        /// Same count as GetRowCountBy, returned as text, e.g. 4 becomes "4".
        /// </summary>
        public string GetRowCountStrBy(DataTable dt, string filterStr, out DataRow[] rows)
        {
            return UtilForDataTable.GetRowCount(dt, filterStr, out rows).ToString();
        }

        public string ToWhereStr(string str)
        {
            return UtilForString.ToWhereStr(str);
        }

        public string ToWhereStr(DataTable dt, string columnName, bool distinct)
        {
            return UtilForDataTable.ToWhereStr(dt, columnName, distinct);
        }

        public List<string> GetColumnValList(DataTable dt, string columnName, bool distinct)
        {
            return UtilForDataTable.GetColumnValList(dt, columnName, distinct);
        }

        public string GetColumnValJoin(DataTable dt, string columnName, bool distinct, string splitStr = ",")
        {
            return UtilForDataTable.GetColumnValJoin(dt, columnName, distinct, splitStr);
        }

        public string FormatMultiStr(string str, string splitStr = ",", bool startWithSplitStr = true, bool endWithSplitStr = true)
        {
            return UtilForString.FormatMultiStr(str, splitStr, startWithSplitStr, endWithSplitStr);
        }

        /// <summary>
        /// 默认连接池名称
        /// </summary>
        public string GetBaseDbName()
        {
            return DbEntry.GetConnName();
        }
        #endregion

        #region 拼装sql、执行sql
        public string GetInsertSQLByDic(Dictionary<string, string> dic, string tableName)
        {
            return DbEntry.GetInsertSQLByDic(dic, tableName);
        }

        public string GetUpdateSetStrByDic(Dictionary<string, string> dic)
        {
            return DbEntry.GetUpdateSetStrByDic(dic, true);
        }

        /// <summary>
        /// keyId为空则为insert语句，否则为按keyCol更新的update语句
        /// </summary>
        public string UpdateSql(Dictionary<string, string> dic, string tableName, string keyId, string keyCol = "keyId")
        {
            // An empty or null keyId means a new row: keyId "" builds an insert from dic, while
            // keyId "12" builds an update of the row whose keyCol column matches 12.
            if (string.IsNullOrEmpty(keyId))
                return GetInsertSQLByDic(dic, tableName);
            return DbEntry.GetUpdateSQLByDic(dic, tableName, keyCol, keyId, true);
        }

        /// <summary>
        /// 逻辑删除：isDelete='1'
        /// </summary>
        public string DeleteSql(string tableName, string keyId, string keyCol = "keyId")
        {
            // Uses the same update builder as UpdateSql with a one-entry dictionary, so the
            // statement changes only the isDelete column of the matching row.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("isDelete", "1");
            return DbEntry.GetUpdateSQLByDic(dic, tableName, keyCol, keyId, true);
        }

        /// <summary>
        /// These three methods are virtual so a subclass can redirect them. The base versions pass
        /// only the SQL, with no connection name or string.
        /// </summary>
        public virtual DataTable SearchBySql(string sql)
        {
            return DbEntry.GetDataTable(sql);
        }

        public virtual int ExecuteBySql(string sql)
        {
            return DbEntry.ExecuteNonQuery(sql);
        }

        public virtual int ExecuteScalarIntBySql(string sql)
        {
            return DbEntry.ExecuteScalarInt(sql);
        }
        #endregion
    }
}
