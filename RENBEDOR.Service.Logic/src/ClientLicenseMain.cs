/*
 * Checks a license file in the application folder and reports the result as a message, where an
 * empty string means the license passed. The parameterless CheckLicense calls the path overload,
 * stores the expiry date and license type in CommonStatic, and turns a pass into a reminder when
 * three or fewer days remain. The path overload first looks for a sibling file whose name hashes
 * to a fixed SHA1 digest, then decrypts the file into "@"-separated fields (type, date, machine
 * code, remark) and branches on the type text. A first-run machine license is rewritten in place
 * with the current board ID, so later runs take the compare branch instead.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.Logic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 客户端-证书检查-入口
    /// </summary>
    public class ClientLicenseMain
    {
        /// <summary>
        /// Created lazily by GetInstance; the class keeps no other state.
        /// </summary>
        private static ClientLicenseMain instance = null;
        public static ClientLicenseMain GetInstance()
        {
            if (instance == null)
                instance = new ClientLicenseMain();

            return instance;
        }
        /// <summary>
        /// 检查证书
        /// </summary>
        /// <returns></returns>
        public string CheckLicense()
        {
            // This starting value is replaced by the out argument of the call below.
            DateTime date = DateTime.Now;
            string type;
            string msg = CheckLicense(Application.StartupPath + "\\License.dll", out type, out date);
            if (!string.IsNullOrEmpty(msg))
                return msg;

            // Only reached when the check passed; both "无校验" paths set the date 30 days ahead, so
            // they never trigger the reminder.
            RENBEDOR.Core.Common.CommonStatic.licenseDate = UtilForDateTime.FormatTime(date, DateType._Date_YearMonthDay);
            RENBEDOR.Core.Common.CommonStatic.licenseType = type;

            // Days truncates toward zero: an expiry at midnight checked 2 days 14 hours earlier
            // gives 2, so the reminder is returned. Past dates never get here, because the
            // overload already returned "证书已过期".
            TimeSpan ts = date - DateTime.Now;
            int days = ts.Days;
      
            if (days <= 3)
                return string.Format("温馨提示:有效期截止到[ {0} ]", RENBEDOR.Core.Common.CommonStatic.licenseDate);

            // msg is empty at this point, so the caller sees a pass.
            return msg;
        }
        /// <summary>
        /// 校验证书
        /// </summary>
        /// <param name="licenseFilePath">null值，默认为应用程序级别的文件</param>
        /// <param name="licenseType"></param>
        /// <param name="licenseDate"></param>
        /// <returns></returns>
        public string CheckLicense(string licenseFilePath, out string licenseType, out DateTime licenseDate)
        {
            licenseType = string.Empty;
            // The default expiry is yesterday, so any early failure return leaves a date that is
            // already past.
            licenseDate = DateTime.Now.AddDays(-1);
            if (string.IsNullOrEmpty(licenseFilePath))
                licenseFilePath = Application.StartupPath + "\\License.dll";

            // This runs before the existence check, so a matching file name passes even when the
            // license file itself is absent.
            bool hasAdminFile = HasAdminFile(licenseFilePath);
            if (hasAdminFile == true)
            {
                licenseType = "无校验";
                licenseDate = DateTime.Now.AddDays(30);
                return "";
            }

            if (!File.Exists(licenseFilePath))
                return "证书文件不存在";


            try
            {
                List<string> list = GetDecryptListByPath(licenseFilePath);
                if (list == null || list.Count == 0 || string.IsNullOrEmpty(list[0]))
                    return "证书文件无效";

                //1、无校验
                if (list[0].Contains("无校验"))
                {
                    licenseType = "无校验";
                    licenseDate = DateTime.Now.AddDays(30);
                    return "";
                }

                //2、时间校验
                bool isNoVailid = CheckHasTimeOut(list[1], out licenseDate);
                if (isNoVailid == true)
                { return "证书已过期"; }

                //3、仅日期校验
                if (list[0].Contains("日期校验"))
                {
                    licenseType = "日期校验";
                    return "";
                }

                //4、机器码校验-写证书
                string mCode = UtilForComputer.GetBaseboardID();
                if (list[0].Contains("机器校验"))
                {
                    licenseType = "机器校验";
                    // The file is rewritten with type "当前电脑可用", the same date and the remark
                    // list[3], so the next run takes branch 5. A list with fewer than four fields
                    // throws here.
                    CreateLicense(licenseFilePath, "当前电脑可用",
                                                   licenseDate, mCode, list[3]);
                    return "";
                }

                //5、机器码校验-比对机器码
                if (list[0].Contains("当前电脑可用"))
                {
                    // Ordinal, case-sensitive comparison of the stored machine code with the
                    // current board ID.
                    if (!list[2].Equals(mCode))
                        return "证书已被使用";

                    licenseType = "机器校验";
                    return "";
                }

            }
            catch (Exception ex)
            { return "证书文件无效"; }

            // A type text matching none of the branches also returns an empty message once the
            // date check passed, with licenseType left empty.
            return "";
        }

        /// <summary>
        /// 创建证书
        /// 格式:类型@日期@机器码@备注
        /// </summary>
        /// <param name="licenseTypeStr"></param>
        /// <param name="date">格式:2018-09-24 00:00:00</param>
        /// <param name="computerStr"></param>
        public void CreateLicense(string filePath,string licenseTypeStr,DateTime date,
                                  string computerStr,string remarkStr="无")
        {
            //验证时，直接取天
            string dateStr = UtilForDateTime.FormatTime(date, DateType._Date_YearMonthDay);
            string content = GetEncryptStr(licenseTypeStr, dateStr, computerStr,remarkStr);
            UtilForIO.WriteToFile(filePath, content, false);
        }
       
        private string GetEncryptStr(string licenseTypeStr, string dateStr, string computerStr="无",string remarkStr="无")
        {
            // Fields are joined as "type@date@code@remark" before encryption, so none of them may
            // contain "@", since GetDecryptList splits on it.
            string newStr = string.Format("{0}@{1}@{2}@{3}", licenseTypeStr, dateStr, computerStr,remarkStr);

            return UtilForSZ.EncryptTo64(newStr);
        }
        private List<string> GetDecryptList(string str)
        {
            string targetStr = UtilForSZ.DecryptTo64(str);
            // The inverse of GetEncryptStr: decrypt, then split on "@" into the positional list
            // CheckLicense indexes.
            List<string> list = UtilForList.ToList(targetStr, "@");
            return list;
        }

        #region 入口检查
        /// <summary>
        /// 设备校验-1
        /// </summary>
        /// <returns></returns>
        private List<string> GetDecryptListByPath(string licenseFilePath)
        {
            // An empty file yields null, which CheckLicense reports as an invalid license.
            string targetStr = UtilForIO.ReadFromFile(licenseFilePath);
            if (string.IsNullOrEmpty(targetStr))
                return null;
            else
                return GetDecryptList(targetStr);
        }
        //检查失效
        private bool CheckHasTimeOut(string daysStr,out DateTime validDate)
        {
            // An empty date field leaves the current time and reports expired.
            validDate = DateTime.Now; 
            if (string.IsNullOrEmpty(daysStr))
            { return true; }
            // A date-only string parses to midnight, so a license dated the 24th counts as expired
            // from 00:00 on that day.
            DateTime endTimeVaild = DateTime.Parse(daysStr.ToString());
            validDate = endTimeVaild;

            return endTimeVaild < DateTime.Now;
        }
        #endregion

        private bool IsAdminFileName(string fileName)
        {
            string key = "618391C38FE9B7C54A8C8D86A363CED6FA6F74CE";
            // Only the file name, not the path, is hashed; the comparison with the stored digest
            // is exact and case-sensitive.
            string str = UtilForSHA1.GetSHA1(fileName);
            return str.Equals(key);
        }
        /// <summary>
        /// 根据特征文件名称判断是否为Admin
        /// </summary>
        /// <param name="licenseFilePath"></param>
        /// <returns></returns>
        private bool HasAdminFile(string licenseFilePath)
        {
            bool isRet = false;
            FileInfo file = new FileInfo(licenseFilePath);
            string prePath = file.DirectoryName;
            DirectoryInfo directory = new DirectoryInfo(prePath);
            // Every file in the license's folder whose name starts with "License" is tried, the
            // license file itself included; the first match ends the loop.
            FileInfo[] files = directory.GetFiles("License*");
            if (files == null || files.Length == 0)
                return false;
            for (int i = 0; i < files.Length; i++)
            {
                isRet = IsAdminFileName(files[i].Name);
                if (isRet) return true;
            }
            return isRet;
        }

    }
}
