/*
 * Carries the staff, service and customer names and the appointment start time for one
 * notification.
 */
using System;

namespace PrideRio.Core
{
    public class LocalNotification
    {
        public string Id { get; set; }
        public string StaffName { get; set; }
        public string ServiceName { get; set; }
        public string CustomerName { get; set; }
        public DateTime AppointmentStartTime { get; set; }
    }
}
