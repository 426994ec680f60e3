/*
 * Decides how lottery numbers are fetched and when fetching pauses around midnight. GetNumberList
 * sends a type either to ApiKuoZhanService or to an IGrapService from GrapFactory. That service
 * first downloads HTML and then parses it into NumberInfo objects, and the method returns null
 * whenever a step yields nothing. CheckOnlyGrapMode runs a database initialisation once per date
 * in the first minutes after midnight, tracked through CommonStatic.currentDate. At other times,
 * when the configuration's only-grab mode is on, it may block the calling thread until about
 * midnight.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Threading;

namespace RENBEDOR.Service.Logic
{
    //抓取号码-其它逻辑
    public class GrapElseLogicService
    {
        private static GrapElseLogicService instance;
        public static GrapElseLogicService GetInstance()
        {
            if (instance == null)
                instance = new GrapElseLogicService();
            return instance;
        }

        //获取号码：当前彩票号码集合
        public List<NumberInfo> GetNumberList(CpType cpType, GrapUrlType grapType, int? startRank = null, decimal? startNumId = null)
        {
            //以下情况不处理,它们不能以常规识别
            if (cpType == CpType.XYNC || cpType == CpType.HNNC)
                return null;
            // Extended types go to ApiKuoZhanService only under the ForBasic grab type; other grab
            // types for the same CpType still go through the factory below.
            if (grapType == GrapUrlType.ForBasic)
            {
                //wap网站-->新彩种在wap网站有抓取规则
                if (IsExtendCpType(cpType))
                {
                    return ApiKuoZhanService.GetInstance().GetNumberList(cpType, startRank);
                }
            }

            // GrapFactory picks the scraper for this pair of CpType and grab type. A null result
            // means there is no scraper, and the method returns null.
            IGrapService grapService = GrapFactory.GetInstance().GetFactoryInstance(cpType, grapType);
            if (grapService == null)
                return null;
            //获取Html文本
            string html = grapService.GetHtmlString(cpType, grapType, startNumId);
            // startNumId is used for the download and startRank for parsing. An empty page returns
            // null rather than an empty list.
            if (string.IsNullOrEmpty(html) || grapService == null)
                return null;
            // 把号码解析为《NumberInfo》对象集合 
            return grapService.ToNumberList(cpType, html, startRank);
        }


        //抓取号码：空闲时不抓取（晚上22：00 以后）
        public void CheckOnlyGrapMode()
        {
            // From 00:00 to 00:03:59 the code treats the time as the new day: the daily
            // initialisation runs and the sleep check is skipped.
            bool isSecondDay = IsSecondDay();
            if (isSecondDay)
            {
                //抓取型号：仅在22点之后抓取、某些超级彩种
                ExeInSecondDay();
            }
            else
            {
                HandleSleep();
            }
        }


        /// <summary>
        /// Returns true for the types listed in the switch, which GetNumberList sends to
        /// ApiKuoZhanService under ForBasic. Every other type returns false.
        /// </summary>
        private bool IsExtendCpType(CpType cpType)
        {
            #region 汇总
            switch (cpType)
            {
                case CpType.LHC_HK:
                case CpType.LHC_MACAO:
                case CpType.LHC_BJ:
                case CpType.BJ3FEN:
                case CpType.BJ5FEN:
                case CpType.BJ10FEN:
                case CpType.CQ1_5FEN:
                case CpType.XYM3FEN:
                case CpType.XYM5FEN:
                case CpType.XYM10FEN:
                case CpType.XYSF3FEN:
                case CpType.XYSF5FEN:
                case CpType.XYSF10FEN:
                case CpType.XYFT3FEN:
                case CpType.XYFT5FEN:
                case CpType.XYFT10FEN:
                case CpType.BJ3_6FEN:
                case CpType.XYM1_5FEN:
                case CpType.XYSF1_5FEN:
                case CpType.XYFT1_5FEN:
                case CpType.BJ1_5FEN:
                case CpType.XY28:
                case CpType.CAN_ADA:
                    return true;
            }
            return false;
            #endregion
        }

        //是否为第二天期间
        public bool IsSecondDay()
        {
            //判断时间：---->00：00-00：03 之间 算作 第二天期间，此时不抓取
            DateTime now = DateTime.Now;
            // Minute <= 3 includes all of minute 3, so the window ends at 00:03:59.
            if (now.Hour == 0 && now.Minute <= 3)
                return true;
            else
                return false;
        }

        //在第二天期间执行
        private void ExeInSecondDay()
        {
            //当前第二天
            string today = TimeBaseService.GetInstance().FormatTime(DateTime.Now, DateType._Str_YearMonthDay);
            // Once CommonStatic.currentDate equals today's formatted date, later calls in the same
            // window return at once. The initialisation therefore runs at most once per date while
            // nothing else changes currentDate.
            if (today.Equals(CommonStatic.currentDate))
                return;
            //当天下注彩票索引集合 Run
            List<CpType> cpTypeList = GetNightCpType();
            //刷新当天时间（首次时）
            CommonStatic.currentDate = today;
            //每日初始化数据库
            InitBaseService.GetInstance().CreateSqlInFirstOpen();
            //初始化数据库文件
            InitBaseService.GetInstance().CreateSqlInNormalOpen(cpTypeList, true);
        }

        //处理-睡觉时间 （注意时差：晚上22点）
        private void HandleSleep(int sleepFromHourVal = 22)
        {
            //服务器处于欧洲,不再直接睡眠，而是通过判断，--》当前时间<服务器亚洲时间22点则睡眠
            if (DateTime.Now.Hour < sleepFromHourVal)
                return;
            //判定-->配置->只抓取 （仅且是、否）
            BasicConfigInfo info = BasicConfigService.GetConfigValue();
            bool onlyGrap = info.GrapEntity.OnlyGrapMode.Equals("是");
            if (!onlyGrap)//只有等于 “是” 时才可用
                return;
            //到次日00:00 之间睡眠
            double minute = UtilForDateTime.GetTimeSpanMinutes("23:59:59");
            // The span is turned into whole minutes as text: the minus sign is removed and
            // everything from the decimal point on is dropped. For example, -95.7 becomes "95",
            // and the thread sleeps 95 minutes.
            string tempSleep = minute.ToString();
            tempSleep = tempSleep.Replace("-", "");
            int num = tempSleep.IndexOf(".");
            if (num > 0)
                tempSleep = tempSleep.Substring(0, num);
            int sleepMinute = UtilForParse.ToInt(tempSleep, 0);
            // Zero or a value that does not parse skips the sleep. Otherwise Thread.Sleep blocks
            // the calling thread, and whatever loop called this stops until it wakes.
            if (sleepMinute > 0)
                Thread.Sleep(sleepMinute * 60 * 1000);
        }

        //获取：夜间的CpTypeList彩种集合
        private List<CpType> GetNightCpType()
        {
            // A new list is built on each call, so the caller may change it.
            List<CpType> cpType = new List<CpType>();
            cpType.Add(CpType.XYEB);
            cpType.Add(CpType.XY28);
            cpType.Add(CpType.CAN_ADA);
            return cpType;
        }




    }
}
