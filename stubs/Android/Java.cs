// Stand-in for the Java bindings the app uses: Java.Lang.Exception, and Java.Util's Calendar and
// TimeZone, which compute times in the phone's time zone as Java does, fields set leniently.
namespace Java.Lang
{
    public class Exception : System.Exception
    {
        public Exception(string message) : base(message)
        {
        }
    }
}

namespace Java.Util
{
    public enum CalendarField
    {
        Year = 1,
        Month = 2,
        Date = 5,
        HourOfDay = 11,
        Minute = 12
    }

    public class TimeZone
    {
        TimeZone(TimeZoneInfo info)
        {
            Info = info;
        }

        internal TimeZoneInfo Info { get; }

        public static TimeZone Default => new TimeZone(TimeZoneInfo.Local);

        /// <summary>
        /// Gives TimeZoneInfo's Id. On Windows this is a Windows zone name, not the IANA ID that
        /// Java gives.
        /// </summary>
        public string ID => Info.Id;
    }

    public class Calendar
    {
        readonly TimeZone _zone;
        int _year, _month, _day, _hour, _minute;
        readonly TimeSpan _seconds;

        Calendar(TimeZone zone)
        {
            _zone = zone;
            var now = TimeZoneInfo.ConvertTime(DateTime.UtcNow, zone.Info);
            (_year, _month, _day, _hour, _minute) = (now.Year, now.Month - 1, now.Day, now.Hour, now.Minute);
            _seconds = TimeSpan.FromTicks(now.Ticks % TimeSpan.TicksPerMinute);
        }

        public static Calendar GetInstance(TimeZone zone) => new Calendar(zone);

        /// <summary>
        /// Only these five fields are stored. Any other CalendarField value is ignored, where Java
        /// would set that field.
        /// </summary>
        public void Set(CalendarField field, int value)
        {
            switch (field)
            {
                case CalendarField.Year: _year = value; break;
                case CalendarField.Month: _month = value; break;
                case CalendarField.Date: _day = value; break;
                case CalendarField.HourOfDay: _hour = value; break;
                case CalendarField.Minute: _minute = value; break;
            }
        }

        /// <summary>
        /// Milliseconds since 1970 UTC; months are zero-based and out-of-range fields roll over.
        /// </summary>
        public long TimeInMillis
        {
            get
            {
                var local = new DateTime(_year, 1, 1).AddMonths(_month).AddDays(_day - 1).AddHours(_hour).AddMinutes(_minute) + _seconds;
                return new DateTimeOffset(local, _zone.Info.GetUtcOffset(local)).ToUnixTimeMilliseconds();
            }
        }
    }
}
