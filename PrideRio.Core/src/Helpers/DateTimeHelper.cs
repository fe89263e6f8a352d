using System;
using System.Collections.Generic;
using System.Globalization;

namespace PrideRio.Core.Helpers
{
    public static class DateTimeHelper
    {
        public static string ToIsoDateString(this DateTime dt)
        {
            return dt.ToString("yyyy-MM-ddTHH:mm:ssK", CultureInfo.InvariantCulture);
        }

        public static string ToDateString(this DateTime dt)
        {
            return dt.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The format for a picked time that is later parsed back together with a date: the given
        /// 12-hour format, or "HH:mm" when the culture has no AM/PM designator, so the hour survives.
        /// </summary>
        public static string PickedTimeFormat(string twelveHourFormat)
        {
            return string.IsNullOrEmpty(CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator) ? "HH:mm" : twelveHourFormat;
        }

        public static List<DateTime> SetFilterDate(int optionId, DateTime date)
        {
            List<DateTime> result = new List<DateTime>();
            if (optionId == 0)
            {
                // Sunday is DayOfWeek 0, so weeks start on Sunday and the time of day from date is
                // kept. A Wednesday gives the Sunday three days earlier.
                result.Add(date.AddDays(-(int)date.DayOfWeek));  // add first date of this week

                // One second before the following Sunday, so the range covers exactly seven days.
                result.Add(result[0].AddDays(7).AddSeconds(-1)); // add last date of this week
            }
            else if (optionId == 1)
            {
                // optionId 1 is the seven days before date, ending one second before date itself.
                result.Add(date.AddDays(-7.0));

                result.Add(date.AddSeconds(-1));
            }
            else if (optionId == 2)
            {
                result.Add(date.AddDays(7)); // next week date

                // Unlike option 0, the end is six whole days after the start, not one second short
                // of a week.
                result.Add(result[0].AddDays(6));
            }

            // Any other optionId returns an empty list, so callers must not index into it blindly.
            return result;
        }
    }
}
