/*
 * Pulls strings out of HTML. GetTorrent scans the document's visible text for long space-separated
 * tokens that UtilForMatch.IsTorrent accepts. GetSrc, GetHref and GetThunderLink collect attribute
 * values through GetTargetAttribute, filtered by skip and contain substring lists. Each match is
 * followed by CRLF in the returned string. A parse failure returns null, and finding nothing
 * returns either null or an empty string depending on the step that came up empty.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RENBEDOR.Service.CommonUtil;

using NSoup;
using NSoup.Nodes;
using NSoup.Select;

namespace RENBEDOR.Service.Logic
{
    public class GrapTargetDataService
    {
        private static GrapTargetDataService instance;

        public static GrapTargetDataService GetInstance()
        {
            if (instance == null) instance = new GrapTargetDataService();
            return instance;
        }




        /// <summary>
        /// 获取种子，长度大于20且符合种子格式的字符串
        /// </summary>
        public string GetTorrent(string htmlStr)
        {
            try
            {
                Document doc = NSoupClient.Parse(htmlStr);
                string bodyText = doc.Text();
                List<string> strList = UtilForList.ToList(bodyText, " ");
                // Text with no tokens returns null; tokens with no match give an empty string.
                if (strList == null || strList.Count == 0) return null;

                StringBuilder strb = new StringBuilder();
                for (int k = 0; k < strList.Count; k++)
                {
                    // Only tokens longer than 20 characters are passed to IsTorrent.
                    if (strList[k].Length <= 20) continue;

                    bool iscode = UtilForMatch.IsTorrent(strList[k]);
                    if (iscode)
                        strb.Append(strList[k] + "\r\n");
                }

                return strb.ToString();
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// 获取种子文件的链接
        /// </summary>
        public string GetThunderLink(string htmlStr)
        {
            // Keeps only href values containing "magnet", using the default skip list.
            return GetHref(htmlStr , new List<string> () { "magnet" } , null);
        }



        public string GetSrc( string htmlStr , List<string> containList, List<string> skipList)
        {
            // A null or empty skip list is replaced by the defaults, so passing an empty list does
            // not turn skipping off.
            if (skipList == null || skipList.Count == 0) skipList = new List<string>() { ".js", ".css", ".gif", ".jpg" };
            return GetTargetAttribute( htmlStr, "src", containList, skipList);
        }

        public string GetHref(string htmlStr, List<string> containList, List<string> skipList)
        {
            if (skipList == null || skipList.Count == 0) skipList = new List<string>() { ".js", ".css", ".gif", ".jpg" };
            return GetTargetAttribute(htmlStr, "href", containList, skipList);
        }


        private string GetTargetAttribute( string htmlStr , string attributeStr, List<string> containList, List<string> skipList )
        {

            try
            {
                if (string.IsNullOrEmpty(attributeStr)) return null;

                Document doc = NSoupClient.Parse(htmlStr);
                Elements elements = doc.GetElementsByAttribute(attributeStr);
                // No element carrying the attribute returns null; elements with no kept values
                // give an empty string.
                if (elements == null || elements.Count == 0) return null;
                StringBuilder strb = new StringBuilder();
                string str = string.Empty;
                string str2 = string.Empty;
                bool isSkip = false;
                for (int k = 0; k < elements.Count; k++)
                {
                    str = elements[k].Attributes[attributeStr];
                    if (string.IsNullOrEmpty(str)) continue;

                    // Matching ignores case, but the value is appended with its original casing.
                    str2 = str.ToLower();

                    // The skip check runs first, so a value matching both lists, e.g.
                    // "x.js?magnet", is dropped.
                    isSkip = StrContainElements(str2, skipList);
                    if (isSkip) continue;

                    // A null or empty contain list keeps every value that was not skipped.
                    if ( containList!=null && containList.Count>0)
                    {
                        isSkip = StrContainElements(str2, containList);
                        if (!isSkip) continue;
                    }
                 

                    strb.Append(str + "\r\n");

                }

                return strb.ToString();
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        private bool StrContainElements( string str , List<string> list)
        {
            try
            {
                // An empty list returns false, so an empty skip list skips nothing.
                if (string.IsNullOrEmpty(str) || list == null || list.Count == 0) return false;
                string str2 = str.ToLower();

                for (int k = 0; k < list.Count; k++)
                {
                    if (str2.Contains(list[k].ToLower())) return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
