/*
 * Builds a local notification for a group booking from the booking's first appointment.
 */
using PrideRio.Core.Data.Models;

namespace PrideRio.Core.ViewModel
{
    public class GroupAppointmentViewModel
    {
        public GroupAppointmentViewModel()
        {
        }
        public LocalNotification FillLocalNotificationDetails(Booking feed, int groupCount)
        {
            // Appointments must hold at least one entry, and the customer name is fixed text
            // rather than any one customer's name.
            LocalNotification list = new LocalNotification();
            list.Id = feed.BookingId;
            list.AppointmentStartTime = feed.AppointmentStartTime;
            list.ServiceName = feed.Appointments[0].ServiceName;
            list.StaffName = feed.Appointments[0].StaffName;
            list.CustomerName = "one or more customer";
            return list;
        }

    }
}
