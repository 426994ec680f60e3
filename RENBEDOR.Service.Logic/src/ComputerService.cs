/*
 * Holds two singleton services and a static JSON helper class. ComputerService builds folder paths
 * under C:\Users for a user name it always reports as "Administrator"; only the desktop path first
 * asks the system. DeskFileService sorts the top-level files of a folder into subfolders of a
 * "文件归类" folder, picking each subfolder by finding the file's extension in a table of
 * semicolon-terminated lists. UtilForJsonUnUse converts JSON to DataTables or typed objects and
 * back, parses "/Date(ms)/" strings, wraps rows for jqGrid and EasyUI grids, and renders a
 * parent-child table as nested tree JSON by recursion.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 计算机路径服务
    /// </summary>
    public class ComputerService
    {
        public static ComputerService GetInstance()
        {
            // Returns the shared instance kept by the generic singleton holder.
            return UtilForSingletonT<ComputerService>.Instance;
        }

        public string GetComputerUserName()
        {
            // A constant, not read from the system; every fallback path below is built on this
            // profile name.
            return "Administrator";
        }
        /// <summary>
        /// C:\Users\Administrator\Desktop
        /// </summary>
        /// <returns></returns>
        public string GetPathOfDeskTop()
        { 
            // The built path is used only when the helper returns null or empty.
            string dtPath = UtilForComputer.GetDesktopDirPath();
            if (!string.IsNullOrEmpty(dtPath))
                return dtPath;

            string userName = GetComputerUserName();
            return string.Format("C:\\Users\\{0}\\Desktop", userName);
        }
        /// <summary>
        /// C:\Users\Administrator\Documents\Tencent Files\{QQ号}\FileRecv
        /// </summary>
        /// <returns></returns>
        public string GetPathOfQQFileRecv()
        {
            string userName = GetComputerUserName();
            // The account folder segment is fixed in the format string, unlike the {QQ号}
            // placeholder in the summary.
            return string.Format("C:\\Users\\{0}\\Documents\\Tencent Files\\10000001\\FileRecv", userName);
        }
        /// <summary>
        /// C:\Users\Administrator\Documents\Tencent Files\{QQ号}\FileRecv\MobileFile
        /// </summary>
        /// <returns></returns>
        public string GetPathOfQQMobileFile()
        {
            string userName = GetComputerUserName();
            return string.Format("C:\\Users\\{0}\\Documents\\Tencent Files\\10000001\\FileRecv\\MobileFile", userName);
        }
        /// <summary>
        /// C:\Users\Administrator\Documents\Tencent Files\{QQ号}\Image\C2C
        /// </summary>
        /// <returns></returns>
        public string GetPathOfQQC2CFile()
        {
            string userName = GetComputerUserName();
            return string.Format("C:\\Users\\{0}\\Documents\\Tencent Files\\10000001\\Image\\C2C", userName);
        }
        
    }

    /// <summary>
    /// 桌面文件清理服务
    /// </summary>
    public class DeskFileService
    {
        public static DeskFileService GetInstance()
        {
            return UtilForSingletonT<DeskFileService>.Instance;
        }
        /// <summary>
        /// 处理、分类文件
        /// </summary>
        /// <returns></returns>
        public string HandleFile(string dirPath)
        {
            if (string.IsNullOrEmpty(dirPath))
                return "文件夹不能为空!";

            if (!Directory.Exists(dirPath))
                return "目标文件夹不存在";

            // The store folder sits inside the folder being sorted; because only top-level files
            // are listed below, its contents are not sorted again on a later run.
            string fileStoreDirPath = dirPath + "\\文件归类";

            if (!Directory.Exists(fileStoreDirPath))
                Directory.CreateDirectory(fileStoreDirPath);


            string[] filesInDirectory = Directory.GetFiles(dirPath);
            // An empty folder returns "" rather than "归类完成", after the store folder has already
            // been created.
            if (filesInDirectory == null || filesInDirectory.Length == 0)
                return "";

            string name,extName;
            string dir = "";
            FileInfo fileInfo = null;
            Dictionary<string, string> extDic = GetExtensionDic();
            foreach (string item in filesInDirectory)
            {
                fileInfo = new FileInfo(item);
                name = fileInfo.Name;
                // Extension keeps its leading dot, so "Report.DOCX" gives ".DOCX", then "docx"
                // after lowercasing and removing the dot.
                extName = fileInfo.Extension.ToLower().Replace(".", "");
                // Shortcuts are left in place.
                if (extName.Equals("lnk"))
                {
                    continue;
                }

                //根据文件扩展名，判断文件类型
                dir = GetFileTypeBy(extDic, extName); 

                //归类
                if (!Directory.Exists(fileStoreDirPath + "\\" + dir))
                    Directory.CreateDirectory(fileStoreDirPath + "\\" + dir);

                UtilForIO.MoveFile(item, fileStoreDirPath + "\\" + dir + "\\" + name, false);
            }

            return "归类完成";
        }
        //根据文件扩展名，判断文件类型
        private string GetFileTypeBy(Dictionary<string,string> dic,string fileExtStr)
        {
            // Files whose extension is in no list go to this folder.
            string ret = "其他文件";

            // The first entry whose list matches decides the folder.
            foreach (KeyValuePair<string, string> item in dic)
            {
                // The trailing ";" on both the pattern and each list lets the last extension of a
                // list match: "ppt" becomes "ppt;", found in "ppt;ppts;pptx;" for ppt文件.
                if (item.Value.Contains(fileExtStr + ";"))
                {
                    ret = item.Key;
                    break;
                }
            }

            return ret;
        }
        private Dictionary<string,string> GetExtensionDic()
        {
            // Each key must be unique, since Add throws on a duplicate key; an extension repeated
            // inside one list does no harm.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("word文件", "doc;docx;");
            dic.Add("excel文件", "xls;xlsx;csv;");
            dic.Add("ppt文件", "ppt;ppts;pptx;");
            dic.Add("txt文件", "txt;");
            dic.Add("image文件", "ani;bmp;gif;ico;icon;jpe;jpeg;jpg;pcx;png;psd;" +
                                "tga;tif;tiff;wmf;");
            dic.Add("database文件", "sql;dmp;bak;mdb;db;");
            dic.Add("dll文件", "dll;pdb;");
            dic.Add("bat文件", "bat;cmd;");
            dic.Add("pdf文件", "pdf;");
            dic.Add("exe文件", "exe;msi;msp;scr;"); 
            dic.Add("program文件", "config;html;aspx;cs;xml;json;js;css;asp;aspx;ashx;asax;");
                                 
            dic.Add("music文件", "aac;ac3;aif;aifc;aiff;au;cda;dts;fla;flac;it;m1a;" +
                                 "m2a;m3u;m4a;mid;midi;mka;mod;mp2;mp3;mpa;ogg;ra;rmi;" +
                                 "spc;rmi;snd;umx;voc;wav;wma;xm;");
            dic.Add("video文件", "3g2;3gp;3gp2;3gpp;amr;amv;asf;avi;bdmv;bik;d2v;divx;drc;" +
                                 "dsa;dsm;dss;dsv;evo;f4v;flc;fli;flic;flv;hdmov;ifo;ivf;" +
                                 "m1v;m2p;m2t;m2ts;m2v;m4b;m4p;m4v;mkv;mp2v;mp4;mp4v;mpe;" +
                                 "mpeg;mpg;mpls;mpv2;mpv4;mov;mts;ogm;ogv;pss;pva;qt;ram;" +
                                 "ratdvd;rm;rmm;rmvb;roq;rpm;smil;smk;swf;tp;tpr;ts;vob;" +
                                 "vp6;webm;wm;wmp;wmv;");
            dic.Add("zip文件", "zip;7z;rar;tar;tgz;z;ace;arj;bz2;cab;gz;gzip;jar;r00;r01;" +
                               "r02;r03;r04;r05;r06;r07;r08;r09;r10;r11;r12;r13;r14;r15;" +
                               "r16;r17;r18;r19;r20;r21;r22;r23;r24;r25;r26;r27;r28;" +
                               "r29;");



            return dic;
        }
    }

    public static class UtilForJsonUnUse
    {
        #region Json转换
        public static System.Data.DataTable JsonToDataTable(string json)
        {
            try
            {
                System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
                // Raising the limit lets large JSON strings through without a length exception.
                jss.MaxJsonLength = Int32.MaxValue;
                // The input must be a top-level JSON array of objects; each element is cast to a
                // dictionary in the loop, and any failure falls to the catch, which returns an
                // empty table.
                System.Collections.ArrayList arrayList = jss.Deserialize<System.Collections.ArrayList>(json);
                if (arrayList == null || arrayList.Count == 0)
                    return new System.Data.DataTable();


                object dv = null;
                System.Data.DataTable dt = new System.Data.DataTable();
                foreach (Dictionary<string, object> dic in arrayList)
                {
                    // An empty object stops the loop and returns the rows built so far.
                    if (dic.Keys.Count == 0)
                        return dt;

                    // Columns come from the first object only: a later object with an extra key
                    // throws when that cell is set and, via the catch, yields an empty table,
                    // while a missing key leaves DBNull.
                    if (dt.Columns.Count == 0)
                    {
                        foreach (string key in dic.Keys)
                        {
                            dt.Columns.Add(key);
                        }
                    }
                    System.Data.DataRow dr = dt.NewRow();
                    foreach (string key in dic.Keys)
                    {
                        dv = dic[key];
                        // JSON null becomes DBNull so the DataRow accepts it.
                        dr[key] = dv == null ? DBNull.Value : dv;
                    }
                    dt.Rows.Add(dr);
                }
                return dt;
            }
            catch
            {
                return new System.Data.DataTable();
            }
        }
        public static T ConvertToObject<T>(string json)
        {
            // JSON nulls are skipped, so those members keep the default value of T.
            Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore };
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }
        public static string ToJson(object obj, bool formatjson)
        {
            // The serializer writes through the StringWriter into Result, which is returned after
            // Serialize.
            StringBuilder Result = new StringBuilder();
            System.IO.StringWriter sw = new System.IO.StringWriter(Result);
            Newtonsoft.Json.Converters.IsoDateTimeConverter timeConverter = new Newtonsoft.Json.Converters.IsoDateTimeConverter();
            //这里使用自定义日期格式，逆向非也行  
            timeConverter.DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

            Newtonsoft.Json.JsonSerializer josnser = new Newtonsoft.Json.JsonSerializer();
            josnser.Converters.Add(timeConverter);
            Newtonsoft.Json.JsonWriter jw = new Newtonsoft.Json.JsonTextWriter(sw);
            if (formatjson)
            {
                jw.Formatting = Newtonsoft.Json.Formatting.Indented;
            }
            josnser.Serialize(jw, obj);
            return Result.ToString();
        }
        public static DateTime JsonToDateTime(string jsonDate)
        {
            // Drops the six-character "/Date(" prefix and the two-character ")/" suffix:
            // "/Date(1000+0800)/" leaves "1000+0800".
            string value = jsonDate.Substring(6, jsonDate.Length - 8);
            DateTimeKind kind = DateTimeKind.Utc;
            // The search starts at index 1 so a leading minus sign of a negative count is not
            // taken as an offset.
            int index = value.IndexOf('+', 1);
            if (index == -1) index = value.IndexOf('-', 1);
            if (index != -1)
            {
                kind = DateTimeKind.Local;
                value = value.Substring(0, index);
            }
            long num = long.Parse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
            var d = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
            // Milliseconds times 10,000 give ticks of 100 ns, added to the Unix epoch: 1000 ms is
            // 10,000,000 ticks, one second after the epoch.
            DateTime utcTime = new DateTime(num * 10000 + d, DateTimeKind.Utc);
            // With an offset the value is returned as local time; without one it stays UTC.
            switch (kind)
            {
                case DateTimeKind.Unspecified:
                    return DateTime.SpecifyKind(utcTime.ToLocalTime(), DateTimeKind.Unspecified);
                case DateTimeKind.Local:
                    return utcTime.ToLocalTime();
                default:
                    return utcTime;
            }
        }
        public static string FormatJSONForJQgrid(int totalpages, int pageindex, int recordcount, object list)
        {
            // The anonymous object's property names become the JSON keys total, page, records and
            // rows.
            var jqGridData = new { total = totalpages, page = pageindex, records = recordcount, rows = list };
            return ToJson(jqGridData);
        }
        /// <summary>
        /// EasyUi数据格式
        /// </summary>
        /// <param name="recordcount">recordcount</param>
        /// <param name="rowsList">数据</param>
        /// <returns></returns>
        public static string FormatJSONForEasyuiDataGrid(int recordcount, object rowsList, object footerList = null)
        {
            // The default serializer includes nulls, so a missing footer is written as
            // "footer":null.
            var list = new { total = recordcount, rows = rowsList, footer = footerList };
            return ToJson(list);
        }
        ///<summary>
        /// 返回树的Json格式字符串
        ///</summary>
        ///<param name="tabel">数据Table</param>
        ///<param name="idCol">编号列名</param>
        ///<param name="txtCol">显示值</param>
        ///<param name="rela">父子关系列名(自身栏位)</param>
        ///<param name="pId">父ID(关系的其中一方，可以是父，可以是子)</param>
        ///<returns>json</returns>
        public static void GetJsonForTreeByTable(System.Data.DataTable tabel, string idCol, string txtCol, string rela, object pId, ref StringBuilder result, ref StringBuilder sb)
        {
            // result is the output and sb a scratch buffer flushed into it at each step; callers
            // pass both and read result afterwards. With rows (1,"A",0) and (2,"B",1), rela naming
            // the third column and pId 0, result ends as
            // [{"id":"1","text":"A","state":"open","children":[{"id":"2","text":"B","state":"open"}]}].
            result.Append(sb.ToString());
            sb.Clear();
            // An empty table writes nothing, not "[]".
            if (tabel.Rows.Count > 0)
            {
                sb.Append("[");

                string w = string.Format("{0}='{1}'", rela, pId);
                // Rows are selected whose rela column equals pId, compared as a quoted literal.
                System.Data.DataRow[] dr = tabel.Select(w);
                if (dr.Length > 0)
                {
                    foreach (System.Data.DataRow drow in dr)
                    {
                        // id and text come from the first two columns of each row.
                        sb.Append("{\"id\":\"" + drow.ItemArray[0] + "\",\"text\":\"" + drow.ItemArray[1] + "\",\"state\":\"open\"");
                        // Children are looked up before recursing, so leaf nodes get no "children"
                        // key.
                        if (tabel.Select(string.Format("{0}='{1}'", rela, drow.ItemArray[0])).Length > 0)
                        {
                            sb.Append(",\"children\":");
                            GetJsonForTreeByTable(tabel, idCol, txtCol, rela, drow.ItemArray[0], ref result, ref sb);
                            result.Append(sb.ToString());
                            sb.Clear();
                        }
                        result.Append(sb.ToString());
                        sb.Clear();
                        sb.Append("},");
                    }
                    // Removes the comma after the last node before the array is closed.
                    sb = sb.Remove(sb.Length - 1, 1);
                }
                sb.Append("]");
                result.Append(sb.ToString());
                sb.Clear();
            }
          
        }

        #endregion
    }
}
