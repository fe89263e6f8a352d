/*
 * Moves one existing appointment to a new staff member, date and time. Assigning
 * CurrentAppointment seeds the selected staff, service, date and time text from it.
 * GetAvailableTimes and GetAvailableEndTimes then fetch candidate slots from AvailableTimeService.
 * RescheduleAppointment sends the chosen start and end to AppointmentService with the email and
 * SMS flags. Start times are rebuilt each time by joining the date's short-date text with
 * SelectedAvailableTime and parsing the result, so they depend on the current culture.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;
using PrideRio.Core.Helpers;

namespace PrideRio.Core.ViewModel
{
    public class RescheduleAppointmentViewModel : BaseViewModel
    {
        public RescheduleAppointmentViewModel()
        {
            this.Result = new ResultHelper<Appointment>();
        }
        public Staff SelectedStaff { get; set; }
        public Service SelectedService { get; set; }
        public Order Order { get; set; }
        public Boolean Email { get; set; } = true;
        public bool SMS { get; set; }
        private Appointment _currentAppointment;
        /// <summary>
        /// The setter calls Setup, so assigning null throws when Setup reads its members. Assigning
        /// an appointment again overwrites any selections made since the last assignment.
        /// </summary>
        public Appointment CurrentAppointment
        {
            get
            {
                return _currentAppointment;
            }
            set
            {
                _currentAppointment = value;
                this.Setup();
            }
        }
        private void Setup()
        {
            this.SelectedStaff = _currentAppointment.Staff;
            this.SelectedService = _currentAppointment.Service;
            this.SelectedDate = _currentAppointment.StartTime;
            // Time is kept as 12-hour text (24-hour when the culture has no AM/PM designator) and
            // later joined with the date and parsed, so both formats must match the current culture.
            SelectedAvailableTime = _currentAppointment.StartTime.ToString(DateTimeHelper.PickedTimeFormat("hh:mm tt"));
        }
        public DateTime SelectedDate { get; set; }
        public string SelectedAvailableTime { get; set; }
        public DateTime SelectedAvailableEndTime { get; set; }
        public List<AvailableTime> AvailableTimeList { get; set; }
        public List<AvailableTime> AvailableEndTimeList { get; set; }
        public ResultHelper<Appointment> Result { get; set; }
        public void GetAvailableTimes()
        {
            try
            {
                int appointmentId = this.CurrentAppointment.Id;
                int staffId = this.SelectedStaff.Id;
                // Marking the date as Unspecified keeps the same clock value while dropping any
                // UTC or local tag.
                DateTime date = System.DateTime.SpecifyKind(this.SelectedDate, DateTimeKind.Unspecified);
                if (appointmentId <= 0)
                {
                    this.Result.Message = "Please provide Appointment details.";
                }
                else if (staffId <= 0)
                {
                    this.Result.Message = "Please provide Staff details.";
                }
                this.AvailableTimeList = AvailableTimeService.GetAvailableTimesForReschedule(appointmentId, staffId, date);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void GetAvailableEndTimes()
        {
            try
            {
                int appointmentId = this.CurrentAppointment.Id;
                int staffId = this.SelectedStaff.Id;
                int serviceId = this.SelectedService.Id;
                // The short date text plus " 02:30 PM" parses to that day at 14:30. Time text the
                // culture cannot parse throws FormatException, which is rethrown.
                DateTime startTime = DateTime.Parse(this.SelectedDate.ToString("d") + " " + this.SelectedAvailableTime);
                if (appointmentId <= 0)
                {
                    this.Result.Message = "Please provide Appointment details.";
                }
                else if (staffId <= 0)
                {
                    this.Result.Message = "Please provide Staff details.";
                }
                this.AvailableEndTimeList = AvailableTimeService.GetAvailableEndTimesForReschedule(appointmentId, staffId, serviceId, startTime);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds reminder data from the newly chosen start and staff, while the service name still
        /// comes from the current appointment. Order and its Customer must be set or this throws.
        /// </summary>
        public LocalNotification FillLocalNotificationDetails()
        {
            LocalNotification notification = new LocalNotification();
            notification.Id = this.CurrentAppointment.Id.ToString();
            notification.AppointmentStartTime = DateTime.Parse(this.SelectedDate.ToString("d") + " " + this.SelectedAvailableTime); ;
            notification.ServiceName = this.CurrentAppointment.Service.Title;
            notification.StaffName = this.SelectedStaff.Name;
            notification.CustomerName = this.Order.Customer.FullName;
            return notification;
        }
        /// <summary>
        /// A regular reschedule keeps the original length, so a 9:00 to 10:30 appointment moved to
        /// 14:00 ends at 15:30. A custom reschedule instead takes the picked end time. It also uses
        /// isGroupBooking as the break-time flag and replaces the passed quantity with the
        /// appointment's own quantity.
        /// </summary>
        public void RescheduleAppointment(int quantity, bool isCustomeReschedule,bool isGroupBooking)
        {
            try
            {
                Boolean IsBreakTime = false;
                if (this.CurrentAppointment.Id <= 0)
                {
                    this.Result.Message = "Please provide Appointment details.";
                }
                else if (this.SelectedStaff.Id <= 0)
                {
                    this.Result.Message = "Please provide Staff details.";
                }
                DateTime EndTime;
                DateTime StartTime = DateTime.Parse(this.SelectedDate.ToString("d") + " " + this.SelectedAvailableTime); ;
                TimeSpan ts = this.CurrentAppointment.EndTime - this.CurrentAppointment.StartTime;
                if (!isCustomeReschedule)
                {
                    EndTime = StartTime.AddMinutes(ts.TotalMinutes);
                }
                else
                {
                    EndTime = this.SelectedAvailableEndTime;
                    IsBreakTime = isGroupBooking;
                    quantity = this.CurrentAppointment.Quantity;
                }
                this.Result = AppointmentService.RescheduleAppointment(this.CurrentAppointment.Id, this.SelectedStaff.Id, StartTime, EndTime,IsBreakTime, quantity, Email, SMS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
