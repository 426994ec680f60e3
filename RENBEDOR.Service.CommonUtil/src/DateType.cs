namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 时间格式类型（UtilForDateTime.FormatTime）
    /// </summary>
    public enum DateType
    {
        /// <summary>
        /// yyyy-MM-dd HH:mm:ss.fff
        /// </summary>
        _Date_Standard_MillSeconds_3_Dian,
        /// <summary>
        /// yyyy-MM-dd HH:mm:ss.ffff
        /// </summary>
        _Date_Standard_MillSeconds_4_Dian,
        /// <summary>
        /// yyyy-MM-dd HH:mm:ss:fff
        /// </summary>
        _Date_Standard_MillSeconds_3_MaoHao,
        /// <summary>
        /// yyyy-MM-dd HH:mm:ss:ffff
        /// </summary>
        _Date_Standard_MillSeconds_4_MaoHao,
        /// <summary>
        /// yyyy-MM-dd HH:mm:ss
        /// </summary>
        _Date_Standard,
        /// <summary>
        /// yyyy-MM-dd
        /// </summary>
        _Date_YearMonthDay,
        /// <summary>
        /// HH:mm:ss
        /// </summary>
        _Date_HourMinuteSecond,
        /// <summary>
        /// HH:mm
        /// </summary>
        _Date_HourMinute,
        /// <summary>
        /// yyyy-MM-dd 00:00:00
        /// </summary>
        _Date_StartTime,
        /// <summary>
        /// yyyy-MM-dd 23:59:59
        /// </summary>
        _Date_EndTime,
        /// <summary>
        /// 月第一天 yyyy-MM-01
        /// </summary>
        _Date_MonthFirstDay,
        /// <summary>
        /// 月第一天 yyyy-MM-01 00:00:00
        /// </summary>
        _Date_MonthFirstDayAndStartTime,
        /// <summary>
        /// 月最后一天 yyyy-MM-dd
        /// </summary>
        _Date_MonthLastDay,
        /// <summary>
        /// 月最后一天 yyyy-MM-dd 23:59:59
        /// </summary>
        _Date_MonthLastDayAndEndTime,
        /// <summary>
        /// 周第一天 yyyy-MM-dd
        /// </summary>
        _Date_WeekFirstDay,
        /// <summary>
        /// 周第一天 yyyy-MM-dd 00:00:00
        /// </summary>
        _Date_WeekFirstDayAndStartTime,
        /// <summary>
        /// 周最后一天 yyyy-MM-dd
        /// </summary>
        _Date_WeekLastDay,
        /// <summary>
        /// 周最后一天 yyyy-MM-dd 23:59:59
        /// </summary>
        _Date_WeekLastDayAndEndTime,
        /// <summary>
        /// yyyyMMddHHmmss
        /// </summary>
        _Str_All,
        /// <summary>
        /// yyyyMM
        /// </summary>
        _Str_YearMonth,
        /// <summary>
        /// yyyyMMdd
        /// </summary>
        _Str_YearMonthDay,
        /// <summary>
        /// HHmm
        /// </summary>
        _Str_HourMinute,
        /// <summary>
        /// HHmmss
        /// </summary>
        _Str_HourMinuteSecond,
        /// <summary>
        /// HHmmssfff
        /// </summary>
        _Str_HourMinuteSecondMilSecond_3,
        /// <summary>
        /// HHmmssffff
        /// </summary>
        _Str_HourMinuteSecondMilSecond_4,
        /// <summary>
        /// 时间戳
        /// </summary>
        _Str_TimeStamp
    }
}
