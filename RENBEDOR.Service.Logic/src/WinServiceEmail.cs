/*
 * Turns text files placed in a fixed folder into emails. Start lists the *.txt files and keeps
 * those whose name starts with one of four lottery prefixes. It picks a content builder from the
 * file name, mails the result, and deletes the file only when sending did not throw. The builders
 * look up the lottery type from the name, load its draw numbers in ascending order, and put the
 * most recent draws before the prediction text from GetDetailsMainService. Only the file name is
 * used; the file contents are never read. While a previous Start is still running, a call to
 * doHandle returns without doing any work.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.Logic;
using RENBEDOR.Service.DataAccess;
using System.Data;
using System.Windows.Forms;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 根据文本文件发送号码及预测邮件
    /// </summary>
    public class WinServiceEmail
    {

        /// <summary>
        /// 静态实例
        /// </summary>
        private static WinServiceEmail instance = null;
        /// <summary>
        /// 锁定对象
        /// </summary>
        public static object obj = new object();

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static WinServiceEmail GetInstance()
        {
            // The lock makes the null check and the creation one step, so concurrent callers get
            // the same instance.
            lock (obj)
            {
                if (instance == null)
                {
                    instance = new WinServiceEmail();
                }
                return instance;
            }
        }

        /// <summary>
        /// 最新一期号码
        /// </summary>
        private NumberInfo latestNumber = null;

        /// <summary>
        /// 是否可以工作
        /// </summary>
        bool _isCanWork = true;

        public WinServiceEmail()
        {
        }

        /// <summary>
        /// Exceptions from Start are swallowed, and finally resets the flag so that the next call
        /// can run. Start has no catch of its own, so an exception in one file (for example a
        /// failing File.Delete) ends the pass for the remaining files, which are picked up again on
        /// a later call.
        /// </summary>
        public void doHandle()
        {
            if (_isCanWork)
            {
                try
                {
                    _isCanWork = false;
                    Start();
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    _isCanWork = true;
                }
            }
        }

        private void Start()
        {
            string txtPath = @"C:\MyWork\GitHub\E_SSC\Document";
            DirectoryInfo dir = new DirectoryInfo(txtPath);
            // GetFiles returns an empty array when nothing matches; a missing folder throws, and
            // doHandle swallows that.
            FileInfo[] allTxt = dir.GetFiles("*.txt");
            if (allTxt == null || allTxt.Length == 0)
                return;

            string fileName = string.Empty;
            string fileNameWithOutfileType = string.Empty;
            string emailContent = string.Empty;
            bool isSendSuccess = false;
            for (int i = 0; i < allTxt.Length; i++)
            {
                fileName = allTxt[i].Name;
                // Cuts at the first dot, e.g. 新疆7.txt gives 新疆7, and a name like a.b.txt gives a.
                fileNameWithOutfileType = fileName.Substring(0, fileName.IndexOf("."));

                // Only names with one of these four prefixes are processed; any other .txt file is
                // left in the folder untouched.
                if (fileNameWithOutfileType.StartsWith("重庆") || fileNameWithOutfileType.StartsWith("天津") || fileNameWithOutfileType.StartsWith("新疆") || fileNameWithOutfileType.StartsWith("云南"))
                {
                }
                else
                {
                    continue;
                }

                emailContent = GetEmailContentBy(fileNameWithOutfileType);
                // A file stays in the folder when sending throws, so it is retried on the next
                // pass. The fallback texts returned by the builders count as content and are
                // mailed and deleted like any other.
                isSendSuccess = SendEmail(fileNameWithOutfileType, emailContent);
                if (isSendSuccess)
                {
                    File.Delete(allTxt[i].FullName);
                }
            }
        }

        /// <summary>
        /// 获取邮件内容
        /// </summary>
        /// <param name="fileNameWithOutfileType"></param>
        /// <returns></returns>
        private string GetEmailContentBy(string fileNameWithOutfileType)
        {
            // Order of checks matters. A name of exactly two characters gets the report for all
            // ten digits. A name containing 号码 gets only the latest 50 draws. Anything else is
            // read as lottery prefix plus detail, e.g. 新疆7 gives type 新疆 and detail 7.
            if (fileNameWithOutfileType.Length==2)
                return GetDetailsStrAllNum(fileNameWithOutfileType);
            if (fileNameWithOutfileType.Contains("号码"))
                return GetNumberStr(fileNameWithOutfileType, 50);

            return GetDetailsStr(fileNameWithOutfileType);
        }

        /// <summary>
        /// Builds the same report as GetDetailsStr, but the whole name is the type text and the
        /// prediction is repeated for each digit 0 to 9. The number list is loaded once, and one
        /// NoticeInfoEx is reused with only Details changed. Any exception yields the fixed
        /// fallback text instead of propagating.
        /// </summary>
        private string GetDetailsStrAllNum(string fileNameWithOutfileType)
        {
            try
            {
                // 彩种对像
                CpType cpType = CpTypeService.GetInstance().GetCpTypeByText(fileNameWithOutfileType);

                NoticeInfoEx noticeInfoEx = new NoticeInfoEx();
                noticeInfoEx.BuyKindObj = BuyKindObjService.GetInstance().GetObjByType(BuyKind.SingleData);// 购买类型
                noticeInfoEx.CpTypeObj = CpTypeObjService.GetInstance().GetObjByType(cpType);		// 彩种类型
                noticeInfoEx.PositionObj = new PositionObj()// 位置信息
                {
                    Type = PositionType.All
                };

                CpTypeObj cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(cpType);
                // GetDetails receives this ascending list; GetNumberStr sorts a new list of its
                // own, so the list passed on keeps its order.
                List<NumberInfo> numberList = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj, SortType.Asc);
                if (numberList == null || numberList.Count == 0)
                    return "无号码信息";

                string details = string.Empty;
                StringBuilder sb = new StringBuilder();
                string numberListStr = string.Empty;
                numberListStr = GetNumberStr(numberList, 10);
                sb.Append(numberListStr);
                // Ten passes with Details set to 0 through 9; e.g. the pass with i = 3 writes the
                // separator for 新疆3 followed by the prediction for detail 3.
                for (int i = 0; i < 10; i++)
                {
                    noticeInfoEx.Details = i.ToString();
                    sb.Append("-------------------------------以下为：" + fileNameWithOutfileType + i.ToString() + "-------------------------------\r\n\r\n");      // 具体预测结果，如：大小、单双
                    details = GetDetailsMainService.GetInstance().GetDetails(noticeInfoEx, numberList, DetailsType.OneNumIn345, true, true);  // 具体预测过程
                    sb.Append(details);
                    sb.Append("\r\n\r\n");
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return "bbb";
            }
        }

        /// <summary>
        /// 获取详情
        /// </summary>
        /// <param name="fileNameWithOutfileType"></param>
        /// <returns></returns>
        private string GetDetailsStr(string fileNameWithOutfileType)
        {
            try
            {
                // 彩种对像（文件名的前两个字，如“新疆7”的“新疆”）
                CpType cpType = CpTypeService.GetInstance().GetCpTypeByText(fileNameWithOutfileType.Substring(0, 2));
                // 预测详情
                string details = fileNameWithOutfileType.Remove(0, 2);

                NoticeInfoEx noticeInfoEx = new NoticeInfoEx();
                noticeInfoEx.BuyKindObj = BuyKindObjService.GetInstance().GetObjByType(BuyKind.SingleData);// 购买类型
                noticeInfoEx.CpTypeObj = CpTypeObjService.GetInstance().GetObjByType(cpType);      // 彩种类型
                noticeInfoEx.PositionObj = new PositionObj()// 位置信息
                {
                    Type = PositionType.All
                };
                noticeInfoEx.Details = details;        // 具体预测结果，如：大小、单双

                CpTypeObj cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(cpType);
                List<NumberInfo> numberList = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj, SortType.Asc);
                if (numberList == null || numberList.Count == 0)
                    return "无号码信息";

                StringBuilder sb = new StringBuilder();
                string numberListStr = string.Empty;
                numberListStr = GetNumberStr(numberList, 10);
                sb.Append(numberListStr);
                // One prediction for the detail taken from the name, placed after a header of the
                // latest 10 draws.
                string detailsResult = GetDetailsMainService.GetInstance().GetDetails(noticeInfoEx, numberList, DetailsType.OneNumIn345, true, true);  // 具体预测过程
                sb.Append(detailsResult);
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return "bbb";
            }
        }

        /// <summary>
        /// 获取最近N期号码
        /// </summary>
        /// <param name="rankCount"></param>
        private string GetNumberStr(List<NumberInfo> numberList, int rankCount = 10)
        {
            // Sorts a new list by NumId, newest first, and writes at most rankCount lines of time,
            // rank and number. For example, 12 draws with rankCount 10 give the 10 highest NumIds.
            // A trailing blank line separates this block from what follows; rankCount 0 yields
            // only that blank line.
            if (numberList == null || numberList.Count == 0)
                return "无号码信息";

            List<NumberInfo> numberListDesc = numberList.OrderByDescending(c => c.NumId).ToList();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < numberListDesc.Count; i++)
            {
                if (i >= rankCount)
                    break;
                sb.AppendFormat("{0}、{1}期、{2}   \r\n", numberListDesc[i].Time, numberListDesc[i].RankIdStr, numberListDesc[i].Number);
            }
            sb.Append("\r\n");
            return sb.ToString();
        }

        /// <summary>
        /// 获取 最近N期开奖号码
        /// </summary>
        /// <param name="fileNameWithOutfileType"></param>
        /// <param name="rankCount"></param>
        /// <returns></returns>
        private string GetNumberStr(string fileNameWithOutfileType, int rankCount = 10)
        {
            // The type comes from the first two characters. This overload has no catch, so a
            // failed lookup goes through Start to doHandle and ends the pass.
            CpType cpType = CpTypeService.GetInstance().GetCpTypeByText(fileNameWithOutfileType.Substring(0, 2));
            CpTypeObj cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(cpType);
            List<NumberInfo> numberList = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj, SortType.Desc);

            return GetNumberStr(numberList, rankCount);
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="emailContent"></param>
        /// <returns></returns>
        private bool SendEmail(string fileName, string emailContent)
        {
            try
            {
                string to = "receiver@mail.example";
                // The subject is a fixed prefix joined to the file name without extension. Any
                // exception from EmailService is reported as false rather than thrown.
                EmailService.GetInstance().SentEmail_Simple(to, "SSC服务发送_" + fileName, fileName, emailContent);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }
    }
}
