/*
 * Computes draw times, polling intervals and active hours for lottery types. Most answers come
 * from the type's entry in StaticEntity.cpTypeList: start and end time, the draw interval
 * OpenRate, MaxRank and the abort settings. A few types, such as ChongQing, XinJiang, TianJin and
 * SF, have hard-coded schedules. IsStart, IsEnd and GrapOver feed CheckNeedGrapOrNot, which uses
 * the latest fetched NumberInfo to decide whether another fetch is due. Every check reads
 * DateTime.Now, so results follow the local clock.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    //时间服务
    public class TimeService
    {
        //属性
        DateTime startTime;//开奖时间
        /// <summary>
        /// These fields hold intermediate values of the private GetOpenTimeBy and are assigned
        /// before each use, so nothing carries over between calls.
        /// </summary>
        int addMinutes = 0;//相加时间
        DateTime openTime;//开奖时间点
        private static TimeService instance;
        public static TimeService GetInstance()
        {
            if (instance == null)
                instance = new TimeService();
            return instance;
        }


        #region 特色玩法

        /// <summary> 获取-开奖时间 
        /// </summary>重庆幸运农场-20分钟-8-22
        /// <param name="date"></param>
        /// <param name="rank"></param>
        /// <returns></returns>
        private string GetOpenTimeByRank_CQ_20(DateTime? date, int rank)
        {
            // Ranks 1 to 9 run every 20 minutes from 00:30, so rank 9 gives 03:10. Ranks from 10
            // on restart at 07:30, so rank 10 gives 07:30 and rank 20 gives 10:50.
            DateTime dt = date.HasValue ? date.Value : DateTime.Now;
            string AMZero = dt.ToString("yyyy-MM-dd") + " 00:30:00";//上午开始时间
            string PMZero = dt.ToString("yyyy-MM-dd") + " 07:30:00";//下午开始时间
            DateTime? result = null;
            if (rank >= 1 && rank <= 9)//如：1 - 9期
            {
                int j = 20 * (rank - 1);
                result = DateTime.Parse(AMZero).AddMinutes(j);
            }
            else if (rank >= 10)//下午：10期以后
            {
                int j = 20 * (rank - 10);
                result = DateTime.Parse(PMZero).AddMinutes(j);
            }
            // A rank below 1 leaves result null, and result.Value then throws
            // InvalidOperationException.
            return TimeBaseService.GetInstance().FormatTime(result.Value, DateType._Date_HourMinuteSecond);
        }
        #endregion

        /// <summary>
        /// 获取-开奖时间 
        /// </summary>
        /// <param name="date"></param>
        /// <param name="rank"></param>
        /// <returns></returns>
        private string GetOpenTimeByRank_CQ(DateTime? date, int rank)
        {
            // There are three blocks. Ranks 1 to 23 run every 5 minutes from 00:05 (rank 23 is
            // 01:55). Ranks 24 to 96 run every 10 minutes from 10:00 (rank 96 is 22:00). Ranks 97
            // to 120 run every 5 minutes after 22:00 counting from rank 96, so rank 97 is 22:05
            // and rank 120 rolls over to 00:00 of the next day.
            DateTime dt = date.HasValue ? date.Value : DateTime.Now;
            string AMZero = dt.ToString("yyyy-MM-dd") + " 00:05:00";//凌晨开始时间
            string PMZero = dt.ToString("yyyy-MM-dd") + " 10:00:00";//上午开始时间
            string NightZero = dt.ToString("yyyy-MM-dd") + " 22:00:00";//夜间开始时间
            DateTime? result = null;

            if (rank >= 1 && rank < 24)//如：1 - 23期
            {
                int left = 5 * (rank - 1);
                result = DateTime.Parse(AMZero).AddMinutes(left);
            }
            else if (rank >= 24 && rank <= 96)//如：24 - 96期
            {
                int left = 10 * (rank - 24);
                result = DateTime.Parse(PMZero).AddMinutes(left);
            }
            else if (rank > 96 && rank <= 120)//如：97 - 120期
            {
                int left = 5 * (rank - 96);
                result = DateTime.Parse(NightZero).AddMinutes(left);
            }
            // A rank outside 1 to 120 leaves result null, so result.Value throws.
            return TimeBaseService.GetInstance().FormatTime(result.Value, DateType._Date_HourMinute);
        }

        /// <summary> 获取-开奖时间 
        /// </summary>
        /// <param name="date"></param>
        /// <param name="rank"></param>
        /// <returns></returns>
        private string GetOpenTimeBy(DateTime? date, CpType cpType, int rank, int openRate)
        {
            //起始时间
            startTime = GetStartTimeBy(date, cpType, true);
            // Draw n comes n-1 intervals after the start. With start 09:00, OpenRate 5 and rank 3,
            // openTime is 09:10.
            addMinutes = openRate * (rank - 1);
            openTime = startTime.AddMinutes(addMinutes);

            #region 对于某些特殊情况进行处理-->凌晨几点钟后，该彩票已经封盘，如果发现该彩票的期号索引超过该时间点，则开奖时间+限制时间（通常为10分钟）
            string enumName = cpType.ToString();
            EnumAttrCpType cpTypeInfo = StaticEntity.cpTypeList.Find(c => c.CpTypeConfig.EnumName == enumName);
            // When the type has an AbortRankIndex, ranks beyond it are pushed back by
            // AbortMinutes. For example, AbortRankIndex 2 and AbortMinutes 10 turn rank 3's 09:10
            // into 09:20. AbortMinutes must then be set, or .Value throws.
            if (cpTypeInfo != null && cpTypeInfo.CpTypeConfig.AbortRankIndex.HasValue)
            {
                //当前期号索引超过限制期号时，比如香港六合彩的
                if (rank > cpTypeInfo.CpTypeConfig.AbortRankIndex.Value)
                    openTime = openTime.AddMinutes(cpTypeInfo.CpTypeConfig.AbortMinutes.Value);
            }
            #endregion

            return TimeBaseService.GetInstance().FormatTime(openTime, DateType._Date_HourMinuteSecond);
        }

        //获取-开奖时间（按彩种）
        public string GetOpenTimeBy(CpType cpType, DateTime? date, int rank)
        {
            string openTimeText = string.Empty;
            // ChongQing uses the fixed 20-minute schedule. Every other type needs a configuration
            // entry, and without one the result is an empty string.
            if (cpType == CpType.ChongQing)
            {
                openTimeText = GetOpenTimeByRank_CQ_20(date, rank);
            }
            else
            {
                string enumName = cpType.ToString();
                EnumAttrCpType cpInfo = StaticEntity.cpTypeList.Find(c => c.CpTypeConfig.EnumName == enumName);
                // OpenRate is stored as text and read with int.Parse, so a value that is not an
                // integer throws FormatException.
                if (cpInfo != null)
                    openTimeText = GetOpenTimeBy(date, cpType, rank, int.Parse(cpInfo.CpTypeConfig.OpenRate));
            }
            return openTimeText;
        }


        //获取程序睡眠毫秒值
        private int GetSleepTimeBy(CpType cpType, string latestDate)
        {
            // ChongQing gets the window-based interval; XinJiang, SF and AMLHC get the 10-minute
            // interval; any other type gets a fixed 5 seconds.
            switch (cpType)
            {
                case CpType.ChongQing://该类彩票-以10分钟为开奖速度 获取
                    return GetSleepTime_CQ(latestDate);

                case CpType.XinJiang://该类彩票-以10分钟为开奖速度 获取
                case CpType.SF:
                case CpType.AMLHC:
                    return GetSleepTime_10(latestDate);
                default://该类彩票-实时开奖 
                    return 5000;//5000-20000 -IP频繁会被封禁,如果是5秒刷新一次则可能十分钟后返回openCode,代码存在循环限制
            }
        }

        //获取程序睡眠毫秒值
        private int GetSleepTimeBy(List<DateTime> latestDateList)
        {
            //获取集合当中的最近时间
            DateTime dateTime = latestDateList[0];
            // The loop keeps the earliest date. The list must hold at least one item, because
            // index 0 is read first.
            for (int m = 0; m < latestDateList.Count; m++)
            {
                if (latestDateList[m] <= dateTime)
                    dateTime = latestDateList[m];
            }
            //最近时间-当前时间，剩余不足1分钟时5秒后再试
            TimeSpan time = dateTime - DateTime.Now;
            // Only Hours and Minutes are used, so seconds are dropped and whole days ignored. A
            // time already past gives a negative value and falls into the 5-second case.
            int leftTime = time.Hours * 60 + time.Minutes;
            if (leftTime <= 1)
                return 5000;
            // For example, 2 minutes left gives (270 - 120) * 1000 = 150000 ms, and 4 minutes left
            // gives 30000 ms.
            int sleepTime = (270 - leftTime * 60) * 1000;
            return sleepTime;
        }

        //获取程序睡眠毫秒值
        private int GetSleepTime_CQ(string latestDate)
        {
            if (string.IsNullOrEmpty(latestDate))
                return 5000;
            DateTime now = DateTime.Now;
            DateTime latest = DateTime.Parse(latestDate);
            // All three boundaries are on today's date: 01:55 ends the early-morning block, 10:00
            // starts the day block and 22:00 starts the night block. minutes below is the whole
            // number of minutes since the latest draw.
            DateTime startAM = DateTime.Parse(now.Year + "-" + now.Month + "-" + now.Day + " 10:00");
            DateTime startPM = DateTime.Parse(now.Year + "-" + now.Month + "-" + now.Day + " 22:00");
            DateTime endTime = DateTime.Parse(now.Year + "-" + now.Month + "-" + now.Day + " 01:55");
            int sleepTime = 0;
            TimeSpan time = now - latest;
            int minutes = time.Hours * 60 + time.Minutes;
            // Between 01:55 and 10:00, a latest draw from before 01:55 means polling resumes after
            // 1 second. Otherwise the wait equals the minutes already passed since that draw.
            if (now > endTime && now <= startAM)//凌晨到上午-10:00封盘开始时间
            {
                if (latest < endTime)
                    return 1000;

                sleepTime = minutes * 60 * 1000;
            }
            else if (now > startAM && now <= startPM)//上午到晚上
            {
                //距离上次10分钟多个几秒值-避免采集的不是最新数据
                if ((minutes >= 10 && minutes < 15) || minutes == 0)
                    sleepTime = 5000;//5秒同步一次
                else if (minutes >= 15)
                    sleepTime = 1000;//立即获取更新号码
                else
                    sleepTime = (10 - minutes) * 60 * 1000;
            }
            else if (now > startPM)//晚上到凌晨
            {
                // After 22:00 the cycle is 5 minutes. A gap of 5 or more minutes, or 0, polls
                // every 5 seconds; otherwise the code waits out the rest, so 3 minutes gives
                // 120000 ms.
                if (minutes >= 5 || minutes == 0)
                    sleepTime = 5000;//5秒同步一次
                else
                    sleepTime = (5 - minutes) * 60 * 1000;
            }
            else if (now <= endTime)//防止凌晨三四点直接开始获取新号，导致反复捕捉
            {
                // Up to 01:55 the same 5-minute wait applies, except that a gap of 2 minutes, not
                // 0, switches to 5-second polling.
                if (minutes >= 5 || minutes == 2)
                    sleepTime = 5000;//5秒同步一次
                else
                    sleepTime = (5 - minutes) * 60 * 1000;
            }
            else
                sleepTime = 1000;                

            return sleepTime;
        }
        //获取程序睡眠毫秒值
        private int GetSleepTime_10(string latestDate)
        {
            if (string.IsNullOrEmpty(latestDate))
                return 5000;
            DateTime now = DateTime.Now;
            DateTime latest = DateTime.Parse(latestDate);
            TimeSpan time = now - latest;
            int minutes = time.Hours * 60 + time.Minutes;

            int sleepTime = 0;

            // This uses the same 10-minute rule as the daytime ChongQing case, but the long wait
            // ends 30 seconds early: 3 minutes elapsed gives (10 - 3) * 60000 - 30000 = 390000 ms.
            if ((minutes >= 10 && minutes < 15) || minutes == 0)
                sleepTime = 5000;//5秒同步一次
            else if (minutes >= 15)
                sleepTime = 1000;//立即获取更新号码
            else
                sleepTime = (10 - minutes) * 60 * 1000-30000;

            return sleepTime;
        }
        //获取程序睡眠毫秒值（利用彩种获取的最近开奖时间）-5分钟
        private int GetSleepTime_5(string latestDate)
        {
            if (string.IsNullOrEmpty(latestDate))
                return 5000;

            DateTime now = DateTime.Now;
            DateTime latest = DateTime.Parse(latestDate);

            TimeSpan time = now - latest;
            int sleepTime = 0;
            int leftMinutes = time.Hours * 60 + time.Minutes;
            // The cycle is 5 minutes. A gap of 4 or more minutes polls every 5 seconds; otherwise
            // the wait ends 30 seconds before the next draw, so 2 minutes gives (5 - 2) * 60000 -
            // 30000 = 150000 ms.
            if (leftMinutes >= 5 || leftMinutes == 4)
                sleepTime = 5000;//5秒同步一次
            else
                sleepTime = (5 - leftMinutes) * 60 * 1000-30000;

            return sleepTime;
        }

        //获取开始时间
        public DateTime GetStartTimeBy(DateTime? date, CpType cpType, bool isStandard)//isStandard 为false代表提前2分钟
        {
            //枚举转换为字符串
            string enumName = cpType.ToString();
            EnumAttrCpType cpInfo = StaticEntity.cpTypeList.Find(c => c.CpTypeConfig.EnumName == enumName);
            DateTime dt = date.HasValue ? date.Value : DateTime.Now;
            // The start time falls on the requested date, or on today's date when none is given.
            // StartTime is expected as "HH:mm", and ":00" is appended to it.
            if (cpInfo != null) { dt = DateTime.Parse(dt.ToShortDateString() + " " + cpInfo.CpTypeConfig.StartTime + ":00"); }
            else  { dt = dt.Date; }
            // Without a configuration entry the start is midnight of the date. isStandard false
            // moves it 2 minutes earlier, so StartTime 09:00 gives 08:58.
            if (isStandard)
                return dt;
            return dt.AddMinutes(-2);
        }
        //获取结束时间
        public DateTime? GetEndTimeBy(DateTime? date, CpType cpType, bool isStandard)//isStandard 为false代表靠后5分钟
        {
            //枚举转换为字符串
            string enumName = cpType.ToString();
            EnumAttrCpType cpInfo = StaticEntity.cpTypeList.Find(c => c.CpTypeConfig.EnumName == enumName);
            // The end time is always built on the current date from DateTime.Now. EndTime is
            // appended without adding ":00", and a type without configuration ends at 23:59:59.
            DateTime dt = DateTime.Now;
            if (cpInfo != null) { dt = DateTime.Parse(dt.ToShortDateString() + " " + cpInfo.CpTypeConfig.EndTime); }
            else { dt = DateTime.Parse(dt.ToShortDateString() + " 23:59:59"); }
            // isStandard false moves the end 5 minutes later, so an EndTime of 23:00 gives 23:05.
            if (isStandard)
                return dt;
            return dt.AddMinutes(5);
        }

        //检测 开始/结束 时间 
        public bool CheckStartBy(int hour, int minutes)
        {
            //如果时间已过，则开始
            DateTime now = DateTime.Now;
            // Returns true once the time of day reaches hour:minutes. For example, CheckStartBy(9,
            // 50) is false at 09:49 and true from 09:50 until midnight.
            if (now.Hour > hour)
                return true;
            else if (now.Hour < hour)
                return false;
            //如果时间未到，则返回暂停
            else if (now.Hour == hour)
            {
                if (now.Minute >= minutes)
                    return true;
                return false;
            }

            return false;
        }
        public bool CheckEndBy(int hour, int minutes, int? rangEndHour)
        {
            DateTime now = DateTime.Now;
            // With rangEndHour set, the result is true only for hours from rangEndHour up to, but
            // not including, hour, and minutes is ignored: CheckEndBy(7, 0, 2) is true from 02:00
            // to 06:59. Without rangEndHour, the check works like CheckStartBy.
            if (rangEndHour != null)
            {
                //注意：为-时-区间判断
                if (now.Hour >= rangEndHour && now.Hour < hour)
                    return true;
            }
            else
            {
                //如果时间已过，则开始
                if (now.Hour > hour)
                    return true;
                else if (now.Hour < hour)
                    return false;
                //如果时间未到，则返回暂停
                else if (now.Hour == hour)
                {
                    if (now.Minute >= minutes)
                        return true;
                    return false;
                }
            }

            return false;
        }


        #region 彩种开启与关闭时间

        //检测-是否开始
        public bool IsStart(CpType cpType)
        {
            DateTime now = DateTime.Now;
            // The first five types start at fixed local times. KL10_TJ, XYNC, HNNC and KL10_GD,
            // and every type not in the switch, count as started at any time.
            switch (cpType)
            {
                case CpType.ChongQing:
                    return CheckStartBy(7, 30);
                //1.10.20-23（10分开奖-1分至10分封盘）；23.45-4.10（20分开奖）
                case CpType.XinJiang:
                    return CheckStartBy(10, 20);
                case CpType.TianJin://1.09.50-2（10分开奖-9分至10分封盘）；2.00-10.10（20分开奖）
                    return CheckStartBy(9, 50);
                case CpType.SF://注意-时间做了微调
                    return CheckStartBy(9, 10);
                case CpType.AMLHC:
                    return CheckStartBy(9, 10);
                case CpType.KL10_TJ:
                case CpType.XYNC://注意-时间做了微调
                case CpType.HNNC:
                case CpType.KL10_GD:
                    return true;
            }

            //强制开始
            string enumName = cpType.ToString();
            EnumAttrCpType cpInfo = StaticEntity.cpTypeList.Find(c => c.CpTypeConfig.EnumName == enumName);
            if (cpInfo != null && cpInfo.CpTypeConfig.MaxRank >= 200)
                return true;
            return true;
        }
        //检测-是否停止:结束
        public bool IsEnd(CpType cpType)
        {
            DateTime now = DateTime.Now;
            // ChongQing and XinJiang count as ended only inside a night range (02:00 to 06:59 and
            // 02:00 to 09:59). TianJin counts as ended from 21:50 and SF from 23:10 until
            // midnight. The four types listed last never end.
            switch (cpType)
            {
                case CpType.ChongQing:
                    return CheckEndBy(7, 0, 2);
                //1.10.20-23（10分开奖-1分至10分封盘）；23.45-4.10（20分开奖）
                case CpType.XinJiang:
                    return CheckEndBy(10, 10, 2);
                //1.09.50-2（10分开奖-9分至10分封盘）；2.00-10.10（20分开奖）
                case CpType.TianJin:
                    return CheckEndBy(21, 50, null);//因延迟停止
                case CpType.SF:
                    return CheckEndBy(23, 10, null);
                case CpType.KL10_TJ:
                case CpType.XYNC://注意-时间做了微调
                case CpType.HNNC://注意-时间做了微调
                case CpType.KL10_GD:
                    return false;
            }
            //强制不停止
            string enumName = cpType.ToString();
            EnumAttrCpType cpInfo = StaticEntity.cpTypeList.Find(c => c.CpTypeConfig.EnumName == enumName);
            // Types with a MaxRank of 96 or more never end here. The rest end once now reaches the
            // configured end time plus 5 minutes, since isStandard is false.
            if (cpInfo != null && cpInfo.CpTypeConfig.MaxRank >= 96)
                return false;
            //其它情况:当前时间是否过了结束时间
            DateTime? endTime = GetEndTimeBy(null, cpType,false);
            if (endTime != null && DateTime.Now >= endTime.Value)
                return true;

            return false;
        }

        //检测-是否抓完
        public bool GrapOver(EnumAttrCpType info, NumberInfo latestNumber)
        {
            //最大号码
            int maxNumber = info.CpTypeConfig.MaxRank;
            //当前号码
            int latestNumberRankIndex = latestNumber.RankId;
            // True when the latest rank has reached the configured number of periods per day. Both
            // info and latestNumber must be non-null.
            return latestNumberRankIndex >= maxNumber;
        }

        //检测-是否需要抓取（由于下期开奖时间倒计时时间精确，所以需要判断近期开奖时间是否已到）
        public bool CheckNeedGrapOrNot(CpType cpType, NumberInfo latestNumber)
        {
            // If no number has been fetched yet, a fetch is always due.
            if (latestNumber == null)
                return true;
            //高频彩票，开奖间隔不超过4分钟-可以认为是高频，此时正常获取数据
            string enumName = cpType.ToString();
            EnumAttrCpType info = StaticEntity.cpTypeList.Find(c => c.EnumName == enumName);
            // Types that draw every 4 minutes or less are always fetched. The later branches read
            // info without a null check, so a type without a configuration entry must not reach
            // them.
            if (info != null && int.Parse(info.CpTypeConfig.OpenRate) <= 4)
                return true;
            //检测开始时间,一旦开始不设置停止时间
            bool started = IsStart(cpType);
            // Before the start time nothing is fetched, whatever the latest number is.
            if (!started)
                return false;
            //检测结束时间
            bool ended = IsEnd(cpType);
            // After the end time a fetch is still due until GrapOver reports that the last rank
            // has been fetched.
            if (ended)
            {
                //检测是否已经全部抓完
                bool grapOver = GrapOver(info, latestNumber);
                if (grapOver)
                    return false;
                return true;
            }
            else
            {
                //获取到时间时，--当前时间-开奖时间——>符合间隔则继续抓取
                if (!string.IsNullOrEmpty(latestNumber.Time))
                {
                    DateTime time = DateTime.Now;
                    if (DateTime.TryParse(latestNumber.Time, out time))
                    {
                        TimeSpan ltime = DateTime.Now - time;
                        // A fetch is due only once at least one draw interval has passed since the
                        // latest draw. With OpenRate 10 and the latest draw at 14:00, the result
                        // is false at 14:07 and true from 14:10. An empty time, or one that does
                        // not parse, falls back to fetching.
                        int minutes = ltime.Hours * 60 + ltime.Minutes;
                        int rateTime = UtilForParse.ToInt(info.CpTypeConfig.OpenRate, 0);
                        if (minutes >= rateTime)//超过开奖间隔才请求后台,以防少数据
                            return true;
                        else
                            return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                    return true;
            }
        }
        #endregion

    }
}
