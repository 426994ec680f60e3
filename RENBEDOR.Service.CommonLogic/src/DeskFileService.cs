/*
 * Sorts the files that sit directly in a folder into category subfolders under a "文件归类" folder
 * created inside it, choosing each category from the file extension. HandleFile checks the path,
 * builds the extension map with GetExtensionDic, asks GetFileTypeBy for each file's category,
 * creates that subfolder when needed and moves the file there through UtilForIO.MoveFile. An empty
 * path or a missing folder yields a status string instead of an exception. GetInstance hands out
 * one shared instance created under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

//下载文件归类
//桌面文件归类
namespace RENBEDOR.Service.CommonLogic
{
    /// <summary>
    /// qq文件夹接收的图片和文件 归类
    /// </summary>
    public class DeskFileService
    {
        /// <summary>
        /// The lock on obj stops two threads from both seeing null and each building an instance.
        /// </summary>
        public static DeskFileService GetInstance()
        {
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new DeskFileService();
                }
                return instance;
            }
        }


        private static DeskFileService instance = null;
        public static object obj = new object();
        public DeskFileService() { }
        /// <summary>
        /// 返回归类结果
        /// </summary>
        /// <param name="dirPath"></param>
        /// <returns></returns>
        public string HandleFile(string dirPath)
        {
            if (string.IsNullOrEmpty(dirPath)) return "文件夹不能为空!";
            if (!System.IO.Directory.Exists(dirPath)) return "目标文件夹不存在";
            // The target root lives inside the scanned folder and is joined with a backslash, e.g.
            // "D:\Desk" gives "D:\Desk\文件归类".
            string fileDesDirPath = dirPath + "\\文件归类";
            if (!System.IO.Directory.Exists(fileDesDirPath)) System.IO.Directory.CreateDirectory(fileDesDirPath);

            // GetFiles returns only top-level files, so the category folders made below are not
            // picked up again on later runs.
            string[] filePathArr = System.IO.Directory.GetFiles(dirPath);
            // An empty folder yields "" even though the target root has already been created.
            if (filePathArr == null || filePathArr.Length == 0) return "";

            string fileName = "";
            string fileExt = "";
            string desDirName = "";
            System.IO.FileInfo info = null;
            var extDic = GetExtensionDic();
            foreach (string item in filePathArr)
            {
                info = new System.IO.FileInfo(item);
                fileName = info.Name;
                // "Report.DOCX" becomes "docx"; a file with no extension gives "", which matches
                // no list and lands in the default folder.
                fileExt = info.Extension.ToLower().Replace(".", "");

                // Shortcut files stay where they are.
                if (fileExt.Equals("lnk"))
                {
                    continue;
                }
                desDirName = GetFileTypeBy(extDic, fileExt);

                if (!System.IO.Directory.Exists(fileDesDirPath + "\\" + desDirName)) System.IO.Directory.CreateDirectory(fileDesDirPath + "\\" + desDirName);

                RENBEDOR.Service.CommonUtil.UtilForIO.MoveFile(item, fileDesDirPath + "\\" + desDirName + "\\" + fileName, false);
            }
            return "归类完成";
        }
        /// <summary>
        /// 根据文件拓展名获取类别目录
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="fileExtStr"></param>
        /// <returns></returns>
        private string GetFileTypeBy(Dictionary<string, string> dic, string fileExtStr)
        {
            string desDirName = "其他文件";
            foreach (var item in dic)
            {
                // Both sides get a leading ";" so only whole tokens match: "doc" looks for ";doc;"
                // inside ";doc;docx;rtf;" and finds it, while "oc" looks for ";oc;" and does not;
                // the first matching entry wins.
                if ((";" + item.Value).Contains(";" + fileExtStr + ";"))
                {
                    desDirName = item.Key;
                    break;
                }
            }
            return desDirName;
        }

        /// <summary>
        /// 获取文件的拓展名归类
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetExtensionDic()
        {
            // A new map is built on each call; each list must end with ";" or its last extension
            // could never match.
            Dictionary<string, string> dic = new Dictionary<string, string>();

            dic.Add("word文件", "doc;docx;rtf;");
            dic.Add("excel文件", "xls;xlsx;csv;");
            dic.Add("ppt文件", "ppt;ppts;pptx;");
            dic.Add("txt文件", "txt;");
            dic.Add("image文件", "ani;bmp;gif;ico;icon;jpe;jpeg;jpg;pcx;png;psd;tga;tif;tiff;wmf;");
            dic.Add("database文件", "sql;dmp;bak;mdb;db;accdb;");
            dic.Add("dll文件", "dll;pdb;");
            dic.Add("bat文件", "bat;cmd;");
            dic.Add("pdf文件", "pdf;");
            dic.Add("exe文件", "exe;msi;msp;scr;");
            dic.Add("program文件", "config;html;aspx;cs;xml;json;js;css;asp;aspx;ashx;asax;");
            dic.Add("music文件", "aac;ac3;aif;aifc;aiff;au;cda;dts;fla;flac;it;m1a;m2a;m3u;m4a;mid;midi;mka;mod;mp2;mp3;mpa;ogg;ra;rmi;spc;rmi;snd;umx;voc;wav;wma;xm;");
            dic.Add("video文件", "3g2;3gp;3gp2;3gpp;amr;amv;asf;avi;bdmv;bik;d2v;divx;drc;dsa;dsm;dss;dsv;evo;f4v;flc;fli;flic;flv;hdmov;ifo;ivf;m1v;m2p;m2t;m2ts;m2v;m4b;m4p;m4v;mkv;mp2v;mp4;mp4v;mpe;mpeg;mpg;mpls;mpv2;mpv4;mov;mts;ogm;ogv;pss;pva;qt;ram;ratdvd;rm;rmm;rmvb;roq;rpm;smil;smk;swf;tp;tpr;ts;vob;vp6;webm;wm;wmp;wmv;");
            dic.Add("zip文件", "zip;7z;rar;tar;tgz;z;ace;arj;bz2;cab;gz;gzip;jar;r00;r01;r02;r03;r04;r05;r06;r07;r08;r09;r10;r11;r12;r13;r14;r15;r16;r17;r18;r19;r20;r21;r22;r23;r24;r25;r26;r27;r28;r29;");

            return dic;
        }

    }
}
