/*
 * Turns a flat list of booking feed entries into Booking groups and fills in their display fields.
 * GroupAppointment puts entries that share a start time, staff and service into one Booking. It
 * sets that Booking's Appointments, AppointmentCount, BookingId and a cost over the entries not
 * cancelled. SetGroupDetail then reads a Booking in that shape. It picks a status, a customer line
 * and the group flag, and rebuilds the id list and BookingId in the same format.
 */
using PrideRio.Core.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalreRia.Core
{
    public static class AppointmentHelper
    {
        /// <summary>
        /// Changes and returns the same Booking. Any exception is swallowed, for example indexing
        /// an empty Appointments list when AppointmentCount is 1, and the booking comes back with
        /// only the fields set before the throw.
        /// </summary>
        public static Booking SetGroupDetail(Booking booking)
        {
            try
            {
                // The status checks run in order and later ones overwrite earlier ones. So
                // Cancelled beats Failed, Failed beats Paid, and Paid beats Unapproved: an
                // unapproved, paid appointment ends as Paid. An approved, unpaid, active
                // appointment leaves AppointmentStatus as it was.
                if (booking.AppointmentCount == 1)
                {
                    if (!booking.Appointments[0].IsApproved)
                    {
                        booking.AppointmentStatus = "Unapproved";
                    }
                    if (booking.Appointments[0].IsPaid)
                    {
                        booking.AppointmentStatus = "Paid";
                    }
                    if (!booking.Appointments[0].IsApproved && booking.Appointments[0].IsFailed)
                    {
                        booking.AppointmentStatus = "Failed";
                    }
                    if (booking.Appointments[0].IsCancelled)
                    {
                        booking.AppointmentStatus = "Cancelled";
                    }
                    booking.BookingCustomerDetail = booking.Appointments[0].CustomerFirstName + " " + booking.Appointments[0].CustomerLastName;
                    booking.IsGroupBooking = false;
                    // This only ever sets the flag to true, so a booking already flagged stays
                    // flagged.
                    if (booking.Appointments[0].IsReminderSet == true)
                    {
                        booking.IsReminderSet = true;
                    }
                }
                else
                {
                    // Counts the appointments not cancelled; the Select does not change the count.
                    // An AppointmentCount of zero also reaches this branch.
                    int personsCount = booking.Appointments.Where(p => p.IsCancelled != true).Select(p => p.OrderId).Count();
                    if (personsCount == 0)
                    {
                        booking.AppointmentStatus = "Cancelled";
                    }
                    // With zero active appointments the else branch still runs, giving for example
                    // "0 People Coming : [0]" next to the Cancelled status.
                    if (personsCount == 1)
                    {
                        var customerDetail = booking.Appointments.Where(q => q.IsCancelled != true).Select(q => q.CustomerFirstName + " " + q.CustomerLastName).ToList();
                        // The name is the one active customer, but the bracket shows
                        // AppointmentCount, which includes cancelled entries. Three appointments
                        // with two cancelled give "First Last : [3]".
                        booking.BookingCustomerDetail = customerDetail[0] + " : [" + booking.AppointmentCount + "]";
                    }
                    else
                    {
                        // Sums Quantity over appointments not cancelled: quantities 1, 2 and 4
                        // with the 4 cancelled give "3 People Coming : [2]".
                        var totalGuest = booking.Appointments.Where(x => x.IsCancelled != true).Sum(x => x.Quantity);
                        booking.BookingCustomerDetail = totalGuest + " People Coming : [" + personsCount + "]";
                    }
                    booking.IsGroupBooking = true;
                }
                booking.AppointmentIdsList = booking.Appointments.Select(a => a.Id).ToList();
                booking.BookingId = booking.StaffId + "-" + booking.ServiceId + "-" + booking.AppointmentStartTime;
            }
            catch (Exception)
            {

            }
            return booking;
        }

        public static List<Booking> GroupAppointment(List<BookingFeed> appointmentFeedList)
        {
            List<Booking> bookingList = new List<Booking>();
            // Null or empty input yields an empty list, never null.
            if (appointmentFeedList != null && appointmentFeedList.Count > 0)
            {
                // Entries are grouped only when start time, staff and service all match. Groups
                // come out in the order each key first appears. BookingCost skips cancelled
                // entries, while AppointmentCount counts them all.
                var bookings = appointmentFeedList.GroupBy(c => new { c.AppointmentStartTime, c.StaffId, c.ServiceId }).Select(gcs => new Booking
                {
                    AppointmentStartTime = gcs.Key.AppointmentStartTime,
                    StaffId = gcs.Key.StaffId,
                    ServiceId = gcs.Key.ServiceId,
                    Appointments = gcs.ToList<BookingFeed>(),
                    AppointmentCount = gcs.Count<BookingFeed>(),
                    BookingId = gcs.Key.StaffId + "-" + gcs.Key.ServiceId + "-" + gcs.Key.AppointmentStartTime,
                    BookingCost = gcs.Where(item => item.IsCancelled != true).Sum(item => item.Cost)
                });
                bookingList = bookings.ToList();
            }
            return bookingList;
        }

    }
}
