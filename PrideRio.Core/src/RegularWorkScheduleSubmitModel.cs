using System;
using System.Collections.Generic;

namespace PrideRio.Core
{
    /// <summary>
    /// Each list expands on the server, so one submit can cover several staff, services and
    /// weekdays.
    /// </summary>
    public class RegularWorkScheduleSubmitModel
    {
        public List<int> StaffId { get; set; }
        public List<int> ServiceId { get; set; }  
        public List<string> WorkDay { get; set; }
        /// <summary>
        /// Only the time of day is meaningful here; the weekdays come from WorkDay.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int ScheduleId { get; set; }
    }
}
