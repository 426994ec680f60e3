/*
 * Formats, parses, compares and breaks down dates, taking either DateTime values or date strings.
 * The string overloads parse with DateTime.TryParse and pass the result to the DateTime overloads,
 * so the date-format methods all end in the FormatTime(DateTime) chain. That chain relies on
 * GetWeekInt for week boundaries and GetDayCountBy for month ends. The comparison helpers all go
 * through GetTimeSpan and ToDateTime, and their one-argument forms compare against DateTime.Now
 * rendered with ToString and parsed back. All members are static and keep no state.
 */
using System;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForDateTime
    {
        #region format date

        /// <summary>
        /// 时间格式化为 yyyy-MM-dd HH:mm:ss 的时间格式
        /// </summary>
        public static string FormatStandard(DateTime date)
        {
            return FormatTime(date, DateType._Date_Standard, date.ToString());
        }

        /// <summary>
        /// 时间格式化为 yyyy-MM-dd HH:mm:ss 的时间格式
        /// </summary>
        public static string FormatStandard(string date)
        {
            // Empty or unparseable input comes back as the input string itself, because that
            // string is passed as the default.
            return FormatTime(date, DateType._Date_Standard, date);
        }

        /// <summary>
        /// 对时间格式化后的字符串为指定格式的时间
        /// eg：
        /// DateTime date = DateTime.Now;
        /// 
        /// 获取当前 Date-年月日格式
        /// string nowDateStr = UtilForDateTime.FormatTime(date, DateType._Date_YearMonthDay);
        /// 
        /// 获取当前 Date-年月日时分秒格式
        /// string nowDateStr = UtilForDateTime.FormatTime(date, DateType._Date_Standard);
        /// 
        /// 获取零点 Date-年月日时分秒格式
        /// string nowDateStr = UtilForDateTime.FormatTime(date, DateType._Date_StartTime);
        /// 
        /// 获取天底部值 Date-年月日时分秒格式
        /// string nowDateStr = UtilForDateTime.FormatTime(date, DateType._Date_EndTime);
        /// 
        /// 获取月第一天 Date-年月日格式
        /// string nowDateStr = UtilForDateTime.FormatTime(date, DateType._Date_MonthFirstDay);
        /// 
        /// 获取月的天数--获取月第一天和月天数(00:00:00)
        /// string nowDateStr = UtilForDateTime.FormatTime(date, DateType._Date_MonthLastDay);
        /// 
        /// 获取月的天数--获取月第一天和月天数(23:59:59)
        /// string nowDateStr = UtilForDateTime.FormatTime(date, DateType._Date_MonthLastDayAndEndTime);
        /// 
        /// 获取周第一天 Date-年月日格式
        /// string nowDateStr = UtilForDateTime.FormatTime(date, DateType._Date_WeekFirstDay);
        /// 
        /// 获取周最后一天 Date-年月日格式
        /// string nowDateStr = UtilForDateTime.FormatTime(date, DateType._Date_WeekLastDay);
        /// 
        /// 获取当前小时和分钟 HH:mm 格式
        /// string nowDateStr = UtilForDateTime.FormatTime(date, DateType._Date_HourMinute);
        /// 
        /// 获取时间戳格式
        /// string nowDateStr = UtilForDateTime.FormatTime(date, DateType._Str_TimeStamp);
        /// 
        /// </summary>
        public static string FormatTime(DateTime date, DateType type, string defaultStr = null)
        {
            // The type is tested against each pattern in turn, and the first match returns. A type
            // with no branch returns defaultStr, which is null unless the caller passes one. The
            // *_Dian and *_MaoHao types differ only in the separator before the fraction ('.' or
            // ':') and in having 3 or 4 fraction digits. The start and end literals are pasted
            // into the format strings, so these types keep the date part and fix the time: any
            // time of a day becomes that day at 23:59:59 for _Date_EndTime.
            string startTimeStr = "00:00:00";   //起始时间
            string endTimeStr = "23:59:59";     //结束时间
            //时间格式
            if (type == DateType._Date_Standard_MillSeconds_3_Dian)
                return date.ToString("yyyy-MM-dd HH:mm:ss.fff");
            else if (type == DateType._Date_Standard_MillSeconds_4_Dian)
                return date.ToString("yyyy-MM-dd HH:mm:ss.ffff");
            else if (type == DateType._Date_Standard_MillSeconds_3_MaoHao)
                return date.ToString("yyyy-MM-dd HH:mm:ss:fff");
            else if (type == DateType._Date_Standard_MillSeconds_4_MaoHao)
                return date.ToString("yyyy-MM-dd HH:mm:ss:ffff");
            else if (type == DateType._Date_Standard)
                return date.ToString("yyyy-MM-dd HH:mm:ss");
            else if (type == DateType._Date_YearMonthDay)
                return date.ToString("yyyy-MM-dd");
            else if (type == DateType._Date_HourMinuteSecond)
                return date.ToString("HH:mm:ss");
            else if (type == DateType._Date_HourMinute)
                return date.ToString("HH:mm");
            else if (type == DateType._Date_StartTime)
                return date.ToString("yyyy-MM-dd " + startTimeStr);
            else if (type == DateType._Date_EndTime)
                return date.ToString("yyyy-MM-dd " + endTimeStr);
            else if (type == DateType._Date_MonthFirstDay)
                return date.ToString("yyyy-MM") + "-01";
            else if (type == DateType._Date_MonthFirstDayAndStartTime)
                return date.ToString("yyyy-MM") + "-01 " + startTimeStr;
            else if (type == DateType._Date_MonthLastDay)
            {
                // DaysInMonth already accounts for leap years, so February yields 28 or 29. The
                // count is never below 28, so the day part needs no zero padding.
                int dayCount = GetDayCountBy(date.Year, date.Month);
                return date.ToString("yyyy-MM") + "-" + dayCount.ToString();
            }
            else if (type == DateType._Date_MonthLastDayAndEndTime)
            {
                // Same month end as above, with 23:59:59 appended after a space.
                int dayCount = GetDayCountBy(date.Year, date.Month);
                return date.ToString("yyyy-MM") + "-" + dayCount.ToString() + " " + endTimeStr;
            }
            else if (type == DateType._Date_WeekFirstDay)
            {
                // A week runs Sunday..Saturday: GetWeekInt counts Monday as 1 and Sunday as 7, and
                // % 7 makes Sunday 0. For Wednesday 2024-05-15 (3) the result is 2024-05-12.
                int dayToFirst = GetWeekInt(date) % 7;
                return date.AddDays(-dayToFirst).ToString("yyyy-MM-dd");
            }
            else if (type == DateType._Date_WeekFirstDayAndStartTime)
            {
                // Same Sunday-start week as the branch above, with the time fixed to 00:00:00.
                int dayToFirst = GetWeekInt(date) % 7;
                return date.AddDays(-dayToFirst).ToString("yyyy-MM-dd " + startTimeStr);
            }
            else if (type == DateType._Date_WeekLastDay)
            {
                int dayToFirst = GetWeekInt(date) % 7;
                // With Sunday=0 a week runs Sunday..Saturday, so 6 - dayToFirst reaches Saturday.
                int dayToLast = 6 - dayToFirst;
                // Sunday gives dayToFirst 0, so it moves 6 days ahead; Saturday gives 6, so the
                // date itself is returned.
                return date.AddDays(dayToLast).ToString("yyyy-MM-dd");
            }
            else if (type == DateType._Date_WeekLastDayAndEndTime)
            {
                // Saturday of the same Sunday-start week, at 23:59:59.
                int dayToFirst = GetWeekInt(date) % 7;
                int dayToLast = 6 - dayToFirst;
                return date.AddDays(dayToLast).ToString("yyyy-MM-dd " + endTimeStr);
            }
            //字符串格式
            else if (type == DateType._Str_All)
                return date.ToString("yyyyMMddHHmmss");
            else if (type == DateType._Str_YearMonth)
                return date.ToString("yyyyMM");
            else if (type == DateType._Str_YearMonthDay)
                return date.ToString("yyyyMMdd");
            else if (type == DateType._Str_HourMinute)
                return date.ToString("HHmm");
            else if (type == DateType._Str_HourMinuteSecond)
                return date.ToString("HHmmss");
            else if (type == DateType._Str_HourMinuteSecondMilSecond_3)
                return date.ToString("HHmmssfff");
            else if (type == DateType._Str_HourMinuteSecondMilSecond_4)
                return date.ToString("HHmmssffff");
            else if (type == DateType._Str_TimeStamp)
                return GetTimeStamp(date);
            else
                return defaultStr;
        }

        /// <summary>
        /// 对时间格式化后的字符串为指定格式的时间
        /// </summary>
        public static string FormatTime(string date, DateType type, string defaultStr = null)
        {
            // Null or empty input and unparseable text both yield defaultStr. Only a parsed value
            // reaches the DateTime overload, so the same type rules apply there.
            if (string.IsNullOrEmpty(date))
                return defaultStr;
            DateTime dt = DateTime.Now;
            // TryParse uses the current culture, so which string forms are accepted depends on the
            // machine's culture settings.
            if (DateTime.TryParse(date, out dt))
                return FormatTime(dt, type, defaultStr);
            else
                return defaultStr;
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        public static string GetTimeStamp(DateTime? date = null)
        {
            // Seconds since 1970-01-01 UTC. Fractions are rounded by Convert.ToInt64, e.g. 1.6 s
            // gives 2.
            DateTime dt = DateTime.Now;
            // Without a date, the current time is used. ToUniversalTime treats Local and
            // Unspecified values as local time and converts them, while a Utc value is kept as it
            // is.
            if (date.HasValue && date != null)
                dt = date.Value;
            return Convert.ToInt64((dt.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }

        #endregion

        #region 时间比较

        /// <summary>
        /// 获取时间差
        /// </summary>
        public static TimeSpan GetTimeSpan(string date1, string date2)
        {
            // An empty string on either side yields a zero span without any parsing. Other text
            // goes through ToDateTime, so unparseable text is treated as DateTime.MinValue. The
            // sign follows date1 - date2, positive when date1 is later.
            if (string.IsNullOrEmpty(date1) || string.IsNullOrEmpty(date2))
                return new TimeSpan();
            DateTime dt1 = ToDateTime(date1);
            DateTime dt2 = ToDateTime(date2);
            var timeSpan = dt1 - dt2;
            return timeSpan;
        }
        public static int GetTimeSpanDays(string date)
        {
            // Now is rendered with ToString and parsed back, which drops any fraction of a second
            // before the comparison.
            return GetTimeSpanDays(DateTime.Now.ToString(), date);
        }
        public static int GetTimeSpanDays(string date1, string date2)
        {
            var timeSpan = GetTimeSpan(date1, date2);
            int totalValue = timeSpan.Days;
            // Days is the whole-day part only, so 36 hours gives 1 and -36 hours gives -1, which
            // is made positive here. The result is the absolute gap, whatever the argument order.
            return totalValue >= 0 ? totalValue : totalValue * -1;
        }
        public static double GetTimeSpanHours(string date)
        {
            return GetTimeSpanHours(DateTime.Now.ToString(), date);
        }
        public static double GetTimeSpanHours(string date1, string date2)
        {
            var timeSpan = GetTimeSpan(date1, date2);
            // TotalHours keeps the fraction, so 90 minutes gives 1.5. The sign is dropped, so the
            // order of the two dates doesn't matter.
            double totalValue = timeSpan.TotalHours;
            return totalValue >= 0 ? totalValue : totalValue * -1;
        }
        public static double GetTimeSpanMinutes(string date)
        {
            return GetTimeSpanMinutes(DateTime.Now.ToString(), date);
        }
        public static double GetTimeSpanMinutes(string date1, string date2)
        {
            var timeSpan = GetTimeSpan(date1, date2);
            // Same absolute-value rule as the hour version, counted in minutes; the seconds and
            // milliseconds versions below follow it too.
            double totalValue = timeSpan.TotalMinutes;
            return totalValue >= 0 ? totalValue : totalValue * -1;
        }
        public static double GetTimeSpanSeconds(string date)
        {
            return GetTimeSpanSeconds(DateTime.Now.ToString(), date);
        }
        public static double GetTimeSpanSeconds(string date1, string date2)
        {
            var timeSpan = GetTimeSpan(date1, date2);
            double totalValue = timeSpan.TotalSeconds;
            return totalValue >= 0 ? totalValue : totalValue * -1;
        }
        public static double GetTimeSpanMillSeconds(string date)
        {
            return GetTimeSpanMillSeconds(DateTime.Now.ToString(), date);
        }
        public static double GetTimeSpanMillSeconds(string date1, string date2)
        {
            var timeSpan = GetTimeSpan(date1, date2);
            double totalValue = timeSpan.TotalMilliseconds;
            return totalValue >= 0 ? totalValue : totalValue * -1;
        }

        //时间比较
        public static bool IsLessThan(string date1, string date2)
        {
            // The negation of IsLargeThan, so equal dates, empty strings and other zero spans all
            // return true here.
            return IsLargeThan(date1, date2) ? false : true;
        }
        public static bool IsLargeThan(string date1, string date2)
        {
            var timeSpan = GetTimeSpan(date1, date2);
            double totalValue = timeSpan.TotalSeconds;
            // Strictly greater than zero: true only when date1 is later than date2, and ties give
            // false.
            return totalValue > 0;
        }

        #endregion

        #region 日期格式化

        //格式化2位
        public static string FormatTwoBit(string str)
        {
            // Null or empty gives an empty string, and non-numeric text is returned unchanged.
            // Numeric text goes through the int overload, so "7" becomes "07".
            if (string.IsNullOrEmpty(str))
                return "";
            int val = 0;
            if (!int.TryParse(str, out val))
                return str;
            else
                return FormatTwoBit(val);
        }
        public static string FormatTwoBit(int val)
        {
            // Pads only values below 10: 7 gives "07", 12 gives "12", and 123 stays "123".
            string retStr = val >= 10 ? val.ToString() : "0" + val.ToString();
            return retStr;
        }
 
        // 获取10天以内日期的将条件
        public static string GetDateWhereStr(string columnName, int? days)
        {
            // "1=1" is a match-all predicate and "1=0" (no day in the window) a match-none one, so
            // callers can always append the result after WHERE.
            if (!days.HasValue || string.IsNullOrEmpty(columnName))
                return "1=1";

            int tempDays = days.Value;
            // The window is capped at 10 and starts today, so days=3 covers today, yesterday and
            // the day before. With days <= 0 no day is left and the result is "1=0".
            if (tempDays >= 10) tempDays = 10;

            string tempDateString = string.Empty;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < tempDays; i++)
            {
                // Day i counts back from today, so i = 0 is today. Each date is rendered as
                // yyyyMMdd and matched as a substring of the column.
                tempDateString = FormatTime(DateTime.Now.AddDays(-i), DateType._Str_YearMonthDay, null);
                sb.AppendFormat(" {0} like '%{1}%'", columnName, tempDateString);

                // The separator goes only between terms. For two days the result reads " col like
                // '%A%' or col like '%B%'", with A today and B yesterday, including the leading
                // space.
                if (i != tempDays - 1)
                    sb.Append(" or");
            }

            return sb.Length > 0 ? sb.ToString() : "1=0";
        }

        #endregion

        #region 获取日期信息

        /// <summary>
        /// 字符串转日期
        /// </summary>
        public static DateTime ToDateTime(string date)
        {
            // DateTime.TryParse sets its out value to DateTime.MinValue on failure. Both branches
            // therefore return either the parsed date or MinValue, and the initial Now never
            // survives.
            DateTime dateDt = DateTime.Now;
            if (DateTime.TryParse(date, out dateDt))
                return dateDt;
            else
                return dateDt;
        }

        /// <summary>
        /// 判断是否闰年
        /// </summary>
        public static bool IsRunNian(int year)
        {
            // Gregorian rule: divisible by 4 but not by 100, or divisible by 400. So 1900 gives
            // false, while 2000 and 2024 give true.
            if (year % 4 == 0 && year % 100 != 0)
                return true;
            if (year % 400 == 0)
                return true;
            return false;
        }

        /// <summary>
        /// 获得月的天数
        /// </summary>
        public static int GetDayCountBy(int year, int month)
        {
            // DaysInMonth throws ArgumentOutOfRangeException for a month outside 1 to 12 or a year
            // outside 1 to 9999. FormatTime passes only parts of an existing DateTime, which are
            // always in range.
            int days = DateTime.DaysInMonth(year, month);
            return days;
        }

        /// <summary>
        /// 获取周几的字符串-周一 格式
        /// </summary>
        public static string GetWeekStrShort(DateTime date)
        {
            // Every DayOfWeek value has its own case, so the empty default is reached only for a
            // value cast from outside the enum; GetWeekStr below follows the same rule.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday: return "周一";
                case DayOfWeek.Tuesday: return "周二";
                case DayOfWeek.Wednesday: return "周三";
                case DayOfWeek.Thursday: return "周四";
                case DayOfWeek.Friday: return "周五";
                case DayOfWeek.Saturday: return "周六";
                case DayOfWeek.Sunday: return "周日";
                default: return "";
            }
        }

        /// <summary>
        /// 获取周几的字符串-星期一 格式
        /// </summary>
        public static string GetWeekStr(DateTime date)
        {
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday: return "星期一";
                case DayOfWeek.Tuesday: return "星期二";
                case DayOfWeek.Wednesday: return "星期三";
                case DayOfWeek.Thursday: return "星期四";
                case DayOfWeek.Friday: return "星期五";
                case DayOfWeek.Saturday: return "星期六";
                case DayOfWeek.Sunday: return "星期日";
                default: return "";
            }
        }

        /// <summary>
        /// 获取周几的int值
        /// </summary>
        public static int GetWeekInt(DateTime date)
        {
            // Monday-based numbering from 1 to 7, with Sunday as 7. FormatTime takes this value
            // modulo 7 to get a Sunday-start week.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday: return 1;
                case DayOfWeek.Tuesday: return 2;
                case DayOfWeek.Wednesday: return 3;
                case DayOfWeek.Thursday: return 4;
                case DayOfWeek.Friday: return 5;
                case DayOfWeek.Saturday: return 6;
                case DayOfWeek.Sunday: return 7;
                default: return 0;
            }
        }

        /// <summary>
        /// 获取月的字符串格式
        /// </summary>
        public static string GetMonthStr(int month)
        {
            // Same padding as FormatTwoBit: 3 gives "03", 11 gives "11".
            return month < 10 ? "0" + month.ToString() : month.ToString();
        }

        /// <summary>
        /// 获取天的字符串格式
        /// </summary>
        public static string GetDayStr(int day)
        {
            // Pads single-digit days the same way: 5 gives "05".
            return day < 10 ? "0" + day.ToString() : day.ToString();
        }

        #endregion
    }
}
