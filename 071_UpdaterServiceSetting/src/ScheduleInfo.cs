/*
 * Holds when automatic updates run: a mode, a time of day, and either daily or one weekday,
 * serialized as a data contract. Interval converts that choice into milliseconds for a timer,
 * using the private indexer to map the weekday setting to DayOfWeek and GetNextWeekday to find its
 * next date.
 */
using System;
using System.Runtime.Serialization;

namespace UpdaterServiceSetting
{
    [DataContract]
    public class ScheduleInfo
    {
        /// <summary>
        /// Defaults to automatic and daily at the moment of construction; only Time's hour, minute
        /// and second are ever read.
        /// </summary>
        public ScheduleInfo()
        {
            Mode = ScheduleMode.Auto;
            Time = DateTime.Now;
            WeekDaily = DailySchedule.Daily;
        }

        [DataMember]
        public ScheduleMode Mode { get; set; }

        [DataMember]
        public DateTime Time { get; set; }

        [DataMember]
        public DailySchedule WeekDaily { get; set; }

        /// <summary>
        /// Daily gives one day plus Time's hour, minute and second; 14:30:00 gives 124,200,000 ms.
        /// Otherwise the number of days until the next matching weekday is used as the day count.
        /// </summary>
        public double Interval
        {
            get
            {
                if (WeekDaily == UpdaterServiceSetting.DailySchedule.Daily)
                {
                    return new TimeSpan(1, Time.Hour, Time.Minute, Time.Second).TotalMilliseconds;
                }
                // The value is the span from midnight today to the target moment, not from now;
                // e.g. on a Wednesday with Friday at 09:00 it is 2 days 9 hours, 205,200,000 ms.
                DateTime tmpTime = GetNextWeekday(this[this.WeekDaily]);
                return new TimeSpan((tmpTime.Date - DateTime.Now.Date).Days, Time.Hour, Time.Minute, Time.Second).TotalMilliseconds;
            }
        }

        private DateTime GetNextWeekday(DayOfWeek day)
        {
            // The search starts tomorrow, so today never matches: if today is Monday and the
            // target is Monday, the result is seven days ahead.
            DateTime result = DateTime.Now.AddDays(1);
            while (result.DayOfWeek != day)
            {
                result = result.AddDays(1);
            }
            return result;
        }

        public DayOfWeek ToDayOfWeek()
        {
            return this[WeekDaily];
        }

        private DayOfWeek this[DailySchedule day]
        {
            get
            {
                switch(day)
                {
                    case DailySchedule.Sunday:
                        return DayOfWeek.Sunday;
                    case DailySchedule.Monday:
                        return DayOfWeek.Monday;
                    case DailySchedule.Tuesday:
                        return DayOfWeek.Tuesday;
                    case DailySchedule.Wednesday:
                        return DayOfWeek.Wednesday;
                    case DailySchedule.Thursday:
                        return DayOfWeek.Thursday;
                    case DailySchedule.Friday:
                        return DayOfWeek.Friday;
                    case DailySchedule.Saturday:
                        return DayOfWeek.Saturday;
                    // Daily and any unlisted value map to Sunday, so ToDayOfWeek returns Sunday
                    // when the schedule is daily.
                    default:
                        return DayOfWeek.Sunday;
                }
            }
        }

        public override string ToString()
        {
            return string.Format("Mode = {0} , Time = {1} , WeekDaily = {2}", Mode, Time, WeekDaily);
        }
    }
}
