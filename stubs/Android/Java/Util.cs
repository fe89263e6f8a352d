// Stand-in for java.util's Date, Calendar, GregorianCalendar, Locale and TimeUnit as Mono.Android binds them (Java.Util, Java.Util.Concurrent), kept over System.DateTime in local time.
using System;

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        internal DateTime Value;
        public Date() : this(DateTime.Now) { }
        public Date(long milliseconds) : this(DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime) { }
        internal Date(DateTime value) { Value = value; }
        public long Time { get => new DateTimeOffset(Value).ToUnixTimeMilliseconds(); set => Value = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime; }
        public bool After(Date when) => Value > when.Value;
        public bool Before(Date when) => Value < when.Value;
        public int CompareTo(Date other) => Value.CompareTo(other.Value);
        public override string ToString() => Value.ToString("ddd MMM dd HH:mm:ss yyyy");
    }

    public enum CalendarField { Era = 0, Year = 1, Month = 2, WeekOfYear = 3, Date = 5, DayOfMonth = 5, DayOfYear = 6, DayOfWeek = 7, AmPm = 9, Hour = 10, HourOfDay = 11, Minute = 12, Second = 13, Millisecond = 14 }

    public abstract class Calendar : Java.Lang.Object
    {
        internal DateTime Value = DateTime.Now;
        public const int Monday = 2;
        public static Calendar Instance => new GregorianCalendar();
        public Date Time { get => new Date(Value); set => Value = value.Value; }
        public long TimeInMillis { get => new Date(Value).Time; set => Value = new Date(value).Value; }

        public int Get(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.Year: return Value.Year;
                case CalendarField.Month: return Value.Month - 1;
                case CalendarField.DayOfMonth: return Value.Day;
                case CalendarField.DayOfYear: return Value.DayOfYear;
                case CalendarField.DayOfWeek: return (int)Value.DayOfWeek + 1;
                case CalendarField.AmPm: return Value.Hour < 12 ? 0 : 1;
                case CalendarField.Hour: return Value.Hour % 12;
                case CalendarField.HourOfDay: return Value.Hour;
                case CalendarField.Minute: return Value.Minute;
                case CalendarField.Second: return Value.Second;
                case CalendarField.Millisecond: return Value.Millisecond;
                // Java also returns Era and WeekOfYear; this stub throws for them.
                default: throw new NotSupportedException(field.ToString());
            }
        }

        /// <summary>
        /// Java's set stores just this field, so month 1 on January 31 rolls on to early March;
        /// here the difference is added, which clamps the day: Jan 31 set to month 1 gives Feb 28
        /// or 29.
        /// </summary>
        public void Set(CalendarField field, int value) => Add(field, value - Get(field));

        public void Set(int year, int month, int date) { Set(CalendarField.Year, year); Set(CalendarField.Month, month); Set(CalendarField.DayOfMonth, date); }

        public void Set(int year, int month, int date, int hourOfDay, int minute) { Set(year, month, date); Set(CalendarField.HourOfDay, hourOfDay); Set(CalendarField.Minute, minute); }

        public virtual void Add(CalendarField field, int amount)
        {
            switch (field)
            {
                case CalendarField.Year: Value = Value.AddYears(amount); break;
                case CalendarField.Month: Value = Value.AddMonths(amount); break;
                case CalendarField.WeekOfYear: Value = Value.AddDays(7 * amount); break;
                case CalendarField.DayOfMonth: case CalendarField.DayOfYear: case CalendarField.DayOfWeek: Value = Value.AddDays(amount); break;
                case CalendarField.Hour: case CalendarField.HourOfDay: Value = Value.AddHours(amount); break;
                case CalendarField.AmPm: Value = Value.AddHours(12 * amount); break;
                case CalendarField.Minute: Value = Value.AddMinutes(amount); break;
                case CalendarField.Second: Value = Value.AddSeconds(amount); break;
                case CalendarField.Millisecond: Value = Value.AddMilliseconds(amount); break;
                default: throw new NotSupportedException(field.ToString());
            }
        }
    }

    public class GregorianCalendar : Calendar
    {
        public GregorianCalendar() { }
        /// <summary>
        /// Java is lenient with out-of-range parts (month 12 gives January of the next year); here
        /// DateTime throws.
        /// </summary>
        public GregorianCalendar(int year, int month, int dayOfMonth) { Value = new DateTime(year, month + 1, dayOfMonth); }
    }

    public class Locale : Java.Lang.Object
    {
        internal readonly System.Globalization.CultureInfo Culture;
        Locale(string name) { Culture = System.Globalization.CultureInfo.GetCultureInfo(name); }
        public static Locale Us { get; } = new Locale("en-US");
        public static Locale Default => Us;
    }
}

namespace Java.Util.Concurrent
{
    public sealed class TimeUnit : Java.Lang.Object
    {
        readonly long ms;
        TimeUnit(long ms) { this.ms = ms; }
        public static TimeUnit Milliseconds { get; } = new TimeUnit(1);
        public long ToMillis(long duration) => duration * ms;
    }
}
