/*
 * Serves as the base ASP.NET HTTP handler for a JSON web API: it reads the request body, finds the
 * action name in the query/form or a JSON body, and calls a public method of the same name on the
 * concrete handler via reflection. Before dispatching, it can check a private token unless the
 * action is whitelisted. It also screens every parameter value with ParamIsValid. The overridable
 * CheckPrivateToken and GetWhiteFunctionList let subclasses opt into the token check. All result
 * writing and data helpers delegate to the BaseService instance from CreateInstance.
 */
using RENBEDOR.Service.Logic;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.CommonAshx;

namespace WebApi_Ashx
{
    /// <summary>
    /// 基本操作
    /// </summary>
    public class BaseHandler : IHttpHandler
    {
        /// <summary>
        /// 默认action的key
        /// </summary>
        public string defaultActionName = "action";
        /// <summary>
        /// 默认dataList的key
        /// </summary>
        public string defaultJsonName = "dataList";

        /// <summary>
        /// Runs the pipeline in a fixed order: set headers, read the body, resolve the action,
        /// check the token, validate parameters, then invoke. Each rejection writes a failure JSON
        /// and returns before the next step, so the action method runs only if every earlier check
        /// passes.
        /// </summary>
        public virtual void ProcessRequest(HttpContext context)
        {
            try
            {
                // These headers are set before any output, so every response, failures included,
                // goes out as uncached JSON.
                context.Response.ContentType = "application/json";
                context.Response.Buffer = true;
                // An absolute expiry one day before now makes caches treat the response as already
                // stale.
                context.Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
                // 清理缓存，强制刷新  
                context.Response.AddHeader("pragma", "no-cache");
                // The raw header is added empty and then CacheControl is set to "no-cache".
                context.Response.AddHeader("cache-control", "");
                context.Response.CacheControl = "no-cache";
                // 接收传递的数据
                Stream stream = System.Web.HttpContext.Current.Request.InputStream;
                // The buffer is sized from the stream length and filled by one Read call; an empty
                // body gives an empty string.
                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, (int)stream.Length);
                String requestData = System.Text.Encoding.UTF8.GetString(buffer);
                //获取请求的函数名称
                string functionName = System.Web.HttpContext.Current.Request[defaultActionName];
                bool isJson = false;
                if (requestData != null)
                {
                    // Text is treated as JSON only if it starts with "{", ends with "}" and
                    // contains ":". For example, {"action":"GetList"} qualifies, while
                    // action=GetList stays form data and reqJson stays null.
                    if (!string.IsNullOrEmpty(requestData) && requestData.StartsWith("{") && requestData.EndsWith("}") && requestData.Contains(":"))
                    {
                        isJson = true;
                    }
                }
                //请求数据的json对象
                JObject reqJson = null;
                if (isJson)
                {
                    // Malformed text that still passes the shape test makes Parse throw, and the
                    // catch below reports it as the generic execution failure.
                    reqJson = JObject.Parse(requestData);
                    //如果函数名称为空,则从json对象中获取
                    if (string.IsNullOrEmpty(functionName))
                    {
                        // The query or form action takes priority over the JSON one. If the JSON
                        // has no such key, the indexer yields null and ToString throws, which also
                        // ends in the generic failure.
                        functionName = reqJson[defaultActionName].ToString();
                    }
                }
                if (string.IsNullOrEmpty(functionName))
                {
                    this.ToJsonResultFail(context, "未指定接口函数名称");
                    return;
                }
                // 用户telphone+adminFlag+token校验,反向,默认进行私有token的校验(登录的接口则需要排除进行私有token验证)
                bool checkprivatetoken = CheckPrivateToken();
                // The token step is skipped entirely unless a subclass overrides CheckPrivateToken
                // to return true.
                if (checkprivatetoken == true)
                {
                    List<string> whitelist = GetWhiteFunctionList();

                    // A null or empty whitelist is normalised to an empty list, so every action
                    // then needs a token.
                    if (whitelist == null || whitelist.Count == 0)
                        whitelist = new List<string>();

                    if (!whitelist.Contains(functionName))
                    {
                        // The token is looked up through the overload that can also read the
                        // parsed JSON body, which may be null for form requests.
                        string tokenVal = GetParamVal(context, reqJson, "privateToken");

                        if (string.IsNullOrEmpty(tokenVal))
                        {
                            this.ToJsonResultFail(context, "未找到token值");
                            return;
                        }

                        string tokenAddUserName = RENBEDOR.Service.CommonUtil.UtilForSZ.DecryptTo64(tokenVal, "");

                        // The decrypted token must equal a fixed literal exactly; any other value,
                        // or an exception from decryption, stops the request.
                        if (!tokenAddUserName.Equals("demouser"))
                        {
                            this.ToJsonResultFail(context, "token值无效");
                            return;
                        }
                    }
                }
                Dictionary<string, string> dic;
                // Parameters come from the JSON object when the body was JSON, otherwise from the
                // HTTP request, so the same validation covers both forms.
                if (isJson)
                {
                    dic = GetRequestParams(reqJson);
                }
                else
                {
                    dic = GetRequestParams(context);
                }
                //基本参数(任意参数值) 数据库操作因素检测
                if (dic != null && dic.Count > 0)
                {
                    bool bl = true;
                    foreach (KeyValuePair<string, string> kv in dic)
                    {
                        // The action value is exempt from screening. The first value that fails
                        // ParamIsValid is echoed back in the failure message, and no later values
                        // are checked.
                        if (!kv.Key.Equals(defaultActionName))
                        {
                            bl = this.ParamIsValid(kv.Value);
                            if (!bl)
                            {
                                this.ToJsonResultFail(context, "[ " + kv.Value + " ]包含有非法字符");
                                return;
                            }
                        }
                    }
                }
                //获取当前类实例的Type
                Type type = this.GetType();
                //在获取type类型下的所有方法中，获取特定方法名称为functionName的方法
                MethodInfo method = type.GetMethod(functionName);
                // GetMethod matches public methods by exact, case-sensitive name; a name shared by
                // overloads throws AmbiguousMatchException and lands in the catch. A one-parameter
                // method receives only the context, and any other receives the context and
                // reqJson, which is null for non-JSON bodies.
                if (method == null)
                {
                    this.ToJsonResultFail(context, "未找到[ " + functionName + " ]接口函数");
                    return;
                }
                //执行该方法
                method.Invoke(this, method.GetParameters().Length == 1 ? new object[] { context } : new object[] { context, reqJson });
            }
            catch (Exception)
            {
                // Exceptions raised inside the invoked action arrive wrapped in
                // TargetInvocationException and are caught here, so the client only ever sees this
                // fixed message.
                this.ToJsonResultFail(context, "数据接口执行异常");
            }
        }

