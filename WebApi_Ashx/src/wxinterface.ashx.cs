/*
 * Serves as the WeChat official-account callback endpoint. A GET is answered with its echoStr
 * value only when a SHA1 signature over the configured token, timestamp and nonce matches. A POST
 * body is logged, and a subscribe event makes the handler send the new follower a mini-program
 * card through the custom message API, using an access token read from the database. Every POST
 * gets the plain-text success reply whatever happens during handling.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Security;
using RENBEDOR.Service.CommonAshx;
using Newtonsoft.Json;
using System.Configuration;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.GalnoVia;
using System.Data;
using System.Web.UI;

namespace WebApi_Ashx
{
	/// <summary>
	/// Newtonsoft.Json serializes the property names as written, so these lowercase names become
	/// the JSON keys the send API receives, and Miniprogrampage is nested under miniprogrampage.
	/// </summary>
	public class sendminicardmsg
	{
		public string touser { get; set; }
		public string msgtype { get; set; }
		public Miniprogrampage miniprogrampage { get; set; }
	}

	public class Miniprogrampage
	{
		public string appid { get; set; }
		public string pagepath { get; set; }//pages/tab/index 跳转小程序需添加的链接参数，用于打开后使用JS方式获取公众号openid等信息
		public string title { get; set; }
		public string thumb_media_id { get; set; }
		public bool emphasis_first_item { get; set; }
	}

	/// <summary>
	/// wxinterface 的摘要说明
	/// </summary>
	public class wxinterface : System.Web.IHttpHandler
	{
		/// <summary>
		/// 微信公众号配置AppID
		/// </summary>
		private string strwxgzhappid = System.Configuration.ConfigurationManager.AppSettings["wxgzhappid"];

		/// <summary>
		/// 微信公众号配置AppSecret
		/// </summary>
		private string strwxgzhsecret = System.Configuration.ConfigurationManager.AppSettings["wxgzhsecret"];

		/// <summary>
		/// 微信公众号配置Token
		/// </summary>
		private string strwxgzhToken = System.Configuration.ConfigurationManager.AppSettings["wxgzhToken"];

		/// <summary>
		/// 微信公众号配置消息缩略图mediaid
		/// </summary>
		private string strwxgzhmediaid = System.Configuration.ConfigurationManager.AppSettings["wxgzhmediaid"];

		/// <summary>
		/// 微信公众号配置消息标题
		/// </summary>
		private string strmessagetitle = System.Configuration.ConfigurationManager.AppSettings["messagetitle"];

		/// <summary>
		/// 微信公众号绑定小程序AppId
		/// </summary>
		private string strMiniProgramAppId= System.Configuration.ConfigurationManager.AppSettings["MiniProgramAppId"];

		/// <summary>
		/// 微信公众号基础接口需要的Accesstoken值
		/// </summary>
		private string strwxgzhaccesstoken = null;

		private string strdbconstring;
        
			
		public void ProcessRequest(HttpContext context) 
		{
			// Only GET and POST are handled, and any other method gets an empty response.
			if (context.Request.HttpMethod == "GET")
			{
				//验证请求是否来自微信 
				if (Validate(context))
				{
					//响应GET请求 微信验证用
					context.Response.ContentType = "text/plain";
					context.Response.Write(HandleGet(context));
					context.Response.Flush();
				}
				else
				{
					//非微信验证请求
					context.Response.ContentType = "text/plain";
					// A failed check still returns an empty text/plain response rather than an
					// error status.
					context.Response.Flush();
				}
			}
			//微信服务器推送过来的消息，进行处理（如果需要回复，则进行相应的处理，需要返回符合要求的xml消息）
			else if (context.Request.HttpMethod == "POST")
			{
				// HandlePost catches its own exceptions, so success is written even when parsing
				// or sending fails.
				HandlePost(context);
				//XML回复必须设置ContentType="text/plain"
				context.Response.ContentType = "text/plain";
				context.Response.Write("success");
				context.Response.Flush();
			}
		}
private bool Validate(HttpContext context)
		{
			try
			{
				//随机数 
				string echoStr = context.Request.QueryString["echoStr"];
				//微信加密签名 
				string signature = context.Request.QueryString["signature"];
				//时间戳 
				string timestamp = context.Request.QueryString["timestamp"];
				//随机字符串 
				string nonce = context.Request.QueryString["nonce"];
				basefunction.WriteLog("HandleGetMsg.log", " echoStr：" + echoStr + "\r\n signature：" + signature + "\r\n timestamp：" + timestamp + "\r\n nonce：" + nonce);
				
				// The echo is accepted only when the signature matches and echoStr is non-empty.
				// An exception while reading or hashing counts as a failed check.
				if (CheckSignature(signature, strwxgzhToken, timestamp, nonce) && !string.IsNullOrEmpty(echoStr))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception)
			{
				//请求不是微信而是业务请求,返回false
				return false;
			}
		}
		   
		private string HandleGet(HttpContext context)
		{
			return context.Request.QueryString["echoStr"];
		}

		public static bool CheckSignature(string signature, string token, string timestamp, string nonce)
		{
		  // For example, token t, timestamp 1 and nonce n sort to 1, n, t and join as 1nt, which
		  // is then hashed and compared with signature.
		  string[] ArrTmp = { token, timestamp, nonce };
		  Array.Sort(ArrTmp);     //字典排序 
		  string tmpStr = string.Join("", ArrTmp);
		  tmpStr = GetHashCode(tmpStr, "SHA1");
		  // The hash helper returns uppercase hex, so the value is lowercased to match the
		  // lowercase hex signature.
		  tmpStr = tmpStr.ToLower();
		  if (tmpStr == signature)
		  {
			return true;
		  }
		  else
		  {
			return false;
		  }
		}

		public static string GetHashCode(string str, string type)
		{
		  return FormsAuthentication.HashPasswordForStoringInConfigFile(str, type);
		}


		/// <summary>
		/// 根据推送的消息返回相应的处理结果
		/// </summary>
		/// <param name="context"></param>
		private void  HandlePost(HttpContext context)
		{           
			//发送关注事件通知
			try
			{                
				//接收传递的数据
				Stream stream = System.Web.HttpContext.Current.Request.InputStream;
				// Reads the whole body into a buffer sized from the stream length and decodes it
				// as UTF-8.
				byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, (int)stream.Length);
				String str = Encoding.UTF8.GetString(buffer);
				basefunction.WriteLog("wxreceivemsg.log", "收到推送消息：" + str);
				
				// Only pushes that carry an Event element are parsed, and other messages are only
				// logged.
				if(str.Contains("<Event>"))
				{
					// Strips the CDATA markers so that each field reads back from XMLData as plain
					// text.
					str = str.Replace("<![CDATA[", "").Replace("]]>", "");
					XMLData xmldata = XMLData.ReadXml(str, "xml");
					string fromuser = xmldata["FromUserName"].ToString();
					string touser = xmldata["ToUserName"].ToString(); 
					string eventvalue = xmldata["Event"].ToString().ToLower(); 
					//关注事件监听
					if (eventvalue == "subscribe") 
					{
						// The follower's openid is FromUserName. It is passed as the second
						// argument, which SendMiniProgramCard uses as the recipient, and again as
						// the openid put into the page path.
						string openid = fromuser;
						SendMiniProgramCard(touser, fromuser, openid);
					}
				}
			}
			catch(Exception e)
			{
				basefunction.WriteLog("HandlePostmsgError.log", "错误：" + e.Message);  
			}
		}

		/// <summary>
		/// 关注公众号成功后下发小程序推送消息
		/// </summary>
		/// <param name="fromUserName"></param>
		/// <param name="toUserName"></param>
		/// <param name="openId"></param>
		private void SendMiniProgramCard(string fromUserName,string toUserName,string openId )
		{
			//获取access_token
			string strAccessToken = GetAccessToken(strwxgzhappid, strwxgzhsecret);
			Miniprogrampage miniprogrampage = new Miniprogrampage();
			miniprogrampage.appid = strMiniProgramAppId;
			// The URL-encoded openid goes into the page query, e.g.
			// pages/tab/index?gzhopenid=<openid>, so the opened page can read it.
			miniprogrampage.pagepath = "pages/tab/index?gzhopenid=" + HttpUtility.UrlEncode(openId);
			miniprogrampage.title = strmessagetitle;
			miniprogrampage.thumb_media_id = strwxgzhmediaid; //绑定小程序的公众号下面,小程序的封面图及LOGO上传源自这个媒体库,所以这个媒体库ID自行去小程序后台的第二步创建图片链接市复制到配置文件,有效期30天
			miniprogrampage.emphasis_first_item = true;
			sendminicardmsg array = new sendminicardmsg();
			array.miniprogrampage = miniprogrampage;
			array.msgtype = "miniprogrampage";
			array.touser = toUserName;
			string postData = JsonConvert.SerializeObject(array);
			//调用微公众号客服推送接口
			string sendUrl = RENBEDOR.Service.WeiXin.GongZhongHaoStatic.weiXinApiUrl + "/cgi-bin/message/custom/send";
			string url = sendUrl + "?access_token=" + strAccessToken;
			// The API reply is only logged, and a failed send is neither retried nor reported.
			string result = basefunction.RequestPostJson(url, postData, new System.Net.CookieContainer(), "", "");
			basefunction.WriteLog("wxsenminicard.log", "调用地址：" + sendUrl + "\r\n传值信息：" + postData + "\r\n返回信息：" + result);
		}

		private string GetAccessToken(string AppId, string AppSecret)
        {
			string strAccessToken = "";
			// Uses the token column of the first row returned. With no rows, an empty token is put
			// into the send URL.
			string strsql = "select token from GongZhongHaoToken";
			DataTable dt = DbHelper.GetDataTable(strsql, "", "");
			if (dt.Rows.Count>0)
            {
				strAccessToken = dt.Rows[0][0].ToString();
            }
			return strAccessToken;
        }

		public bool IsReusable
		{
			get
			{
				// Returning false makes ASP.NET use a new handler instance for each request, so
				// the instance fields are not shared between requests.
				return false;
			}
		}
	}
}
