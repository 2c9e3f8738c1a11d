using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace LandaRen
{
    /// <summary>
    /// A work schedule, given as one element such as
    /// &lt;WorkSchedule TimeZone="z8" Days="1,2,3,4,5" Start="09:00" End="18:00"/&gt;:
    /// the schedule's zone string, its work days ("1" Monday to "7" Sunday) and the hours of a work day.
    /// </summary>
    class WorkScheduleConfig
    {
        private const string ATTR_TIMEZONE = "TimeZone";
        private const string ATTR_DAYS = "Days";
        private const string ATTR_START = "Start";
        private const string ATTR_END = "End";
        private const string TIME_FORMAT = @"hh\:mm";

        private Log _log = new Log(MethodBase.GetCurrentMethod().DeclaringType);

        private string _timezoneStr = "";
        private List<string> _weekDays = new List<string>();
        private TimeSpan _startTime;
        private TimeSpan _endTime;

        public bool ParseConfig(string value)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                XmlElement schedule = doc.DocumentElement;
                List<string> weekDays = new List<string>();
                foreach (string item in schedule.GetAttribute(ATTR_DAYS).Split(','))
                {
                    string day = item.Trim();
                    if (day.Length != 1 || day[0] < '1' || day[0] > '7')
                    {
                        throw new FormatException("Invalid work day: " + item);
                    }
                    weekDays.Add(day);
                }
                TimeSpan startTime = TimeSpan.ParseExact(schedule.GetAttribute(ATTR_START), TIME_FORMAT, CultureInfo.InvariantCulture);
                TimeSpan endTime = TimeSpan.ParseExact(schedule.GetAttribute(ATTR_END), TIME_FORMAT, CultureInfo.InvariantCulture);

                _timezoneStr = schedule.GetAttribute(ATTR_TIMEZONE);
                _weekDays = weekDays;
                _startTime = startTime;
                _endTime = endTime;
                return true;
            }
            catch (Exception ex)
            {
                _log.Error("Parse work schedule failed: " + value, ex);
                return false;
            }
        }

        public string TimezoneStr
        {
            get { return _timezoneStr; }
            set { _timezoneStr = value; }
        }

        public bool IsInWeekDay(string day)
        {
            return _weekDays.Contains(day);
        }

        /// <summary>
        /// The time of day, in the schedule's zone, lies from the start up to, not including, the end.
        /// </summary>
        public bool IsInTimeRange(DateTime localTime)
        {
            return localTime.TimeOfDay >= _startTime && localTime.TimeOfDay < _endTime;
        }

        /// <summary>
        /// The next start of work at or after dt, on a work day, as "yyyy-MM-dd HH:mm"; "" when there are no work days.
        /// </summary>
        public string GetNextWorkTime(DateTime dt)
        {
            for (int i = 0; i <= 7; i++)
            {
                DateTime start = dt.Date.AddDays(i) + _startTime;
                int day = (int)start.DayOfWeek;
                day = (day == 0) ? 7 : day;
                if (start >= dt && IsInWeekDay(day.ToString()))
                {
                    return start.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                }
            }
            return "";
        }
    }
}
