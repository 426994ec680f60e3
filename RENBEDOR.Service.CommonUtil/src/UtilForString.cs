/*
 * String helpers cover separator normalising for quoted lists such as 'a','b', extension-based
 * file type checks, and random strings from a shared generator with a reversible padding scheme.
 * Byte-based length and cutting and symbol stripping are also here. FormatString maps every
 * recognised separator to one marker and collapses runs, FormatMultiStr then fixes the separator
 * at each end, and ToWhereStr wraps the result in quotes. GetStrAppend and GetStrWithoutAppend
 * round-trip only when called with the same splitCount and appendCount.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForString
    {
        /// <summary>
        /// 防止其他调用了new Random
        /// </summary>
        private static object syncObj = new object();

        /// <summary>
        /// Created lazily inside the lock in GetRandomInt and then shared by all callers, so every
        /// random value in this class comes from one instance.
        /// </summary>
        private static System.Random random;


        #region 类型转换

        /// <summary>
        /// 将对象转换为String，如果对象为null则返回""
        /// </summary> 
        public static string ToString(object obj, string defaultVal = "")
        {
            return UtilForParse.ToString(obj, defaultVal);
        }

        //避免空格数据问题，对mysql有影响
        public static string ToStringTrim(object obj, string defaultVal = "")
        {
            return UtilForParse.ToStringTrim(obj, defaultVal);
        }

        /// <summary>
        /// 指定分隔符，截取字符串，格式化字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ToWhereStr(string str)
        {
            if (string.IsNullOrEmpty(str))
                return "";

            // Example: FormatString turns "a b;" into "a','b','". FormatMultiStr strips the
            // trailing "','", and the quotes added here give "'a','b'".
            string tempStr = FormatMultiStr(str, "','", false, false);
            return "'" + tempStr + "'";
        }

        /// <summary>
        /// 格式化，把分隔(符)转换为固定分隔符
        /// </summary>
        /// <param name="str"></param>
        /// <param name="splitStr"></param>
        /// <returns></returns>
        public static string FormatMultiStr(string str, string splitStr = ",", bool startWithSplitStr = true, bool endWithSplitStr = true)
        {
            if (string.IsNullOrEmpty(str))
                return "";

            // All recognised separators in str are already replaced by splitStr here, so only the
            // two ends still need fixing.
            string tempStr = FormatString(str, splitStr);
            int splitStrLength = splitStr.Length;

            bool stWithSplitStr = tempStr.StartsWith(splitStr);
            bool edWithSplitStr = tempStr.EndsWith(splitStr);

            // The four checks add or remove one splitStr at each end to match the flags; with the
            // defaults, "a,b" becomes ",a,b,".
            if (startWithSplitStr && !stWithSplitStr)
                tempStr = splitStr + tempStr;
            if (!startWithSplitStr && stWithSplitStr)
                tempStr = tempStr.Remove(0, splitStrLength);

            if (endWithSplitStr && !edWithSplitStr)
                tempStr = tempStr + splitStr;
            if (!endWithSplitStr && edWithSplitStr && tempStr.EndsWith(splitStr))
                tempStr = tempStr.Substring(0, tempStr.Length - splitStrLength);

            return tempStr;
        }

        /// <summary>
        /// 格式化字符串，把非分隔符转化为 固定分隔符 
        /// </summary>
        /// <param name="str"></param>
        /// <param name="defaultReplaceTo"></param>
        /// <returns></returns>
        public static string FormatString(string str, string defaultReplaceTo = ",")
        {
            if (string.IsNullOrEmpty(str))
                return "";

            // "\r\n" is listed before "\r" and "\n", so a Windows line break becomes one marker
            // rather than two.
            var dicSource_toFormat = new string[]
            {
                  "\r\n",
                  "\r","\n","\t",
                  "[","]","、","，",",", //text 特殊类型，右键 -> text -> convert to text 
                  " ",";","；",":","：",
                  "'","’",
            };

            // Every separator first becomes this marker. Otherwise a replacement that itself
            // contains separator characters, such as "','", would be rewritten by later entries in
            // the list.
            string operaStr = "#@#";

            foreach (var sourceDef in dicSource_toFormat)
            {
                str = str.Replace(sourceDef, operaStr);
            }

            // Triple and then double replacement collapses adjacent markers, so "a, b" (comma and
            // space, two markers) becomes "a,b".
            str = str.Replace(operaStr + operaStr + operaStr, operaStr);
            str = str.Replace(operaStr + operaStr, operaStr);

            str = str.Replace(operaStr, defaultReplaceTo);

            return str;
        }

        #endregion

        #region 验证是否符合类型
        /// <summary>
        /// 是否全是数字
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns>是否符合验证规则</returns>
        public static bool IsNumber(string str)
        {
            // Matches digits with at most one dot that is not the first character: "12", "12.5"
            // and "12." match, while ".5" and "-1" do not. A null str throws in Regex.Match.
            string pattern = @"^\d+\.?\d*$";
            //RegexOptions.IgnoreCase大小写不敏感
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            Match match = regex.Match(str);
            return match.Success;
        }

        public static bool IsPic(string str)
        {
            // Each list is wrapped in semicolons so ContainStr can look up a whole entry as
            // ";ext;" without matching part of a longer one.
            return ContainStr(str, ";ani;bmp;gif;ico;icon;jpe;jpeg;jpg;pcx;png;psd;tga;tif;tiff;wmf;");
        }

        public static bool IsMusic(string str)
        {
            return ContainStr(str, ";aac;ac3;aif;aifc;aiff;au;cda;dts;fla;flac;it;m1a;m2a;m3u;m4a;mid;midi;mka;mod;mp2;mp3;mpa;ogg;ra;rmi;spc;rmi;snd;umx;voc;wav;wma;xm;");
        }

        public static bool IsVideo(string str)
        {
            return ContainStr(str, ";3g2;3gp;3gp2;3gpp;amr;amv;asf;avi;bdmv;bik;d2v;divx;drc;dsa;dsm;dss;dsv;evo;f4v;flc;fli;flic;flv;hdmov;ifo;ivf;m1v;m2p;m2t;m2ts;m2v;m4b;m4p;m4v;mkv;mp2v;mp4;mp4v;mpe;mpeg;mpg;mpls;mpv2;mpv4;mov;mts;ogm;ogv;pss;pva;qt;ram;ratdvd;rm;rmm;rmvb;roq;rpm;smil;smk;swf;tp;tpr;ts;vob;vp6;webm;wm;wmp;wmv;");
        }

        public static bool IsWord(string str)
        {
            return ContainStr(str, ";doc;docx;rtf;wps;wpt;dot;dotx;docm;dotm;");
        }

        public static bool IsExcel(string str)
        {
            return ContainStr(str, ";xls;xlsx;csv;xlsm;xlt;");
        }

        public static bool IsPpt(string str)
        {
            return ContainStr(str, ";ppt;pptx;");
        }

        public static bool IsDatabase(string str)
        {
            return ContainStr(str, ";sql;dmp;bak;mdb;db;accdb;");
        }

        public static bool IsTxt(string str)
        {
            return ContainStr(str, ";txt;");
        }

        public static bool IsPdf(string str)
        {
            return ContainStr(str, ";pdf;");
        }

        public static bool IsZip(string str)
        {
            return ContainStr(str, ";zip;7z;rar;tar;tgz;z;ace;arj;bz2;cab;gz;gzip;jar;r00;r01;r02;r03;r04;r05;r06;r07;r08;r09;r10;r11;r12;r13;r14;r15;r16;r17;r18;r19;r20;r21;r22;r23;r24;r25;r26;r27;r28;r29;");
        }

        private static bool ContainStr(string nameStr, string typeStr)
        {
            if (string.IsNullOrEmpty(nameStr))
                return false;

            // A bare extension is handled first: "PNG" is lowered to "png" and found as ";png;".
            string nameLower = nameStr.ToLower();
            if (typeStr.Contains(";" + nameLower + ";"))
                return true;

            // Otherwise looks up the extension that UtilForIO.GetFileExtension returns for a full
            // file name such as "a.txt".
            string extName = UtilForIO.GetFileExtension(nameStr);
            if (string.IsNullOrEmpty(extName))
                return false;

            return typeStr.Contains(";" + extName + ";");
        }
        #endregion

        #region char(随机数，随机字符等等)

        /// <summary>
        /// 产生随机整数min(包括)到max(不包括)之间
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int GetRandomInt(int min, int max)
        {
            //随机字符串 添加锁
            lock (syncObj)
            {
                // Lazy creation and Next both run under the lock, so concurrent callers share one
                // instance. min is inclusive and max is exclusive: (0, 10) gives 0 to 9, min equal
                // to max gives min, and min above max throws.
                if (random == null)
                    random = new System.Random();

                return random.Next(min, max);
            }
        }

        /// <summary>
        /// 获取随机不重复的字符串
        /// </summary>
        /// <param name="strLength"></param>
        /// <returns></returns>
        public static string GetRandomStr(int strLength = 1)
        {
            // The list built from these 62 characters by UtilForList.ToCharList is indexed with a
            // random value from 0 up to its Count.
            string dataSource = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            List<string> list = UtilForList.ToCharList(dataSource, true);

            int randomInt = 0;

            StringBuilder strBui = new StringBuilder();
            // Each position is drawn independently from the full set, and a strLength of 0 or less
            // gives "".
            for (int i = 0; i < strLength; i++)
            {
                randomInt = GetRandomInt(0, list.Count);
                strBui.Append(list[randomInt]);
            }
            return strBui.ToString();
        }

        /// <summary>
        /// 获取添加字符的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="splitCount"></param>
        /// <param name="appendCount"></param>
        /// <returns></returns> 
        public static string GetStrAppend(string str, int splitCount = 1, int appendCount = 1)
        {
            if (string.IsNullOrEmpty(str))
                return "";
            if (appendCount <= 0)
                return str;


            StringBuilder strBui = new StringBuilder();
            int strLength = str.Length;
            // count is one more than the number of full chunks; "abcde" with splitCount 2 gives 3,
            // meaning two full chunks plus the remainder.
            int count = strLength / splitCount + 1;
            string strTemp = "";
            string randomStr = "";

            // With appendCount 1, "abcde" and splitCount 2 become R ab R cd R e R, where each R is
            // a fresh random character, for 9 characters in total.
            randomStr = GetRandomStr(appendCount);
            strBui.Append(randomStr);

            for (int i = 0; i < count; i++)
            {
                if (i != count - 1)
                {
                    strTemp = str.Substring((i * splitCount), splitCount);
                    strBui.Append(strTemp.Substring(0, splitCount));

                    randomStr = GetRandomStr(appendCount);
                    strBui.Append(randomStr);
                }
                else
                {
                    // The last pass takes whatever is left. When the length divides evenly, as
                    // with "abcd" and splitCount 2, that remainder is empty and no block is added,
                    // giving R ab R cd R.
                    strTemp = str.Substring((i * splitCount));
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        strBui.Append(strTemp.Substring(0));

                        randomStr = GetRandomStr(appendCount);
                        strBui.Append(randomStr);
                    }
                }
            }

            string totalStr = strBui.ToString();
            // The result must end with a random block for GetStrWithoutAppend to strip, so one
            // more is appended if the last block is not at the end.
            if (totalStr.EndsWith(randomStr))
                return totalStr;

            randomStr = GetRandomStr(appendCount);
            return totalStr + randomStr;
        }

        public static string GetStrWithoutAppend(string strAppend, int splitCount = 1, int appendCount = 1)
        {
            if (string.IsNullOrEmpty(strAppend))
                return "";
            if (appendCount <= 0)
                return strAppend;


            //去掉首
            strAppend = strAppend.Remove(0, appendCount);
            //去掉尾
            strAppend = strAppend.Substring(0, strAppend.Length - appendCount);

            StringBuilder strBui = new StringBuilder();
            //获取集合
            List<string> list = UtilForList.ToCharList(strAppend, true);

            // Each interior chunk is splitCount kept characters followed by appendCount random
            // ones, so the input is walked in steps of their sum.
            int allCharCount = splitCount + appendCount;

            int strLength = strAppend.Length;
            // Reversing the example above, "xab1cd2e3" first loses x and 3 to become "ab1cd2e". In
            // steps of 3, "ab1" and "cd2" give "ab" and "cd", and the remainder "e" is kept whole,
            // returning "abcde".
            int count = strLength / allCharCount + 1;
            string strTemp = string.Empty;

            for (int i = 0; i < count; i++)
            {
                if (i != count - 1)
                {
                    strTemp = strAppend.Substring((i * allCharCount), allCharCount);
                    //拿splitCount个
                    strBui.Append(strTemp.Substring(0, splitCount));
                }
                else
                {
                    strTemp = strAppend.Substring((i * allCharCount));
                    if (!string.IsNullOrEmpty(strTemp))
                        strBui.Append(strTemp.Substring(0)); //拿剩余的
                }
            }
            return strBui.ToString();

        }

        /// <summary>
        /// 获取特殊的符号
        /// </summary>
        /// <returns></returns>
        public static List<string> GetSpecialStrList()
        {
            // A new list is built on each call, so callers can change it freely. It includes both
            // ASCII and full-width forms of some symbols, such as "!" and "！".
            List<string> list = new List<string>()
            {
                  "~","!","！","@","#","$","￥","%","^","&","*","(",")","-","+","/",
            };

            return list;
        }

        /// <summary>
        /// 流水码中特殊符号列表
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ContainSpecialStr(string str, List<string> specialStrList = null)
        {
            string retVal = "";
            // A null or empty list falls back to the default symbols.
            if (specialStrList == null || specialStrList.Count == 0)
                specialStrList = GetSpecialStrList();

            // Returns the first symbol in list order that occurs anywhere in str, not the first by
            // position. For "a#b~" with the defaults it returns "~", because "~" is listed first;
            // "" means none was found.
            for (int i = 0; i < specialStrList.Count; i++)
            {
                if (str.Contains(specialStrList[i]))
                {
                    retVal = specialStrList[i];
                    return retVal;
                }
            }

            return retVal;
        }

        /// <summary>
        /// 去掉特殊的符号
        /// </summary> 
        /// <returns></returns>
        public static string GetReplaceStr(string str, List<string> specialStrList, string defaultReplaceTo = "")
        {
            if (specialStrList == null || specialStrList.Count == 0)
                specialStrList = GetSpecialStrList();

            for (int i = 0; i < specialStrList.Count; i++)
            {
                // Each symbol is replaced in list order; with the default list and "" as
                // replacement, "a-b/c" becomes "abc".
                str = str.Replace(specialStrList[i], defaultReplaceTo);
            }

            return str;
        }

        #endregion

        #region 获得字符串的长度和截取
        /// <summary>
        /// 获得字符串的长度
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int Length(string str)
        {
            string tempStr = str;
            // Counts bytes under Encoding.Default rather than characters, so a character that
            // needs several bytes in that encoding counts more than once.
            byte[] bytStr = System.Text.Encoding.Default.GetBytes(tempStr); //获得截取部分的字节大小;
            return bytStr.Length;
        }

        /// <summary>
        /// 字符串截取
        /// </summary>
        /// <param name="str"></param>
        /// <param name="start"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string SubString(string str, long start, long len)
        {
            string tempStr = str;

            byte[] bytStr = System.Text.Encoding.Default.GetBytes(tempStr); //获得截取部分的字节大小;

            // The buffer is sized to the requested len. A len larger than what remains is trimmed
            // below, but the buffer keeps its size, and only the first len bytes are decoded.
            byte[] bytRead = new byte[len]; //这里更改为你要截取字符串的大小

            // start equal to the byte length passes this check and trims len to 0, which gives "".
            if (start < 0 || start > bytStr.Length)
            {
                return "";
            }
            else
            {
                // Example: with 10 bytes, start 8 and len 5, len is trimmed to 2.
                if (bytStr.Length - start < len)
                    len = bytStr.Length - start;

                for (int i = 0; i < len; i++)
                {
                    bytRead[i] = bytStr[i + start];
                }
                return System.Text.Encoding.Default.GetString(bytRead, 0, (int)len); //获得字符串
            }
        }
        #endregion

        #region 当前主体类用方法:匹配和过滤
        public static bool IsMatch(string pat, string str)
        {
            bool retVal = false;
            // The input is trimmed and lowered before matching while the pattern is only trimmed,
            // so the pattern has to match lower-case text.
            string tempStr = UtilForString.ToStringTrim(str, "").ToLower();
            pat = UtilForString.ToString(pat, "").Trim();
            string strR = pat;
            MatchCollection m = Regex.Matches(tempStr, strR);
            for (int j = 0; j < m.Count; j++)
            {
                Match r = m[j];
                // A match counts only if it equals the whole lowered input. With pattern "ab", the
                // input "ab" gives true but "abc" gives false even though it contains "ab".
                if (UtilForString.ToString(r.ToString(), "").Equals(str.ToLower()))
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        public static string FilterSpecChar(string str)
        {
            // Null gives "" through ToStringTrim, and surrounding spaces are trimmed.
            str = UtilForString.ToStringTrim(str, "");
            if (str.Equals(""))
            {
                return "";
            }
            else
            {
                // The pattern matches single symbols such as ~, `, !, (, ), ', #, $, @, &, |, <,
                // >, ?, %, ^, *, : and ;. Each matched symbol is then removed everywhere in str,
                // so "a#b;c" becomes "abc".
                MatchCollection m = Regex.Matches(str, "([\\~|\\`|\\!|\\(|\\)|\\'|#|$|@|\\&|\\|\\<|\\>|\\?]|\\%|\\^|\\*|\\:|\\;)");
                if (m.Count > 0)
                {
                    for (int j = 0; j < m.Count; j++)
                    {
                        Match r = m[j];
                        string s = r.ToString();
                        str = str.Replace(s, "");
                    }
                }
                return str;
            }
        }
        #endregion
    }
}
