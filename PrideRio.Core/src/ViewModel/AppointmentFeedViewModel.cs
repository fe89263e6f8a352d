/*
 * Plain data holder for one appointment in a feed. It carries the service, staff and customer ids
 * and names, the start and end times, status flags, the order id, the service color, a phone
 * number and the cost. Callers fill the settable properties and read them back; the only logic is
 * the derived full name.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;

namespace PrideRio.Core.ViewModel
{
    public class AppointmentFeedViewModel
    {
        public int AppointmentId { get; set; }
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public int CustomerId { get; set; }
        public string CustomerFirstName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerUsername { get; set; }
        public string CustomerProfileImage { get; set; }
        /// <summary>
        /// Built on every read by joining first and last name with a space. A null part joins as
        /// empty, so a missing last name leaves a trailing space.
        /// </summary>
        public string CustomerFullName { get { return CustomerFirstName + " " + CustomerLastName; } }
        public string CustomerPhoneNumber { get; set; }
        public DateTime AppointmentStartTime { get; set; }
        public DateTime AppointmentEndTime { get; set; }
        public bool IsApproved { get; set; }
        public bool IsCancelled { get; set; }
        public bool IsFailed { get; set; }
        public bool IsPaid { get; set; }
        public bool IsRecurring { get; set; }
        public int OrderId { get; set; }
        public string ServiceColor { get; set; }
        public string CellPhone { get; set; }
        public double Cost { get; set; }


    }
}
