/*
 * Request item for InsertWorkSchedule, which sends a list of these through the additional-schedule
 * bulk insert call.
 */
using System;
using System.Collections.Generic;

namespace PrideRio.Core
{
    public class AdditionalWorkScheduleSubmitModel
    {
        public List<int> StaffId { get; set; }
        public List<int> ServiceId { get; set; }
        public RecuringRule RecurringRule { get; set; }
        public DateTime StartDatetime { get; set; }
        public Boolean IsOverrideBlock { get; set; }
    }
}
