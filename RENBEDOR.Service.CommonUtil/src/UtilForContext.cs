/*
 * Reads parameters sent by a client, either from the ASP.NET request collections or from a parsed
 * JSON object, and turns them into strings. Single-value lookups end in GetParamVal(object), so
 * null, empty, "null" and "undefined" all come back as an empty string, and the request and JSON
 * overloads also turn any exception into an empty string. The JSON lookup falls back to the
 * request when no JSON object is given. The two GetRequestParams overloads copy every parameter
 * into a dictionary and return an empty one if anything throws.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Web;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForContext
    {
        /// <summary>
        /// 获取前端提交的参数值
        /// </summary>
        /// <param name="context">ajax请求httpcontext</param>
        /// <param name="paramName">参数名</param>
        /// <returns>参数值</returns>
        public static string GetParamVal(HttpContext context, string paramName)
        {
            try
            {
                // An empty or null name returns "" before the request is touched.
                if (string.IsNullOrEmpty(paramName)) return "";
                #region 从request中获取参数值
                // The HttpRequest indexer searches the query string, form, cookies and server
                // variables in turn; a missing key gives null, which the next call maps to "", and
                // a null context throws into the catch below.
                object isEmpty = context.Request[paramName];
                return GetParamVal(isEmpty);
                #endregion
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 将参数对象转换为字符串（空、"null"、"undefined"均返回空字符串）
        /// </summary>
        /// <param name="obj">参数对象</param>
        /// <returns>参数值</returns>
        public static string GetParamVal(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            else
            {
                string isEmpty = obj.ToString();
                // These comparisons are case-sensitive, so "NULL" or "Undefined" are returned
                // unchanged; only the exact text forms of JavaScript's null and undefined are
                // blanked.
                if (string.IsNullOrEmpty(isEmpty) || isEmpty.Equals("null") || isEmpty.Equals("undefined"))
                {
                    return "";
                }
                return isEmpty;
            }
        }

        /// <summary>
        /// 获取前端提交的Json序列化对象参数值
        /// </summary>
        /// <param name="context">ajax请求httpcontext</param>
        /// <param name="jsonObj">第三方Json序列化对象参数</param>
        /// <param name="paramName">参数名</param>
        /// <returns>参数值</returns>
        public static string GetParamVal(HttpContext context, JObject jsonObj, string paramName)
        {
            try
            {
                // A null JSON object sends the lookup to the request collections instead.
                if (jsonObj == null) return GetParamVal(context, paramName); //从context 
                #region 从Json对象中获取参数值
                // A missing property gives null from the JObject indexer and so returns ""; a
                // nested object or array comes back as its JSON text through ToString.
                return GetParamVal(jsonObj[paramName]);
                #endregion
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 获请求参数序列化到字典中（Key全部转换为小写）
        /// </summary>
        /// <param name="context">请求对象</param>
        /// <returns>请求参数字典</returns>
        public static Dictionary<string, string> GetRequestParams(HttpContext context)
        {
            try
            {
                var _request = new Dictionary<string, string>();
                var request = context.Request;
                string key = "";
                string val = "";
                // Form keys go in first. Add throws on a lowercased key seen twice, for example
                // "Id" and "id", and the catch then returns an empty dictionary.
                foreach (string k in request.Form.AllKeys)
                {
                    key = k;
                    // The value is read through request[key], which checks the query string before
                    // the form. Keys are lowercased; values keep their case.
                    val = request[key];
                    _request.Add(key.ToLower(), val);
                }
                // A query key is added only when its lowercased name is not already present, so a
                // name sent in both places yields one entry.
                foreach (string k in request.QueryString.AllKeys)
                {
                    key = k;
                    val = request[key];
                    if (!_request.ContainsKey(key.ToLower()))
                        _request.Add(key.ToLower(), val);
                }
                return _request;
            }
            catch (Exception ex)
            {
                // Any failure discards the entries already collected.
                return new Dictionary<string, string>();
            }
        }
        
        /// <summary>
        /// 获取Json对象参数序列化到字典中
        /// </summary>
        /// <param name="jsonObj">Json序列化对象参数</param>
        /// <returns>请求参数字典</returns>
        public static Dictionary<string, string> GetRequestParams(JObject jsonObj)
        {
            try
            {
                var _request = new Dictionary<string, string>();
                if (jsonObj == null) return _request;
                // Unlike the request overload, names keep their case here; values go through
                // ToString, so a string is unquoted, a JSON null becomes "" and a nested object
                // becomes JSON text.
                var ro = jsonObj.Properties();
                foreach (var r in ro)
                {
                    _request.Add(r.Name.ToString(), r.Value.ToString());
                }
                return _request;
            }
            catch (Exception ex)
            {
                return new Dictionary<string, string>();
            }
        }
    }
}
