/*
 * Sends a POST with a text body to a URL and returns the response body as a string, or "" on any
 * failure. The body and the response share one encoding from GetEncodingBy: GBK when the given
 * name mentions GBK or GB2312, UTF-8 otherwise.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForHttpWebRequest
    {
        /// <summary>
        /// jsonStr
        /// </summary>
        public static string GetHtmlString(string url, string jsonStr = "", string encodeStr = "")
        {
            try
            {
                // 例如：https://www.baidu.com/l=1&m=1&k=1  拼接的参数就不要传递了jsonstr了 就传递""
                if (string.IsNullOrEmpty(url)) return "";
                if (string.IsNullOrEmpty(jsonStr)) jsonStr = "";

                // Every single quote becomes a double quote, including any inside values, so
                // {'a':1} is sent as {"a":1}.
                jsonStr = jsonStr.Replace("'", "\"");

                // This sets a process-wide value that also affects requests made later elsewhere
                // in the application.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                var cre = CredentialCache.DefaultNetworkCredentials;
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                // 180 000 ms, that is, three minutes.
                httpWebRequest.Timeout = 1000 * 180;
                httpWebRequest.KeepAlive = false;   //不使用长连接

                var encoding = GetEncodingBy(encodeStr);
                byte[] postData_byte = encoding.GetBytes(jsonStr);
                // ContentLength has to be set before GetRequestStream and must equal the number of
                // bytes written.
                httpWebRequest.ContentLength = postData_byte.Length; //前后的ContentLength要相同

                var outstream = httpWebRequest.GetRequestStream();
                outstream.Write(postData_byte, 0, postData_byte.Length);
                outstream.Close();

                var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                var responseStream = httpWebResponse.GetResponseStream();

                var streamReader = new StreamReader(responseStream, encoding);

                var responseString = streamReader.ReadToEnd();
                streamReader.Close();
                responseStream.Close();

                return responseString;
            }
            catch (Exception e)
            {
                // GetResponse throws WebException for error status codes too, so those also log
                // and return ""; an empty result covers both an empty body and a failure.
                UtilForLog.InsertWebLogWithName("UtilForHttpWebRequest GetHtmlString 请求异常", e.Message, "C");
                return "";
            }
        }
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