        /// <summary>
        /// 是否需要进行私有token的校验
        /// </summary>
        public virtual bool CheckPrivateToken()
        {
            // Returns false, so the token check is off by default.
            return false;
        }

        /// <summary>
        /// 获取无私有token校验白名单函数
        /// </summary>
        /// <returns></returns>
        public virtual List<string> GetWhiteFunctionList()
        {
            // Lists the action names that skip the token check; the base list is empty.
            return new List<string>();
        }

        #region 输出到json通用
        /// <summary>
        /// 成功时返回
        /// </summary>
        /// <param name="context"></param>
        public void ToJsonResultOk(HttpContext context)
        {
            // Each helper in this region forwards its arguments unchanged to the object from
            // BaseService.CreateInstance and returns that result, so output format and data access
            // behaviour are defined there.
            BaseService.CreateInstance().ToJsonResultOk(context);
        }
        /// <summary>
        /// 成功时返回
        /// </summary>
        /// <param name="context"></param>
        /// <param name="msg"></param>
        public void ToJsonResultOk(HttpContext context, string msg)
        {
            BaseService.CreateInstance().ToJsonResultOk(context, msg);
        }
        /// <summary>
        /// 失败时返回
        /// </summary>
        /// <param name="context"></param>
        public void ToJsonResultFail(HttpContext context)
        {
            BaseService.CreateInstance().ToJsonResultFail(context);
        }
        /// <summary>
        /// 失败时返回
        /// </summary>
        /// <param name="context"></param>
        /// <param name="msg"></param>
        public void ToJsonResultFail(HttpContext context, string msg)
        {
            BaseService.CreateInstance().ToJsonResultFail(context, msg);
        }

        public void ToJsonResult(HttpContext context, bool isSuccess)
        {
            BaseService.CreateInstance().ToJsonResult(context, isSuccess);
        }

        public void ToJsonResult(HttpContext context, bool isSuccess, string msg)
        {
            BaseService.CreateInstance().ToJsonResult(context, isSuccess, msg);
        }

