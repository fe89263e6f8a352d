/*
 * Plain calendar data holders with no logic of their own. FutureUnavailability carries one staff
 * member's unavailable span, its reason, an optional recurrence rule and a selection flag.
 * BlockMonth and GoogleTimesHeader pair a month label or staff id with selected and all-selected
 * flags.
 */
using System;
using PrideRio.Core.Data.Models;

namespace PrideRio.Core
{
    public class FutureUnavailability
    {
        public string Type { get; set; }
        public int Id { get; set; }
        public int StaffId { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public string Reason { get; set; }
        public string SourceEventId { get; set; }
        /// <summary>
        /// Uses the RecuringRule class declared with the working-hours models, so the two files
        /// share one rule shape.
        /// </summary>
        public RecuringRule RecurringRule { get; set; }
        public bool IsSelected { get; set; }
    }

    public class BlockMonth
    {
        public string BlockMonths;
        public bool IsSelected;
        public bool IsAllSelected;

    }

    public class GoogleTimesHeader
    {
        public int staffId;
        public bool isSelected;
        public bool isAllSelected;
    }
}
