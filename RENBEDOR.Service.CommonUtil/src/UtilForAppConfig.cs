/*
 * Reads application configuration: appSettings values and connection strings through
 * ConfigurationManager, plus "add" elements from an XmlDocument the caller has loaded. Every
 * method catches exceptions and falls back to a default, an empty string or an empty dictionary,
 * so a missing or unreadable setting does not throw to the caller. CheckAppSettingBy and
 * GetAppSettings both read values through GetAppSettingVal, so its trimming and defaulting apply
 * to them too.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 获取配置文件 XML App.config
    ///     配置文件所在路径的获取
    ///       string configFile = AppDomain.CurrentDomain.BaseDirectory+"App.config";
    ///       如果是在Web中的话，专门使用Web.config来保存配置信息。
    /// </summary>
    public static class UtilForAppConfig
    {
        #region GetAppSettings
        /// <summary>
        /// appSettings 下的配置  【如果在web中获取 是在Web.config中的配置 Key Value】
        /// </summary>
        public static string GetAppSettingVal(string key, string defaultVal="")
        {
            try
            {
                var obj = ConfigurationManager.AppSettings[key];
                return UtilForString.ToStringTrim(obj, defaultVal);
            }
            catch (Exception)
            {
                return defaultVal;
            }
        }

        public static bool CheckAppSettingBy(string key, bool defaultVal = false)
        {
            string val = GetAppSettingVal(key, "");
            // An absent or empty setting returns defaultVal; once a value is set, defaultVal plays
            // no part.
            if (string.IsNullOrEmpty(val)) return defaultVal;

            // ToUpper makes the match case-insensitive, so "y", "Yes" and "是" are true, while any
            // other non-empty text, such as "true" or "1", is false.
            string v = val.ToUpper();
            if (v.Equals("Y") || v.Equals("YES") || v.Equals("是")) return true;
            return false;
        }

        #region Connection
        /// <summary>
        ///【connectionStrings】 下的配置【如果在web中获取 是在Web.config中的配置 name=Key connectionString=value】
        /// </summary>
        public static string GetConnectionVal(string key)
        {
            try
            {
                // The indexer returns a ConnectionStringSettings object, or null when the name is
                // absent, and that object is what goes to ToStringTrim, not its ConnectionString
                // property.
                var obj = ConfigurationManager.ConnectionStrings[key];
                return UtilForString.ToStringTrim(obj, "");
            }
            catch (Exception)
            {
                return "";
            }
        }
        #endregion

        /// <summary>
        /// 当配置为<appSettings /> 没有任何内容时
        /// </summary>
        public static Dictionary<string, string> GetAppSettings()
        {
            try
            {
                var key = string.Empty;
                var val = string.Empty;

                var dic = new Dictionary<string, string>();
                // Each key is read back through GetAppSettingVal; if any step throws, everything
                // read so far is dropped and an empty dictionary is returned.
                var appSettings = ConfigurationManager.AppSettings.Keys;
                for (int i = 0; i < appSettings.Count; i++)
                {
                    key = appSettings[i];
                    val = GetAppSettingVal(key);
                    dic.Add(key, val);
                }
                return dic;
            }
            catch (Exception)
            {
                return new Dictionary<string, string>();
            }
        }

        public static string GetValInXml(XmlDocument doc, string key, string defaultVal = "")
        {
            try
            {
                // All "add" elements anywhere in the document are scanned, not just those under
                // appSettings, and the first whose key attribute equals key exactly
                // (case-sensitive) wins.
                var nodelist = doc.GetElementsByTagName("add");
                string sKey = "";
                XmlAttribute temAttribute = null;
                for (int i = 0; i < nodelist.Count; i++)
                {
                    // An element without a key or value attribute throws inside this try and is
                    // skipped, so the scan moves on to the next element.
                    try
                    {
                        temAttribute = nodelist[i].Attributes["key"];
                        sKey = temAttribute.Value;
                        if (sKey.Equals(key))
                        {
                            return nodelist[i].Attributes["value"].Value;
                        }
                    }
                    catch (Exception) { }
                }
                return defaultVal;
            }
            catch (Exception)
            {
                return defaultVal;
            }
        }
        #endregion

        /// <summary>
        ///【connectionStrings】 下的配置【如果在web中获取 是在Web.config中的配置 name=Key connectionString=value】
        /// </summary>
        public static Dictionary<string, string> GetConnectionStrings()
        {
            try
            {
                var obj = ConfigurationManager.ConnectionStrings;
                if (obj == null || obj.Count == 0) return new Dictionary<string, string>();

                Dictionary<string, string> dic = new Dictionary<string, string>();
                for (int i = 0; i < obj.Count; i++)
                {
                    // A failure partway through returns an empty dictionary, not the entries
                    // already added.
                    dic.Add(obj[i].Name, obj[i].ConnectionString);
                }

                return dic;
            }
            catch (Exception)
            {
                return new Dictionary<string, string>();
            }
        }
    }
}