        public void ToJsonResultDic(HttpContext context, Dictionary<string, string> dicArray = null, Dictionary<string, string> dicStr = null, Dictionary<string, string> dicObject = null)
        {
            BaseService.CreateInstance().ToJsonResultDic(context, dicArray, dicStr, dicObject);
        }
        public void ToJsonResultInt(HttpContext context, int result)
        {
            BaseService.CreateInstance().ToJsonResultInt(context, result);
        }
        public void ToJsonResultSql(HttpContext context, string sql, string connName = "", string connString = "")
        {
            BaseService.CreateInstance().ToJsonResultSql(context, sql, connName, connString);
        }
        public void ToJsonResultSqlNoQuery(HttpContext context, string sql, string connName = "", string connString = "")
        {
            BaseService.CreateInstance().ToJsonResultSqlNoQuery(context, sql, connName, connString);
        }
        public void ToJsonResultDt(HttpContext context, DataTable dt)
        {
            BaseService.CreateInstance().ToJsonResultDt(context, dt);
        }
        public string GetJsonStr(string sql, string connName = "")
        {
            return BaseService.CreateInstance().GetJsonStr(sql, connName);
        }
        public string GetJsonStr(DataTable dt)
        {
            return BaseService.CreateInstance().GetJsonStr(dt);
        }
        public string GetColumnVal(DataRow row, string columnName)
        {
            return BaseService.CreateInstance().GetColumnVal(row, columnName);
        }
        public int GetColumnValInt(DataRow row, string columnName)
        {
            return BaseService.CreateInstance().GetColumnValInt(row, columnName);
        }
        public double GetColumnValDouble(DataRow row, string columnName)
        {
            return BaseService.CreateInstance().GetColumnValDouble(row, columnName);
        }
        /// <summary>
        /// 从HTTP请求获取参数值
        /// </summary>
        /// <param name="context"></param>
        /// <param name="paramName"></param>
        /// <returns></returns>
        public string GetParamVal(HttpContext context, string paramName)
        {
            return BaseService.CreateInstance().GetParamVal(context, paramName);
        }

