/*
 * Scrapes news articles from the site in urlDomain and stores new ones through DbEntry as
 * BridgeNews rows, writing each stored article to a local HTML file. GrapMany walks several
 * search-result pages. GrapManyBy collects the article links on one page. GrapSingle fetches one
 * article, pulls its parts by CSS class, skips titles already present in the caller's dt500,
 * inserts the row and then calls CreateHtml. Insert counts are summed on the way back up, and
 * failures at each level count as zero, so one bad page or article does not stop the rest.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using NSoup;
using NSoup.Nodes;
using NSoup.Select;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class GrapNewsMainService
    {
        /// <summary>
        /// The site root, without a trailing slash, that is prefixed to search URLs, article links
        /// and image paths.
        /// </summary>
        private string urlDomain;

        public static GrapNewsMainService GetInstance()
        {
            return UtilForSingletonT<GrapNewsMainService>.Instance;
        }

        public GrapNewsMainService()
        {
            this.urlDomain = "http://www.cnbridge.cn";
        }

        /// <summary>
        /// Returns DbEntry.Insert's count when the article is stored. Returns 0 when the page is
        /// empty, has no title, already exists or throws.
        /// </summary>
        public int GrapSingle(DataTable dt500, string urlPath)
        {
            try
            {
                string htmlStr = UtilForWebClient.GetHtmlString(urlPath);
                if (string.IsNullOrEmpty(htmlStr)) return 0;

                Document htmlDoc = NSoupClient.Parse(htmlStr);

                // 实例化
                BridgeNews info = new BridgeNews();
                info.KeyID = Guid.NewGuid().ToString();

                // 新闻标题
                string newsTitle = GetTextBy(htmlDoc, "show6");
                info.NewsTitle = FormatNewsTitle(newsTitle);
                // An article with no text under class show6 is dropped, because the title is both
                // the duplicate key and part of the file name.
                if (string.IsNullOrEmpty(info.NewsTitle)) return 0;

                // 本地是否含有
                bool isExist = ExistNews(dt500, info.NewsTitle);
                // The duplicate check looks only at the caller's dt500; this method does not add
                // the new title to it.
                if (isExist) return 0;

                // 新闻内容
                string newsHtmlStr = GetHtmlBy(htmlDoc, "show10");
                info.NewsHtmlContent = FormatNewsHtmlContent(newsHtmlStr);

                string newsDateSource = GetTextBy(htmlDoc, "show7");
                // Date and source both come from the same show7 text: the first space-separated
                // word is the date and the second is the source.
                info.NewsDate = FormatNewsDate(newsDateSource);
                info.NewsSource = FormatNewsSource(newsDateSource);

                // 插入一条新闻
                int insertCount = DbEntry.Insert<BridgeNews>(info);
                // The file is written only after a successful insert, and a failure there does not
                // change the returned count.
                if (insertCount > 0) this.CreateHtml(info);

                return insertCount; // 正常情况，返回1
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// 输入@visitCount查几页的所有信息
        /// </summary>
        /// <returns></returns>
        public int GrapMany(DataTable dt500, string searchText, int defaultGrapPage = 3)
        {
            // 搜索关键字
            searchText = string.IsNullOrEmpty(searchText) ? "武汉" : searchText;

            // 先从第一页开始抓，统一都是数字
            int visitCount = defaultGrapPage;

            string urlPath = "";
            int totalCount = 0;
            // Pages 1 to defaultGrapPage inclusive are fetched, and an empty searchText becomes
            // '武汉'. With the default of 3, pages 1, 2 and 3 are read and their insert counts
            // added.
            for (int i = 1; i <= visitCount; i++)
            {
                urlPath = string.Format("{0}/index.php?q={1}&m=search&c=index&a=init&typeid=0&siteid=1&page={2}", this.urlDomain, searchText, i);

                int singleTotalCount = this.GrapManyBy(dt500, urlPath);
                totalCount += singleTotalCount;
            }

            return totalCount;
        }

        /// <summary>
        /// 抓取一页记录
        /// </summary>
        /// <returns></returns>
        private int GrapManyBy(DataTable dt500, string urlPath)
        {
            try
            {
                string htmlStr = UtilForWebClient.GetHtmlString(urlPath);
                if (string.IsNullOrEmpty(htmlStr)) return 0;

                Document htmlDoc = NSoupClient.Parse(htmlStr);

                // 先找到新闻的链接列表
                List<string> hrefList = this.GetSonHrefBy(htmlDoc, "sl54");
                // Links come from href attributes inside elements of class sl54. A null or empty
                // result makes the page count as zero.
                if (hrefList == null || hrefList.Count == 0) return 0;

                int totalCount = 0;
                for (int i = 0; i < hrefList.Count; i++)
                {
                    // Articles are handled one after another, each with its own fetch and insert,
                    // and the same dt500 goes to every call.
                    int insertCount = this.GrapSingle(dt500, hrefList[i]);
                    totalCount += insertCount;
                }
                return totalCount;
            }
            catch(Exception ex)
            {
                return 0;
            }
        }

        
        /// <summary>
        /// 根据css相关属性拿Text
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="styleClassName"></param>
        /// <returns></returns>
        private string GetTextBy(Document doc, string styleClassName)
        {
            try
            {
                Elements eleList = doc.GetElementsByClass(styleClassName);
                if (eleList == null || eleList.Count == 0) return "";
                
                // Elements.Text joins the text of all matches, so several elements with the class
                // are merged into one string.
                return eleList.Text;
            }
            catch(Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 根据css相关属性拿Html
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="styleClassName"></param>
        /// <returns></returns>
        private string GetHtmlBy(Document doc, string styleClassName)
        {
            try
            {
                Elements eleList = doc.GetElementsByClass(styleClassName);
                if (eleList == null || eleList.Count == 0) return "";

                // Returns the inner HTML of the matches without their own tags. An empty string
                // means no match or a failure.
                return eleList.Html();
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 根据css相关属性拿到子标签的href
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="styleClassName"></param>
        /// <returns></returns>
        private List<string> GetSonHrefBy(Document doc, string styleClassName)
        {
            try
            {
                Elements eleList = doc.GetElementsByClass(styleClassName);
                if (eleList == null || eleList.Count == 0) return null;

                string divHtmlStr = eleList.Html();
                // The matched block is parsed again as a separate document, so the href search
                // covers only that block's descendants.
                Document iframeDoc = NSoupClient.Parse(divHtmlStr);

                Elements hrefEleList = iframeDoc.GetElementsByAttribute("href");
                if (hrefEleList == null || hrefEleList.Count == 0) return null;

                string hrefStr = "";
                List<string> hrefList = new List<string>();
                for (int i = 0; i < hrefEleList.Count; i++)
                {
                    hrefStr = hrefEleList[i].Attributes["href"];
                    if (string.IsNullOrEmpty(hrefStr)) continue;
                    // Each href is appended to urlDomain as it stands, so /a/1.html becomes the
                    // site root followed by /a/1.html. Empty values are skipped.
                    hrefList.Add(this.urlDomain + hrefStr);
                }
                return hrefList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        

        private bool ExistNews(DataTable dt500, string newsTitle)
        {
            if (dt500 == null || dt500.Rows.Count == 0) return false;

            // Quotes in the title are doubled so DataTable.Select reads it as one string literal.
            // A null or empty table returns false before this point.
            DataRow[] rowList = dt500.Select(string.Format("NewsTitle = '{0}'", newsTitle.Replace("'", "''")));
            if (rowList != null && rowList.Length > 0) return true;

            return false;
        }

        #region html文件创建

        /// <summary>
        /// 将抓到的新闻存为本地Html文件以便观看
        /// </summary>
        /// <param name="info"></param>
        private void CreateHtml(BridgeNews info)
        {
            try
            {
                if (info == null) return;
                StringBuilder sb = new StringBuilder();
                // The page has three parts: a title div, a date and source line, and the body div.
                // Title, date and source are inserted as they are.
                sb.AppendFormat("<div style='text-align:center;color:RoyalBlue;font-size:30px;'>{0}</div>", info.NewsTitle);
                sb.AppendFormat("<div style='text-align:center;color:#888;font-size:15px;padding:10px 0px 10px 0px;white-space:pre;border-bottom:1px solid lightgray;'>时间:{0}  |  来源:{1}</div>", info.NewsDate, info.NewsSource);

                string htmlContent = info.NewsHtmlContent;
                // This reverses the @@@ and ### placeholders set by FormatNewsHtmlContent so the
                // file gets real quotes back. It also indents paragraphs that open with a space by
                // two em spaces.
                htmlContent = htmlContent.Replace("@@@", "'");
                htmlContent = htmlContent.Replace("###", "\"");
                htmlContent = htmlContent.Replace("<p> ", "<p>&emsp;&emsp;");

                sb.AppendFormat("<div style = 'margin-top:10px; margin-left:100px;margin-right:100px;border:0px solid lightgray;'>{0}</div>", htmlContent);

                // 澳门大桥新闻.html（Mono 下为工作目录中的 C:/采集的桥梁新闻/）
                string dirPath = string.Format("C:{0}采集的桥梁新闻{0}", System.IO.Path.DirectorySeparatorChar);
                // The file is named date, underscore, title, with ToFileName replacing characters
                // not allowed in file names. Date D and title T give D_T.html.
                string fileName = ToFileName(info.NewsDate+"_"+info.NewsTitle)+".html";
                string filePath = dirPath + fileName;
                // The write is skipped when the full path resolves outside dirPath; the prefix is
                // compared case-insensitively.
                if (!System.IO.Path.GetFullPath(filePath).StartsWith(System.IO.Path.GetFullPath(dirPath), StringComparison.OrdinalIgnoreCase)) return;
                UtilForIO.WriteToFile(filePath, sb.ToString(), false);
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// 将不可用于文件名的字符替换
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string ToFileName(string name)
        {
            if (string.IsNullOrEmpty(name)) return "";
            // Each character in Path.GetInvalidFileNameChars becomes '、', which keeps the length;
            // that set depends on the platform.
            foreach (char c in System.IO.Path.GetInvalidFileNameChars()) name = name.Replace(c.ToString(), "、");
            return name;
        }

        #endregion

        #region Format格式化 标题，内容，日期，来源 字符


        /// <summary>
        /// 将不可命名为文件的特殊符号替换
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string FormatNewsTitle(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";

            // Slashes and backslashes become '、', so the title can later be used inside a file
            // name.
            str = str.Replace("/", "、");
            str = str.Replace("//", "、");
            str = str.Replace("\\", "、");
            str = str.Replace("\\\\", "、");
            return str;
        }

        /// <summary>
        /// 整理新闻正文图片,链接等目录
        /// </summary>
        /// <returns></returns>
        private string FormatNewsHtmlContent(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";

            string replaceValue = string.Format("src=\"{0}/uploadfile/", this.urlDomain);

            // 有时是 src="/uploadfile/" 格式
            str = str.Replace("src=\"/uploadfile/", replaceValue);

            // 有时是 src= "/uploadfile/" 格式
            str = str.Replace("src= \"/uploadfile/", replaceValue);

            // 此两个字符串，为了以后host转句子时压缩长度
            str = str.Replace("'", "@@@");
            // Quotes are swapped for @@@ and ### before storage, and CreateHtml swaps them back.
            // Any other reader of NewsHtmlContent sees the placeholders.
            str = str.Replace("\"", "###");

            return str;
        }

        /// <summary>
        /// 拿到新闻时间
        /// </summary>
        /// <returns></returns>
        private string FormatNewsDate(string str)
        {
            string defaultValue = "未知";
            if (string.IsNullOrEmpty(str)) return defaultValue;

            // Text shaped like 'D S' is split on spaces and its first word is the date. Missing
            // text gives '未知'.
            string[] strArr = str.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            if (strArr == null || strArr.Length == 0) return defaultValue;

            string newsData = strArr[0];
            if (string.IsNullOrEmpty(newsData)) return defaultValue;

            return newsData;
        }

        /// <summary>
        /// 拿到新闻来源
        /// </summary>
        /// <returns></returns>
        private string FormatNewsSource(string str)
        {
            string defaultValue = "未知";
            if (string.IsNullOrEmpty(str)) return defaultValue;

            string[] strArr = str.Split(new string[] { " "}, StringSplitOptions.RemoveEmptyEntries);
            if (strArr == null || strArr.Length <= 1) return defaultValue;

            // The second word is the source, with the label '来源' and either colon removed, so 来源：X
            // yields X. Fewer than two words, or nothing left after removal, gives '未知'.
            string newsSource = strArr[1];
            newsSource = newsSource.Replace("来源", "");
            newsSource = newsSource.Replace("：", "");
            newsSource = newsSource.Replace(":", "");
            if (string.IsNullOrEmpty(newsSource)) return defaultValue;

            return newsSource;
        }

        #endregion





    }
}
