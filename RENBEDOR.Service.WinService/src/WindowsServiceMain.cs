/*
 * Runs jobs configured in the PublicServiceParam table on a schedule. Each active row is loaded
 * into a static list, checked to see whether it is due, and its method is invoked through
 * UtilForAssembly.InvokeMethod with a DLL path and full type name. A row is due either at fixed
 * clock times in ExecuteTargetTime or, when that is empty, after an hour, minute or second
 * interval. After jobs run, Start writes LastExecuteTime and NextExecuteTime back, reloads the
 * list and lets AdjustData repair missing, overdue or changed next times. GetSleepTime then uses
 * the earliest next time to set the service-mode sleep. All shared state, including the re-entry
 * flags, lives in the static WindowsServiceStatic class.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;

namespace RENBEDOR.Service.WinService
{
    /// <summary>
    /// 公共定时器服务
    /// </summary>
    public class WindowsServiceMain
    {
        /// <summary>
        /// Shared by every caller of GetInstance; the scheduling state itself is static in
        /// WindowsServiceStatic, so it is shared even by instances made with the public
        /// constructor.
        /// </summary>
        private static  WindowsServiceMain instance = null;
        private static object lockObj = new object();

        /// <summary>
        /// 获取单例对象，主要是为了方便在主函数中调用里面的方法
        /// </summary>
        /// <returns></returns>
        public static WindowsServiceMain GetInstance()
        {
            // The lock makes the null check and the creation one step, so concurrent first calls
            // still get a single instance.
            lock (lockObj)
            {
                if (instance == null)
                {
                    instance = new WindowsServiceMain();
                }
                return instance;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public WindowsServiceMain()
        {
        }

        /// <summary>
        /// 启动方法
        /// </summary>
        public void Start()
        {
            try
            {
                // On the first pass only, isMethodRunning is raised while the database name is set
                // and the config is loaded, so a concurrent Start returns at the check below
                // instead of running jobs on a half-loaded list.
                if (WindowsServiceStatic.isFirstRunning)
                {
                    WindowsServiceStatic.isMethodRunning = true;
                    SetDefaultDbName();
                    SetConfigParamList();
                    WindowsServiceStatic.isFirstRunning = false;
                    WindowsServiceStatic.isSleeping = false;
                    WindowsServiceStatic.isMethodRunning = false;
                }
                // A pass that is already sleeping or running jobs makes other Start calls return
                // at once; these two flags are what keep passes from overlapping.
                if (WindowsServiceStatic.isSleeping)
                {
                    return;
                }
                if (WindowsServiceStatic.isMethodRunning)
                {
                    return;
                }
                List<PublicServiceParamEntity> configParamsList = WindowsServiceStatic.configParamsList;
                // When there are no active rows, this call waits 15 minutes, reloads the list and
                // returns without running anything; the next Start call uses whatever was loaded.
                if (configParamsList == null || configParamsList.Count == 0)
                {
                    Thread.Sleep(15 * 60 * 1000);
                    SetConfigParamList();
                    return;
                }
                WindowsServiceStatic.isMethodRunning = true;
                PublicServiceParamEntity entity = null;
                bool isNeed = false;
                int influenceNum = 0;

                // Jobs run in list order, which is OrderIndex ascending from GetConfig; rows
                // missing a namespace, class or method name are skipped and not counted.
                for (int i = 0; i < configParamsList.Count; i++)
                {
                    if (i == 0)
                    {
                        influenceNum = 0;
                    }
                    entity = configParamsList[i];
                   
                    if (string.IsNullOrEmpty(entity.NameSpace))
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(entity.ClassName))
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(entity.MethodName))
                    {
                        continue;
                    }
                    // A non-empty ExecuteTargetTime means clock-time scheduling, and the interval
                    // fields are ignored for the due check; otherwise the interval from
                    // ExecuteHours, ExecuteMinutes or ExecuteSeconds applies.
                    if (!string.IsNullOrEmpty(entity.ExecuteTargetTime))
                    {
                        isNeed = NeedInvokeMethodByTargetTime(entity);
                    }
                    else
                    {
                        isNeed = NeedInvokeMethodByTimeSpan(entity);
                    }

                    if (!isNeed)
                    {
                        continue;
                    }
                    // InvokeMethod writes the new times to the database, but the in-memory list is
                    // refreshed only after the loop, so each row is checked once per pass.
                    InvokeMethod(entity);
                    influenceNum++;
                }
                WindowsServiceStatic.isMethodRunning = false;
                // If any job ran, the list is reloaded to pick up the times just written;
                // AdjustData then fixes missing or overdue next times and reloads again if it
                // changed any rows.
                if (influenceNum > 0)
                {
                    SetConfigParamList();
                    AdjustData();
                }
                // Only when the StartType app setting is exactly "WindowsService" does the pass
                // sleep here until shortly before the next due time; in any other mode Start
                // returns at once and the caller sets the pace.
                string startType = UtilForAppConfig.GetAppSettingVal("StartType", "");
                int sleepTime = 0;
                if (startType.Equals("WindowsService"))
                {
                    // isSleeping stays true for the whole sleep, so any other Start call made
                    // meanwhile returns immediately.
                    WindowsServiceStatic.isSleeping = true;
                    sleepTime = GetSleepTime();
                    Thread.Sleep(sleepTime * 1000);
                    WindowsServiceStatic.isSleeping = false;
                }
            }
            catch (Exception e)
            {
                // Errors from the pass are logged by message only and not rethrown.
                UtilForLog.Insert("[ 映射处理 ] 异常：" + e.Message);
            }
        }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="entity"></param>
        private void InvokeMethod(PublicServiceParamEntity entity)
        {
            try
            {
                // Start and end are kept as time-of-day strings with milliseconds; the elapsed
                // seconds come from UtilForDateTime.GetTimeSpanSeconds applied to these two
                // strings.
                string start = DateTime.Now.ToString("HH:mm:ss.fff");
                // All five parameter columns are always passed, in order, including empty ones.
                List<string> paramArr = new List<string>() { entity.Param_1, entity.Param_2, entity.Param_3, entity.Param_4, entity.Param_5 };

                string newSpace = entity.NameSpace;
                // Adds the separator so that NameSpace "A.B" and "A.B." both give the type name
                // "A.B.ClassName".
                if (!newSpace.EndsWith("."))
                {
                    newSpace += ".";
                }

                string dllPath = GetDllPath(entity.DllName);
                UtilForAssembly.InvokeMethod(dllPath, newSpace + entity.ClassName, entity.MethodName, paramArr);

                // Reached only if the invocation did not throw; a failing job keeps its old
                // LastExecuteTime and NextExecuteTime.
                UpdateExecuteTime(entity);

                string end = DateTime.Now.ToString("HH:mm:ss.fff");
                double second = UtilForDateTime.GetTimeSpanSeconds(start, end);
                // Formats the seconds to three decimals. For example, 2.5 gives the text "2.5",
                // the decimal part "5", padded to "2.500"; 12 has no point, gets ".000" and ends
                // as "12.000".
                string itemSecondStr = second + "";
                if (!itemSecondStr.Contains("."))
                {
                    itemSecondStr += ".000";
                }
                int intSecond = (int)second;
                string secondDecimalStr = itemSecondStr.Replace(intSecond + ".", "");
                secondDecimalStr = secondDecimalStr.PadRight(3, '0');
                string newSecondStr = intSecond + "." + secondDecimalStr;
                // Runs of 30 seconds or more get the starred marker in the log line.
                string moreThan30Flag = second >= 30 ? "[ **************************** ]" : "";
                // Target-time, hourly and minute jobs log every run. Jobs with only ExecuteSeconds
                // log only when that interval is 30 or more, so frequent second-interval jobs add
                // no log lines. A row with no schedule field logs nothing.
                if (!string.IsNullOrEmpty(entity.ExecuteTargetTime) || !string.IsNullOrEmpty(entity.ExecuteHours) || !string.IsNullOrEmpty(entity.ExecuteMinutes))
                {
                    UtilForLog.Insert(string.Format("[ {0} ] [ {1} ] [ 耗时 {2} 秒 ] [ {3} ] {4}", start, end, newSecondStr, entity.ClassName, moreThan30Flag));
                }
                else if (!string.IsNullOrEmpty(entity.ExecuteSeconds))
                {
                    int intExecuteSeconds = UtilForParse.ToInt(entity.ExecuteSeconds, 0);
                    if (intExecuteSeconds >= 30)
                    {
                        UtilForLog.Insert(string.Format("[ {0} ] [ {1} ] [ 耗时 {2} 秒 ] [ {3} ] {4}", start, end, newSecondStr, entity.ClassName, moreThan30Flag));
                    }
                }
            }
            catch (Exception e)
            {
                UtilForLog.Insert("[ InvokeMethod ] 异常：" + e.Message);
            }
        }

        /// <summary>
        /// 通过执行时间来判断是否需要执行
        /// </summary>
        private bool NeedInvokeMethodByTargetTime(PublicServiceParamEntity entity)
        {
            try
            { 
                string date = DateTime.Now.ToString("yyyy-MM-dd");

                string thisExecuteTargetTime = entity.ExecuteTargetTime;
                // Full-width colons become ":", and full-width commas or runs of one to four
                // spaces become commas. For example, "7:00  8:30，9：00" splits into "7:00", "8:30"
                // and "9:00".
                thisExecuteTargetTime = thisExecuteTargetTime.Replace("：", ":").Replace("    ", ",").Replace("   ", ",").Replace("  ", ",").Replace(" ", ",").Replace("，", ",");

                string[] dataArr = thisExecuteTargetTime.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                string dateTime = "";
                double targetMins = 0;
                double lastMins = 0;
                // A target time is due inside an 8-minute window: its minute gap from
                // GetTimeSpanMinutes must be at most 8, the clock must be past it, and the last
                // run must be absent or more than 8 minutes back.
                double lessThanMins = 8;

                for (int i = 0; i < dataArr.Length; i++)
                {
                    // Each entry is read as hour:minute on today's date with ":00" seconds
                    // appended, so entries here are written without seconds.
                    dateTime = date + " " + dataArr[i] + ":00";
                    targetMins = UtilForDateTime.GetTimeSpanMinutes(dateTime);
                    if (targetMins > lessThanMins)
                    {
                        continue;
                    }
                    // Skips a target the current time has not yet passed according to IsLargeThan,
                    // even when it lies within the 8-minute gap.
                    bool isLargeThan = UtilForDateTime.IsLargeThan(DateTime.Now.ToString(), dateTime);
                    if (!isLargeThan)
                    {
                        continue;
                    }
                    // A job that has never run is due at once. Otherwise it is due only when its
                    // last run is more than 8 minutes back, so one window fires once; later
                    // targets in the list are still checked.
                    if (string.IsNullOrEmpty(entity.LastExecuteTime))
                    {
                        return true;
                    }
                    lastMins = UtilForDateTime.GetTimeSpanMinutes(entity.LastExecuteTime);
                    if (lastMins > lessThanMins)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception)
            {
                // Any parse or helper error means the job is not due this pass.
                return false;
            }
        }

        /// <summary>
        /// 获取下一次执行时间
        /// </summary>
        /// <returns></returns>
        private string GetNextExecuteTime(PublicServiceParamEntity entity)
        {
            DateTime currTime = DateTime.Now;
            string retDateTimeStr = null;
            try
            {
                // For interval rows the next time is now plus the interval; for example,
                // ExecuteMinutes "15" at 10:00:00 gives 10:15:00.
                if (string.IsNullOrEmpty(entity.ExecuteTargetTime))
                {
                    int intConfigSeconds = this.GetConfigSecondsBy(entity);
                    string nextExecuteTime = currTime.AddSeconds(intConfigSeconds).ToString("yyyy-MM-dd HH:mm:ss");
                    retDateTimeStr = nextExecuteTime;
                }
                else
                {
                    List<HourMinuteSecondEntity> hourMinuteSecondEntityList = GetHourMinuteSecondEntityList(entity.ExecuteTargetTime);
                    // An unreadable target list falls back to five seconds from now, so
                    // NextExecuteTime always gets a value.
                    if (hourMinuteSecondEntityList == null || hourMinuteSecondEntityList.Count == 0)
                    {
                        DateTime retDateTime = currTime.AddSeconds(5);
                        retDateTimeStr = retDateTime.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        // The slots carry today's date, so the first one later than now is today's
                        // next slot. When all of today's slots have passed, tomorrow's date is
                        // joined to the earliest slot's text; for example, targets "7:00,18:30" at
                        // 20:00 give tomorrow plus "7:00:00".
                        hourMinuteSecondEntityList = hourMinuteSecondEntityList.OrderBy(c => c.HourMinuteSeconds).ToList();
                        List<HourMinuteSecondEntity> moreThanCurrTimeList = hourMinuteSecondEntityList.Where(c => c.HourMinuteSeconds > currTime).ToList();
                        if (moreThanCurrTimeList == null || moreThanCurrTimeList.Count == 0)
                        {
                            DateTime tomorrowDateTime = currTime.AddDays(1);
                            string retDateTimeStrTemp = string.Format("{0} {1}", tomorrowDateTime.ToString("yyyy-MM-dd"), hourMinuteSecondEntityList[0].HourMinuteSecondsStr);
                            retDateTimeStr = retDateTimeStrTemp;
                        }
                        else
                        {
                            retDateTimeStr = moreThanCurrTimeList[0].HourMinuteSeconds.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure also yields now plus five seconds, so callers always receive a
                // non-null string.
                retDateTimeStr = currTime.AddSeconds(5).ToString("yyyy-MM-dd HH:mm:ss");
            }
            return retDateTimeStr;
        }

        /// <summary>
        /// 获取指定的 7:00,8:00,9:00 列表，并转化为 7:00:00,8:00:00,9:00:00
        /// </summary>
        /// <param name="executeTargetTime"></param>
        /// <returns></returns>
        public List<HourMinuteSecondEntity> GetHourMinuteSecondEntityList(string executeTargetTime)
        {
            try
            {
                // Returns null for an empty setting, an empty list when no item survives, and null
                // after logging when any item fails to parse.
                if (string.IsNullOrEmpty(executeTargetTime))
                {
                    return null;
                }

                List<HourMinuteSecondEntity> retList = new List<HourMinuteSecondEntity>();
                HourMinuteSecondEntity entity = null;

                // Spaces and commas (full-width too) separate the times, as in the run check above.
                List<string> dataArr = UtilForList.ToList(executeTargetTime.Replace("：", ":").Replace("，", ",").Replace(" ", ","), ",");
                for (int i = 0; i < dataArr.Count; i++)
                {
                    if (string.IsNullOrEmpty(dataArr[i]))
                    {
                        continue;
                    }
                    // Each item splits on ":". Two parts get seconds "00" and three take the third
                    // part as seconds; an item with no minute part makes timeArr[1] throw, which
                    // sends the whole call to the catch.
                    string[] timeArr = dataArr[i].Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                    if (timeArr == null)
                    {
                        continue;
                    }
                    entity = new HourMinuteSecondEntity();
                    entity.Hour = UtilForParse.ToInt(timeArr[0], 0);
                    entity.HourStr = timeArr[0];
                    entity.Minute = UtilForParse.ToInt(timeArr[1], 0);
                    entity.MinuteStr = timeArr[1];
                    if (timeArr.Length == 2)
                    {
                        entity.Seconds = 0;
                        entity.SecondsStr = "00";
                    }
                    else
                    {
                        entity.Seconds = UtilForParse.ToInt(timeArr[2], 0);
                        entity.SecondsStr = timeArr[2];
                    }
                    // Built from the original text parts without padding, so "7:5" gives "7:5:00".
                    entity.HourMinuteSecondsStr = entity.HourStr + ":" + entity.MinuteStr + ":" + entity.SecondsStr;

                    // Places the slot on today's date, which is what GetNextExecuteTime sorts by
                    // and compares with now.
                    string strTemp = DateTime.Now.ToString("yyyy-MM-dd") + " " + entity.HourMinuteSecondsStr;
                    entity.HourMinuteSeconds = UtilForDateTime.ToDateTime(strTemp);

                    retList.Add(entity);
                }

                return retList;
            }
            catch (Exception e)
            {
                UtilForLog.InsertAppLog("异常:" + e.Message, "C");
                return null;
            }
        }

        /// <summary>
        /// 获取间隔秒数
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private int GetConfigSecondsBy(PublicServiceParamEntity entity)
        {
            // The result is in seconds, and 1 is returned when no field applies or an error
            // occurs.
            int retValue = 1;
            try
            {
                int targetHours = UtilForParse.ToInt(entity.ExecuteHours, retValue);
                int targetMins = UtilForParse.ToInt(entity.ExecuteMinutes, retValue);
                int targetSeconds = UtilForParse.ToInt(entity.ExecuteSeconds, retValue);

                // The first field that is non-empty and not the text "0" wins, checked in the
                // order hours, minutes, seconds. For example, hours "2" gives 7200; with hours
                // empty, minutes "15" gives 900.
                if (!string.IsNullOrEmpty(entity.ExecuteHours) && !entity.ExecuteHours.Equals("0"))
                {
                    return targetHours * 60 * 60;
                }
                else if (!string.IsNullOrEmpty(entity.ExecuteMinutes) && !entity.ExecuteMinutes.Equals("0"))
                {
                    return targetMins * 60;
                }
                else if (!string.IsNullOrEmpty(entity.ExecuteSeconds) && !entity.ExecuteSeconds.Equals("0"))
                {
                    return targetSeconds;
                }
                return retValue;
            }
            catch (Exception e)
            {
                UtilForLog.Insert("[ GetConfigSecondsBy ] 异常：" + e.Message);
                return retValue;
            }
        }

        /// <summary>
        /// 通过执行的间隔时间来判断是否需要执行
        /// </summary>
        private bool NeedInvokeMethodByTimeSpan(PublicServiceParamEntity entity)
        {
            try
            {
                // An empty or unparsable LastExecuteTime makes the job due right away; the parsed
                // value itself is not used further.
                if (string.IsNullOrEmpty(entity.LastExecuteTime))
                {
                    return true;
                }

                DateTime currTime = DateTime.Now;

                string lastExecuteTime = entity.LastExecuteTime;

                bool isCanParse = DateTime.TryParse(lastExecuteTime, out currTime);
                if (!isCanParse)
                {
                    return true;
                }

                // The threshold holds seconds from GetConfigSecondsBy. With ExecuteMinutes "15" it
                // is 900, so a reported gap of 899 seconds waits and 900 runs.
                int intConfigMinutes = GetConfigSecondsBy(entity);

                double timeSpanSeconds = UtilForDateTime.GetTimeSpanSeconds(entity.LastExecuteTime);
                if (timeSpanSeconds >= intConfigMinutes)
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                UtilForLog.Insert("[ NeedInvokeMethodByTimeSpan ] 异常：" + e.Message);
                // An error makes the job due, whereas the target-time check treats errors as not
                // due.
                return true;
            }
        }

        /// <summary>
        /// 自动修正的场景一
        /// 当前时间大于下一次执行的时间（根据目标时间来执行）时，需要直接修改下一次执行的时间
        /// 当用户修改了数据库中的目标时间后，需要重新计算下一次执行的时间
        /// </summary>
        private void UpdateExecuteTime(PublicServiceParamEntity entity)
        {
            // LastExecuteTime is stamped after the job returns, and the next time is computed from
            // that same moment.
            string lastExecuteTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            string nextExecuteTime = GetNextExecuteTime(entity);

            UpdateExecuteTime(entity, lastExecuteTime, nextExecuteTime);
        }

        /// <summary>
        /// Writes only the columns given a non-empty value, so passing "" for lastExecuteTime
        /// leaves the stored last run untouched. Every caller here passes a next time from
        /// GetNextExecuteTime, which always returns one, so the SET list is never empty.
        /// </summary>
        private void UpdateExecuteTime(PublicServiceParamEntity entity, string lastExecuteTime, string nextExecuteTime)
        {
            try
            {
                string valueUpdateSql = "";

                if (!string.IsNullOrEmpty(lastExecuteTime))
                {
                    // Values and keys have single quotes doubled before they are placed in the SQL
                    // text.
                    valueUpdateSql += string.Format("LastExecuteTime = '{0}',", lastExecuteTime.Replace("'", "''"));
                }

                if (!string.IsNullOrEmpty(nextExecuteTime))
                {
                    valueUpdateSql += string.Format("NextExecuteTime = '{0}',", nextExecuteTime.Replace("'", "''"));
                }

                // Drops the trailing comma left by the last assignment.
                if (valueUpdateSql.EndsWith(","))
                {
                    valueUpdateSql = valueUpdateSql.Substring(0, valueUpdateSql.Length - 1);
                }

                string keyID = (entity.KeyID ?? "").Replace("'", "''");
                string className = (entity.ClassName ?? "").Replace("'", "''");
                // The row is matched on both KeyID and ClassName; the affected-row count is not
                // checked.
                string updateSql = string.Format("update {0} set {1} where KeyID = '{2}' and ClassName = '{3}'", WindowsServiceStatic.paramTableName, valueUpdateSql, keyID, className);
                int influenceNum = DbHelper.ExecuteNonQuery(updateSql, "", "");
            }
            catch (Exception e)
            {
                UtilForLog.Insert("[ UpdateExecuteTime ] 异常：" + e.Message);
            }
        }

        /// <summary>
        /// 自动修正 配置参数
        /// 1.程序首次运行时，需要查询数据库中时间配置是否缺少
        /// 2.当前时间大于或者等于下一次执行的时间的情况下
        ///   2.1 依据 ExecuteTargetTime 来进行自动调整
        /// 3.修改了 ExecuteTargetTime 或者 频率 等字段
        /// </summary>
        private void AdjustData()
        {
            try
            {
                // Works on the list Start has just reloaded, comparing each stored NextExecuteTime
                // with the time this method started.
                List<PublicServiceParamEntity> configParamsList = WindowsServiceStatic.configParamsList;
                if (configParamsList == null || configParamsList.Count == 0)
                {
                    return;
                }
                string nextExcuteTime = "";
                string currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                int influenceNum = 0;
                for (int i = 0; i < configParamsList.Count; i++)
                {
                    // Rows with no next time get one filled in, and interval rows get their last time
                    // set to now; target-time rows keep their real last run, as below.
                    if (string.IsNullOrEmpty(configParamsList[i].NextExecuteTime))
                    {
                        nextExcuteTime = GetNextExecuteTime(configParamsList[i]);
                        UpdateExecuteTime(configParamsList[i], string.IsNullOrEmpty(configParamsList[i].ExecuteTargetTime) ? currentTime : "", nextExcuteTime);
                        influenceNum++;
                    }
                    else 
                    {
                        // The next time is computed before the branches so that it can both repair
                        // an overdue row and detect a changed target list.
                        nextExcuteTime = GetNextExecuteTime(configParamsList[i]);
                        bool isLessThan = UtilForDateTime.IsLessThan(configParamsList[i].NextExecuteTime, currentTime);
                        if (string.IsNullOrEmpty(configParamsList[i].ExecuteTargetTime))
                        {
                            // For an overdue interval row, last is set to now and next to now plus
                            // the interval, so NeedInvokeMethodByTimeSpan waits a full interval
                            // from here.
                            if (isLessThan)
                            {
                                UpdateExecuteTime(configParamsList[i], currentTime, nextExcuteTime);
                                influenceNum++;
                            }
                        }
                        else
                        {
                            // For a target row, an overdue next time is replaced without touching
                            // the last run. A computed next time that differs from the stored text
                            // is also written, which picks up edits such as moving "7:00" to
                            // "6:30". An overdue row with a changed value is written and counted
                            // twice.
                            if (isLessThan)
                            {
                                UpdateExecuteTime(configParamsList[i], "", nextExcuteTime);
                                influenceNum++;
                            }
                            if (!nextExcuteTime.Equals(configParamsList[i].NextExecuteTime))
                            {
                                UpdateExecuteTime(configParamsList[i], "", nextExcuteTime);
                                influenceNum++;
                            }
                        }
                    }
                }
                // Any write triggers one more reload so that GetSleepTime sees the corrected next
                // times.
                if (influenceNum > 0)
                {
                    SetConfigParamList();
                }
            }
            catch (Exception e)
            {
                UtilForLog.Insert("[ UpdateExecuteTime ] 异常：" + e.Message);
            }
        }

        /// <summary>
        /// Returns seconds to sleep. The result is 0 when there are no rows, when the earliest next
        /// time has passed, or when it is 5 seconds away or less; otherwise it is the gap minus 5,
        /// so a gap of 120 seconds gives 115 and the pass wakes 5 seconds early.
        /// </summary>
        private int GetSleepTime()
        {
            try
            {
                List<PublicServiceParamEntity> configParamsList = WindowsServiceStatic.configParamsList;
                if (configParamsList == null)
                {
                    return 0;
                }
                if (configParamsList.Count == 0)
                {
                    return 0;
                }
                // Sorting is on the parsed time, so "7:00:00" (as a target time may be written)
                // comes before "10:00:00".
                configParamsList = configParamsList.OrderBy(c => UtilForDateTime.ToDateTime(c.NextExecuteTime)).ToList();
                // The current time is passed as DateTime.Now.ToString(), which uses the current
                // culture's format.
                bool isLessThan = UtilForDateTime.IsLessThan(configParamsList[0].NextExecuteTime, DateTime.Now.ToString());
                if (isLessThan)
                {
                    return 0;
                }
                double diffSeconds = UtilForDateTime.GetTimeSpanSeconds(configParamsList[0].NextExecuteTime);
                int intDiffSeconds = UtilForParse.ToInt(diffSeconds, 0);
                if (intDiffSeconds <= 5)
                {
                    return 0;
                }
                return intDiffSeconds - 5;
            }
            catch (Exception e)
            {
                UtilForLog.Insert("[ GetSleepTime ] 异常：" + e.Message);
                return 0;
            }
        }

        /// <summary>
        /// 设置默认的数据库连接
        /// </summary>
        private void SetDefaultDbName()
        {
            // Runs once on the first pass, before the first config load; on failure it logs, and
            // CommonStatic.defaultDbName keeps its previous value.
            try
            {
                string connName = DbEntry.GetConnName("");
                CommonStatic.defaultDbName = connName;
            }
            catch (Exception e)
            {
                UtilForLog.Insert("[ SetDefaultDbName ] 异常：" + e.Message);
            }
        }

        /// <summary>
        /// 从数据库读取有效的配置
        /// </summary>
        private DataTable GetConfig()
        {
            try
            {
                string tableName = WindowsServiceStatic.paramTableName;
                // Only rows with State 'Y' are loaded, ordered by OrderIndex, which fixes the
                // order in which Start runs jobs.
                string whereSql = "State = 'Y'";
                string orderBySql = "order by OrderIndex asc";
                DataTable dt = DbHelper.GetDataTableByName(tableName, whereSql, orderBySql, "", "");
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The table name is set only when rows came back; if the query throws, null is
                    // returned after logging.
                    dt.TableName = tableName;
                }
                return dt;
            }
            catch (Exception e)
            {
                UtilForLog.Insert("[ GetConfig ] 异常：" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// 设置到内存
        /// </summary>
        private void SetConfigParamList()
        {
            try
            {
                DataTable dt = GetConfig();
                // No rows, or a query that failed inside GetConfig, clears the list to null, which
                // Start treats as nothing configured; an exception while building the list keeps
                // the previous list.
                if (dt == null || dt.Rows.Count == 0)
                {
                    WindowsServiceStatic.configParamsList = null;
                    return;
                }
                List<PublicServiceParamEntity> retList = new List<PublicServiceParamEntity>();
                PublicServiceParamEntity entity = null;
                // Every column is read as a string through GetColumnVal, so times and OrderIndex
                // stay as text and are parsed where they are used.
                foreach (DataRow row in dt.Rows)
                {
                    entity = new PublicServiceParamEntity();
                    entity.KeyID = UtilForDataTable.GetColumnVal(row, "KeyID");
                    entity.DllName = UtilForDataTable.GetColumnVal(row, "DllName");
                    entity.NameSpace = UtilForDataTable.GetColumnVal(row, "NameSpace");
                    entity.ClassName = UtilForDataTable.GetColumnVal(row, "ClassName");
                    entity.MethodName = UtilForDataTable.GetColumnVal(row, "MethodName");
                    entity.ExecuteTargetTime = UtilForDataTable.GetColumnVal(row, "ExecuteTargetTime");
                    entity.ExecuteHours = UtilForDataTable.GetColumnVal(row, "ExecuteHours");
                    entity.ExecuteMinutes = UtilForDataTable.GetColumnVal(row, "ExecuteMinutes");
                    entity.ExecuteSeconds = UtilForDataTable.GetColumnVal(row, "ExecuteSeconds");
                    entity.LastExecuteTime = UtilForDataTable.GetColumnVal(row, "LastExecuteTime");
                    entity.NextExecuteTime = UtilForDataTable.GetColumnVal(row, "NextExecuteTime");
                    entity.State = UtilForDataTable.GetColumnVal(row, "State");
                    entity.OrderIndex = UtilForDataTable.GetColumnVal(row, "OrderIndex");
                    entity.Remarks = UtilForDataTable.GetColumnVal(row, "Remarks");
                    entity.Param_1 = UtilForDataTable.GetColumnVal(row, "Param_1");
                    entity.Param_2 = UtilForDataTable.GetColumnVal(row, "Param_2");
                    entity.Param_3 = UtilForDataTable.GetColumnVal(row, "Param_3");
                    entity.Param_4 = UtilForDataTable.GetColumnVal(row, "Param_4");
                    entity.Param_5 = UtilForDataTable.GetColumnVal(row, "Param_5");
                    retList.Add(entity);
                }
                // The whole list is replaced in one assignment, so a caller holding the old list
                // keeps iterating that snapshot.
                WindowsServiceStatic.configParamsList = retList;
            }
            catch (Exception e)
            {
                UtilForLog.Insert("[ SetConfigParamList ] 异常：" + e.Message);
            }
        }

        /// <summary>
        /// 获取程序完全路径
        /// </summary>
        /// <returns></returns>
        private string GetDllPath(string dllName = "")
        {
            try
            {
                string retPath = "";
                // Joins the application base directory, a backslash, the DLL name and ".dll"; on
                // an exception the running assembly's own location is returned instead.
                retPath = AppDomain.CurrentDomain.BaseDirectory + "\\" + dllName + ".dll";
                return retPath;
            }
            catch (Exception e)
            {
                UtilForLog.Insert("[ GetDllPath ] 异常：" + e.Message);
                return System.Reflection.Assembly.GetExecutingAssembly().Location.ToString();
            }
        }
    }

    /// <summary>
    /// 时间转化实体类
    /// </summary>
    public class HourMinuteSecondEntity
    {
        public int Hour { get; set; }
        public string HourStr { get; set; }
        public int Minute { get; set; }
        public string MinuteStr { get; set; }
        public int Seconds { get; set; }
        public string SecondsStr { get; set; }
        /// <summary>
        /// The slot on the date it was parsed, which is today in GetHourMinuteSecondEntityList;
        /// slots are sorted and compared by this value.
        /// </summary>
        public DateTime HourMinuteSeconds { get; set; }
        /// <summary>
        /// Slot text that GetNextExecuteTime joins to tomorrow's date when all of today's slots
        /// have passed.
        /// </summary>
        public string HourMinuteSecondsStr { get; set; }
        public DateTime HourMinute { get; set; }
        public string HourMinuteStr { get; set; }
    }

    /// <summary>
    /// 程序参数相关的实体类
    /// </summary>
    public class PublicServiceParamEntity
    {
        /// <summary>
        /// KeyID and ClassName together select the row that UpdateExecuteTime writes to.
        /// </summary>
        public string KeyID { get; set; }
        public string DllName { get; set; }
        public string NameSpace { get; set; }
        public string ClassName { get; set; }
        public string MethodName { get; set; }
        /// <summary>
        /// A non-empty value means clock-time scheduling, and the interval fields are then ignored
        /// for scheduling.
        /// </summary>
        public string ExecuteTargetTime { get; set; }
        /// <summary>
        /// Interval parts; only the first non-empty one that is not "0" counts, checked in the
        /// order hours, minutes, seconds.
        /// </summary>
        public string ExecuteHours { get; set; }
        public string ExecuteMinutes { get; set; }
        public string ExecuteSeconds { get; set; }
        /// <summary>
        /// Both times are kept as database text. GetNextExecuteTime produces them as yyyy-MM-dd
        /// HH:mm:ss, or with an unpadded time for tomorrow's slot.
        /// </summary>
        public string LastExecuteTime { get; set; }
        public string NextExecuteTime { get; set; }
        public string State { get; set; }
        public string OrderIndex { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Passed to the invoked method as a five-item string list in this order.
        /// </summary>
        public string Param_1 { get; set; }
        public string Param_2 { get; set; }
        public string Param_3 { get; set; }
        public string Param_4 { get; set; }
        public string Param_5 { get; set; }
    }

    /// <summary>
    /// Windows Service 的静态类
    /// </summary>
    public class WindowsServiceStatic
    {
        /// <summary>
        /// The table read by GetConfig and updated by UpdateExecuteTime.
        /// </summary>
        public static string paramTableName = "PublicServiceParam";

        /// <summary>
        /// 是否第一次执行（程序第一次执行时会将当前时间点之前的程序执行一遍，配置的频率不会起作用只会执行一次）
        /// </summary>
        public static bool isFirstRunning = true;

        /// <summary>
        /// 是否睡眠（windows service 没有执行任务时不停的在睡眠）
        /// </summary>
        public static bool isSleeping = false;

        /// <summary>
        /// 是否在执行任务
        /// </summary>
        public static bool isMethodRunning = false;

        /// <summary>
        /// The current active rows; null when the last load found none, and replaced as a whole on
        /// each reload.
        /// </summary>
        public static List<PublicServiceParamEntity> configParamsList = null;
    }
}
