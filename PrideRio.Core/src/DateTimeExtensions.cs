using System;

namespace PrideRio.Core
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// True when the day of date lies within the days of startDate and endDate, both included;
        /// times of day are ignored, so a week starting Sunday 10:00 includes Sunday 08:00.
        /// </summary>
        public static bool InRange(this DateTime date, DateTime startDate, DateTime endDate)
        {
            return date.Date >= startDate.Date && date.Date <= endDate.Date;
        }
    }
}
