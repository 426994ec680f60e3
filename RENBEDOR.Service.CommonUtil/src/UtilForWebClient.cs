/*
 * Sends HTTP requests through WebClient: a GET by DownloadData, and POSTs with a JSON body or a
 * form-encoded body, each returning the response text or "" on failure. All three set the TLS
 * protocols process-wide, use the default network credentials, add caller headers after their own,
 * and decode the response with the encoding GetEncodingBy picks from encodeStr. POST bodies are
 * encoded as UTF-8 whatever encodeStr says.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForWebClient
    {
        /// <summary>
        /// 没有参数 或者 有参数在url ? 后代
        /// encodeStr 如果是没有(GBK,GB2312,gbk,gb2312) 则为UTF8编码
        /// </summary>
        public static string GetHtmlString(string url, Dictionary<string,string> headerDic = null, string encodeStr = "")
        {
            try
            {
                // An empty url returns "" before any setting is changed or any request is sent.
                if (string.IsNullOrEmpty(url)) return "";

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                WebClient webClient = new WebClient();

                // DownloadData returns raw bytes, so this encoding takes effect only through the
                // explicit GetString below.
                webClient.Encoding = GetEncodingBy(encodeStr);
                webClient.Credentials = CredentialCache.DefaultNetworkCredentials;

                if (headerDic != null && headerDic.Count > 0)
                {
                    //【1】请求头加入数据
                    foreach (var item in headerDic)
                    {
                        // WebHeaderCollection.Add appends to a header that is already present
                        // instead of replacing it.
                        webClient.Headers.Add(item.Key, item.Value);
                    }
                }

                //【3】发送请求并获取返回的数据
                byte[] postData = webClient.DownloadData(url);
                // The response is decoded with the encoding chosen from encodeStr.
                string responseString = webClient.Encoding.GetString(postData);

                return responseString;
            }
            catch (System.Exception e)
            {
                UtilForLog.InsertWebLogWithName("UtilForWebClient GetHtmlString 请求异常", e.Message, "C");
                return "";
            }
        }
        #region GetHtmlStringWithJson
        /// <summary>
        /// postData ： application/json
        /// </summary>
        public static string GetHtmlStringWithJson(string url, string jsonStr = "", Dictionary<string, string> headerDic = null, string encodeStr = "")
        {
            try
            {
                if (string.IsNullOrEmpty(url)) return "";
                if (string.IsNullOrEmpty(jsonStr)) jsonStr = "";

                // Single quotes turn into double quotes throughout the body, including inside
                // values.
                jsonStr = jsonStr.Replace("'", "\"");

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                // The body is UTF-8 even when encodeStr asks for GBK; only the decoding of the
                // response follows encodeStr.
                byte[] bytes = Encoding.UTF8.GetBytes(jsonStr);

                WebClient webClient = new WebClient();

                webClient.Encoding = GetEncodingBy(encodeStr);

                webClient.Credentials = CredentialCache.DefaultNetworkCredentials; // 默认证书
                //【1】请求头加入数据
                webClient.Headers.Add("Content-Type", "application/json"); //application/json

                // This adds a header literally named ContentLength; WebClient sets the actual
                // Content-Length from the byte array it uploads.
                webClient.Headers.Add("ContentLength", bytes.Length.ToString());

                // Caller headers come after the fixed ones, so a Content-Type in headerDic is
                // added to the one already set rather than taking its place.
                if (headerDic != null && headerDic.Count > 0)
                {
                    //【1】请求头加入数据
                    foreach (var item in headerDic)
                    {
                        webClient.Headers.Add(item.Key, item.Value);
                    }
                }

                //【3】发送请求并获取返回的数据
                byte[] postData = webClient.UploadData(url, "POST", bytes);
                string responseString = webClient.Encoding.GetString(postData);

                return responseString;
            }
            catch (System.Exception e)
            {
                UtilForLog.InsertWebLogWithName("UtilForWebClient GetHtmlString 请求异常", e.Message, "C");
                return "";
            }
        }

        /// <summary>
        /// 通过WebClient post 获取返回的数据 -- 表单数据
        /// postData ： application/x-www-form-urlencoded
        /// </summary>
        public static string GetHtmlStringWithFormData(string url, Dictionary<string, string> dataDic, Dictionary<string, string> headerDic = null, string encodeStr = "")
        {
            try
            {
                if (string.IsNullOrEmpty(url)) return "";
                // An empty form returns "" without sending anything.
                if (dataDic == null || dataDic.Count == 0) return "";

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                
                //【1】字典转为 & 拼接的字符串
                var postDataStr = new StringBuilder();
                var i = 0;
                // Pairs are joined with & in dictionary enumeration order, so {a: "x y", b: "1&2"}
                // becomes a=x+y&b=1%262.
                foreach (var item in dataDic)
                {
                    if (i > 0)
                    {
                        postDataStr.Append("&");
                    }
                    // Keys are joined as they are; values are URL-encoded.
                    postDataStr.Append(item.Key + "=" + WebUtility.UrlEncode(item.Value));
                    i = i + 1;
                }

                var bytes = Encoding.UTF8.GetBytes(postDataStr.ToString());

                WebClient webClient = new WebClient();

                webClient.Encoding = GetEncodingBy(encodeStr);
                webClient.Credentials = CredentialCache.DefaultNetworkCredentials;
                //【1】请求头加入数据
                webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                webClient.Headers.Add("ContentLength", bytes.Length.ToString());
                if (headerDic != null && headerDic.Count > 0)
                {
                    //【1】请求头加入数据
                    foreach (var item in headerDic)
                    {
                        webClient.Headers.Add(item.Key, item.Value);
                    }
                }

                //【3】发送请求并获取返回的数据
                byte[] postData = webClient.UploadData(url, "POST", bytes);
                string responseString = webClient.Encoding.GetString(postData);

                return responseString;
            }
            catch (System.Exception e)
            {
                // All three methods log under the same title, so the entry does not show which one
                // failed.
                UtilForLog.InsertWebLogWithName("UtilForWebClient GetHtmlString 请求异常", e.Message, "C");
                return "";
            }
        }
        #endregion

        /// <summary>
        /// GBK is chosen when encodeStr contains GBK or GB2312 in any letter case; anything else,
        /// including empty, gives UTF-8.
        /// </summary>
        private static Encoding GetEncodingBy(string encodeStr = "")
        {
            Encoding encoding = Encoding.UTF8;
            if (!string.IsNullOrEmpty(encodeStr))
            {
                var encodingStr = encodeStr.ToUpper();
                if (encodingStr.Contains("GBK") || encodingStr.Contains("GB2312")) encoding = Encoding.GetEncoding("gbk");
            }
            return encoding;
        }
    }
}
