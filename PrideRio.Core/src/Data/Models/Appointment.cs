/*
 * Holds one booked appointment as a plain data object: integer ids linking it to an order,
 * service, staff member and customer, its time span, cost, discount and add-on details, and a set
 * of independent status flags. It has no logic, so every rule about these values lives in the code
 * that fills or reads it.
 */
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Models
{
    public class Appointment
    {
        public int Id { get; set; }

        public int OrderId { get; set; }

        public int ServiceId { get; set; }

        public int StaffId { get; set; }

        public int CustomerId { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public decimal Cost { get; set; }

        /// <summary>
        /// No initializer, so this list is null until it is set.
        /// </summary>
        public List<CustomField> CustomField { get; set; }

        public string DiscountCode { get; set; }

        public decimal DiscountAmount { get; set; }

        public string DiscountDescription { get; set; }

        public bool IsRecurring { get; set; }

        public int Quantity { get; set; }

        public List<OrderAddOn> AddOn { get; set; }

        public decimal AddOnAmount { get; set; }

        public Staff Staff { get; set; }

        public Service Service { get; set; }

        public AppointmentStatus AppointmentStatus { get; set; }

        public bool IsCancelled { get; set; }

        public bool IsRescheduled { get; set; }

        public bool IsApproved { get; set; }

        public bool IsPaid { get; set; }

        public bool IsFailed { get; set; }

        public string ResourceName { get; set; }

        public bool IsReminderSet { get; set; }

    }
}