        /// <summary>
        /// This overload takes the parsed JSON body as well as the context, and ProcessRequest uses
        /// it to find the private token in either source.
        /// </summary>
        public string GetParamVal(HttpContext context, JObject jsonObj, string paramName)
        {
            return BaseService.CreateInstance().GetParamVal(context, jsonObj, paramName);
        }
        /// <summary>
        /// 获取Sum(Count)结果
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public int GetSumColumnValInt(DataTable dt, string columnName = "Count")
        {
            return BaseService.CreateInstance().GetSumColumnValInt(dt, columnName);
        }
        public int GetSumColumnValInt(DataRow[] rows, string columnName = "Count")
        {
            return BaseService.CreateInstance().GetSumColumnValInt(rows, columnName);
        }
        /// <summary>
        /// 获取Sum(Count)结果
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public double GetSumColumnValDouble(DataTable dt, string columnName = "Count")
        {
            return BaseService.CreateInstance().GetSumColumnValDouble(dt, columnName);
        }
        public double GetSumColumnValDouble(DataRow[] rows, string columnName = "Count")
        {
            return BaseService.CreateInstance().GetSumColumnValDouble(rows, columnName);
        }
        /// <summary>
        /// 获取符合指定过滤条件的数据的条数
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filterStr"></param>
        /// <returns></returns>
        public int GetRowCountBy(System.Data.DataTable dt, string filterStr)
        {
            return BaseService.CreateInstance().GetRowCountBy(dt, filterStr);
        }
        public int GetRowCountBy(System.Data.DataTable dt, string filterStr, ref System.Data.DataRow[] rows)
        {
            return BaseService.CreateInstance().GetRowCountBy(dt, filterStr, ref rows);
        }
        public string GetRowCountStrBy(System.Data.DataTable dt, string filterStr, out System.Data.DataRow[] rows)
        {
            return BaseService.CreateInstance().GetRowCountStrBy(dt, filterStr, out rows);
        }
        /// <summary>
        /// Builds the parameter dictionary from the HTTP request and is used when the body was not
        /// recognised as JSON.
        /// </summary>
        public Dictionary<string, string> GetRequestParams(HttpContext context)
        {
            return BaseService.CreateInstance().GetRequestParams(context);
        }
        /// <summary>
        /// Builds the parameter dictionary from the parsed JSON body; ProcessRequest screens every
        /// entry except the action key.
        /// </summary>
        public Dictionary<string, string> GetRequestParams(JObject jsonObj)
        {
            return BaseService.CreateInstance().GetRequestParams(jsonObj);
        }
        /// <summary>
        /// 获取生成的Insert的sql语句
        /// </summary>
        /// <param name="dic">传入的参数集合</param>
        /// <param name="tableName">数据库表名</param>
        /// <returns>Insert的sql语句</returns>
        public string GetInsertSQLByDic(Dictionary<string, string> dic, string tableName)
        {
            return BaseService.CreateInstance().GetInsertSQLByDic(dic, tableName);
        }
        /// <summary>
        /// 获取生成的Update的更新列部分
        /// </summary>
        /// <param name="dic">传入的参数集合</param>
        /// <returns>Update的SetStr</returns>
        public string GetUpdateSetStrByDic(Dictionary<string, string> dic)
        {
            return BaseService.CreateInstance().GetUpdateSetStrByDic(dic);
        }
        /// <summary>
        /// 格式化多参数里面的id值参数,用于多条件查询where in ('...')
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string ToWhereStr(string str)
        {
            return BaseService.CreateInstance().ToWhereStr(str);
        }
        /// <summary>
        /// 格式化多参数里面的id值参数,用于多条件查询where in ('...')
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="columnName"></param>
        /// <param name="distinct"></param>
        /// <returns></returns>
        public string ToWhereStr(DataTable dt, string columnName, bool distinct)
        {
            return BaseService.CreateInstance().ToWhereStr(dt, columnName, distinct);
        }
        public List<string> GetColumnValList(DataTable dt, string columnName, bool distinct)
        {
            return BaseService.CreateInstance().GetColumnValList(dt, columnName, distinct);
        }
        public string GetColumnValJoin(DataTable dt, string columnName, bool distinct, string splitStr = ",")
        {
            return BaseService.CreateInstance().GetColumnValJoin(dt, columnName, distinct, splitStr);
        }
        public string FormatMultiStr(string str, string splitStr = ",", bool startWithSplitStr = true, bool endWithSplitStr = true)
        {
            return BaseService.CreateInstance().FormatMultiStr(str, splitStr, startWithSplitStr, endWithSplitStr);
        }
        public string GetBaseDbName()
        {
            return BaseService.CreateInstance().GetBaseDbName();
        }
        #endregion
        /// <summary>
        /// 参数是否包含数据库打点
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public bool ParamIsValid(string inputData)
        {

            // Null or empty values pass, so an absent optional parameter is never rejected.
            if (string.IsNullOrEmpty(inputData))
                return true;

            // Any double hyphen is rejected outright, before either pattern runs, even inside
            // otherwise harmless text.
            if (inputData.Contains("--")) return false;

            // Matches on lowercased text, and each alternative must end at a word boundary. So
            // "from" or "select" alone fails, while "selection" and "timetable" pass. Alternatives
            // written with a leading space, such as " and", " or", " desc", match only after a
            // space: "x or y" fails, but "by order" passes because "or" is followed by a letter.
            bool bl = Regex.IsMatch(inputData.ToLower(), @"(\bresponse|\bgroup_concat|\bcmd|\bsysdate|\bxor|\bdeclare|\bdb_name|\bchar| and| or|\btruncate| asc| desc|\bdrop |\btable|\bfrom|\bcreate|\bdatabase|\bselect|\binsert|\bupdate|\bdelete|\bunion|\binto|\bload_file|\boutfile)\b");
            if (bl) return false;

            // This pattern targets markup and statement shapes: script or img tags, style
            // expressions, entity-encoded attributes, comment blocks, and keyword pairs such as
            // UNION…SELECT or INSERT INTO…VALUES.
            string pattern = @"<[^>]+?style=[\w]+?:expression\(|\b(alert|confirm|prompt)\b|^\+/v(8|9)|<[^>]*?=[^>]*?&#[^>]*?>|\b(and|or)\b.{1,6}?(=|>|<|\bin\b|\blike\b)|/\*.+?\*/|<\s*script\b|<\s*img\b|\bEXEC\b|UNION.+?SELECT|UPDATE.+?SET|INSERT\s+INTO.+?VALUES|(SELECT|DELETE).+?FROM|(CREATE|ALTER|DROP|TRUNCATE)\s+(TABLE|DATABASE)";

            // This pattern runs on the original casing, so its uppercase keyword alternatives
            // match only uppercase text. The lowercase forms of most of those keywords are already
            // caught by the first pattern.
            bool bl2 = Regex.IsMatch(inputData, pattern);

            if (bl2) return false;

            return true;
        }
        public bool IsReusable
        {
            get
            {
                // Returning false tells ASP.NET not to reuse this instance, so each request gets
                // its own handler and its own copy of the public key-name fields.
                return false;
            }
        }
    }
}
