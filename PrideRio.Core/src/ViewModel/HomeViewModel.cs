/*
 * Holds the home screen's state: business setting and profile, booking feeds for a week or a
 * month, staff and service lists, and the notification, all loaded through static data services
 * that take a dbPath. Raw BookingFeed lists are grouped into Booking lists by
 * AppointmentHelper.GroupAppointment, usually through SetAppointmentReminder, which first marks
 * entries whose ids appear in the offline local notification list. SetWeekDate must run before
 * GetAppointmentFeedForDate and the week view of FilterData, because both read StartDate and
 * EndDate. GetAppointmentFeedForMonth fills the month feed, staff, services and counts that the
 * month view relies on. Most loaders rethrow failures, while RefreshFeedWithReminder, FilterData,
 * UpdateReminder and SetAppointmentReminder catch and ignore them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrideRio.Core.ViewModel
{
    public class HomeViewModel : BaseViewModel
    {
        public string Message { get; set; }
        public Data.Models.Notification Notification { get; set; }
        public List<Data.Models.Booking> BookingList { get; set; }
        public List<Data.Models.Booking> MonthBookingList { get; set; }
        public List<Data.Models.Staff> StaffInfo { get; set; }
        public Data.Models.BusinessSetting BusinessSetting { get; set; }
        public Data.Models.BusinessProfile BusinessProfile { get; set; }
        public Data.Models.PagedResultModel<Data.Models.Booking> BookingPageResult { get; set; }
        /// <summary>
        /// Result of the last FilterData call before grouping; each call replaces it with a new
        /// list.
        /// </summary>
        public List<Data.Models.BookingFeed> filteredAppointmentFeed;
        public List<Data.Models.BookingFeed> BookingFeed { get; set; }
        public List<Data.Models.BookingFeed> MonthBookingFeed { get; set; }
        public List<Data.Models.Staff> StaffList { get; set; }
        public List<Data.Models.Service> ServiceList { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime MonthStartDate { get; set; }
        public DateTime MonthEndDate { get; set; }
        /// <summary>
        /// Subtracts the DayOfWeek number (Sunday is 0) and keeps the time of day, so a Wednesday
        /// at 15:00 (DayOfWeek 3) gives StartDate on the preceding Sunday at 15:00.
        /// </summary>
        public void SetWeekDate(DateTime nowDate)
        {
            // A new list is made on each call so repeated calls do not pile up days.
            weekDateRange = new List<DateTime>();
            StartDate = nowDate.AddDays(-(int)nowDate.DayOfWeek);
            // One second before the next week starts, so a Sunday 10:00 start ends on the next
            // Sunday at 09:59:59.
            EndDate = StartDate.AddDays(7).AddSeconds(-1);
            // Compares full times against that end, so the range always holds seven days, Sunday
            // to Saturday, whatever the time of day.
            for (var d = StartDate; d <= EndDate; d = d.AddDays(1))
            {
                weekDateRange.Add(d.Date);
            }
        }
        /// <summary>
        /// Midnight dates of the current week, filled only by SetWeekDate and null before its first
        /// call.
        /// </summary>
        public List<DateTime> weekDateRange;
        /// <summary>
        /// Reads the service's result by position: 0 is the setting, 1 the profile, 2 the feed, 3
        /// the notification. If that order changes, the casts throw InvalidCastException. The
        /// startDate and endDate are passed through and do not change StartDate or EndDate.
        /// </summary>
        public void GetBatchforHome(string dbPath, DateTime startDate, DateTime endDate, bool isRemove = true, bool storeToLocal = true, bool isRemoveDetails = true)
        {
            try
            {
                List<object> Json = new List<object>();
                Json = Data.Services.BusinessSettingService.GetBatchforHome(dbPath, startDate, endDate, isRemove, storeToLocal, isRemoveDetails);
                BusinessProfile = (Data.Models.BusinessProfile)Json[1];
                BusinessSetting = (Data.Models.BusinessSetting)Json[0];
                BookingFeed = (List<Data.Models.BookingFeed>)Json[2];
                // Must follow the BookingFeed assignment, because the grouping is built from that
                // feed.
                BookingList = SetAppointmentReminder(BookingFeed, dbPath);
                Notification = (Data.Models.Notification)Json[3];
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// A lighter reload that expects position 0 to be the feed and 1 the notification; it
        /// leaves the setting and profile untouched.
        /// </summary>
        public Task GetBatchToRefreshHome(string dbPath, DateTime startDate, DateTime endDate, bool isRemove, bool storeToLocal, bool isRemoveDetails)
        {
            try
            {
                List<object> json = new List<object>();
                json = Data.Services.BusinessSettingService.GetBatchToRefreshHome(dbPath, startDate, endDate, isRemove, storeToLocal, isRemoveDetails);
                BookingFeed = (List<Data.Models.BookingFeed>)json[0];
                BookingList = SetAppointmentReminder(BookingFeed, dbPath);
                Notification = (Data.Models.Notification)json[1];
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Runs synchronously, so a failure throws to callers that do not await it too.
            return Task.CompletedTask;
        }
        /// <summary>
        /// Needs SetWeekDate first; otherwise both dates are DateTime.MinValue. Only BookingFeed is
        /// replaced, so BookingList keeps its old grouping until another method regroups it.
        /// </summary>
        public void GetAppointmentFeedForDate(string dbPath, bool isRemove, bool storeToLocal, bool isRemoveDetails)
        {
            try
            {
                // Passing .Date drops the time, so an EndDate of Saturday 14:59:59 is sent as
                // Saturday at midnight.
                BookingFeed = Data.Services.AppointmentFeedService.GetBookingsAsync(StartDate.Date, EndDate.Date, dbPath, isRemove, storeToLocal, isRemoveDetails);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void GetAppointmentFeedForMonth(DateTime date, string dbPath, bool isRemove, bool storeToLocal, bool isRemoveDetails)
        {
            try
            {
                MonthStartDate = new DateTime(date.Year, date.Month, 1);
                // The first of the month at 00:00 through one second before the next month begins;
                // for a 30-day month that is the 30th at 23:59:59, which .Date then turns into the
                // 30th at midnight.
                MonthEndDate = MonthStartDate.AddMonths(1).AddSeconds(-1);
                MonthBookingFeed = Data.Services.AppointmentFeedService.GetBookingsAsync(MonthStartDate.Date, MonthEndDate.Date, dbPath, isRemove, storeToLocal, isRemoveDetails);
                MonthBookingList = SetAppointmentReminder(MonthBookingFeed, dbPath);
                // Staff and services must be loaded before FillAppoiuntmentCount, which loops over
                // StaffList and ServiceList.
                GetAllStaff(dbPath, true, true);
                GetAllServices(dbPath, true, true);

                FillAppoiuntmentCount(MonthBookingFeed);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Counts the feed entries for each staff member and each service, stores the count on the
        /// matching entries, then sorts by count, highest first. The sort is stable, so ties keep
        /// the selected-first order set by GetAllStaff and GetAllServices. Example: two bookings
        /// for staff 5 and one for staff 7 put 5 ahead of 7. A null StaffList or ServiceList
        /// throws.
        /// </summary>
        public void FillAppoiuntmentCount(List<Data.Models.BookingFeed> bookings)
        {
            foreach (var staff in StaffList)
            {
                var count = bookings.Where(s => s.StaffId == staff.Id).ToList().Count;
                // Select is lazy, so the ToList call is what actually runs the assignment.
                StaffList.Where(c => c.Id == staff.Id).Select(c => { c.AppointmentCount = count; return c; }).ToList();


            }
            StaffList = StaffList.OrderByDescending(s => s.AppointmentCount).ToList();

            foreach (var service in ServiceList)
            {
                var count = bookings.Where(s => s.ServiceId == service.Id).ToList().Count;
                ServiceList.Where(c => c.Id == service.Id).Select(c => { c.AppointmentCount = count; return c; }).ToList();
            }
            ServiceList = ServiceList.OrderByDescending(s => s.AppointmentCount).ToList();
        }

        /// <summary>
        /// Clears every flag first because SetAppointmentReminder only ever sets flags to true;
        /// without the clear, a reminder removed from the local store would still show. Any
        /// exception leaves the flags partly reset.
        /// </summary>
        public void RefreshFeedWithReminder(string dbPath)
        {
            try
            {
                BookingFeed.Select(c => { c.IsReminderSet = false; return c; }).ToList();
                BookingList = SetAppointmentReminder(BookingFeed, dbPath);
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Picks a base set by view, then narrows it with each filter in turn. An empty id list, an
        /// arrivalStatus of 0, or a status or reminder string that matches none of the checks
        /// leaves that filter off. Returns the grouped result, or an empty list if the base set is
        /// empty or anything throws.
        /// </summary>
        public List<Data.Models.Booking> FilterData(string status, List<int> staffIds, List<int> serviceIds, int arrivalStatus, string reminder, DateTime currentDate, string dbPath, bool isweekView, bool isMonthView)
        {
            var groupedList = new List<Data.Models.Booking>();
            filteredAppointmentFeed = new List<Data.Models.BookingFeed>();
            try
            {
                // The week runs from StartDate's day up to, but not including, the same day seven
                // days later, so the time of day is ignored.
                if (isweekView)
                    filteredAppointmentFeed = BookingFeed.Where(p => p.AppointmentStartTime.Date >= StartDate.Date && p.AppointmentStartTime.Date < StartDate.Date.AddDays(7)).OrderBy(p => p.AppointmentStartTime).ToList();
                else if (isMonthView)
                {
                    // DateTime.MinValue means the whole month; any other date picks that one day.
                    if (currentDate == DateTime.MinValue)
                        filteredAppointmentFeed = MonthBookingFeed.OrderBy(p => p.AppointmentStartTime).ToList();
                    else
                        filteredAppointmentFeed = MonthBookingFeed.Where(p => p.AppointmentStartTime.ToString("MM/dd/yyyy") == currentDate.ToString("MM/dd/yyyy")).OrderBy(p => p.AppointmentStartTime).ToList();
                }
                else
                    filteredAppointmentFeed = BookingFeed.Where(p => p.AppointmentStartTime.ToString("MM/dd/yyyy") == currentDate.ToString("MM/dd/yyyy")).OrderBy(p => p.AppointmentStartTime).ToList();

                // When the base set is empty, the local notification store is not read and the
                // empty list is returned.
                if (filteredAppointmentFeed.Count != 0)
                {
                    if (staffIds.Count != 0)
                        filteredAppointmentFeed = filteredAppointmentFeed.Where(x => staffIds.Contains(x.StaffId)).ToList();
                    if (serviceIds.Count != 0)
                        filteredAppointmentFeed = filteredAppointmentFeed.Where(x => serviceIds.Contains(x.ServiceId)).ToList();
                    if (arrivalStatus != 0)
                        filteredAppointmentFeed = filteredAppointmentFeed.Where(x => x.ArrivalStatus == arrivalStatus).ToList();
                    // CONFIRMED means approved and not cancelled, UNAPPROVED means neither
                    // approved nor cancelled, and CANCELLED covers every cancelled entry whatever
                    // its approval.
                    if (status == "CONFIRMED")
                        filteredAppointmentFeed = filteredAppointmentFeed.Where(p => p.IsApproved && !p.IsCancelled).ToList();
                    if (status == "CANCELLED")
                        filteredAppointmentFeed = filteredAppointmentFeed.Where(p => p.IsCancelled).ToList();
                    if (status == "UNAPPROVED")
                        filteredAppointmentFeed = filteredAppointmentFeed.Where(p => !p.IsApproved && !p.IsCancelled).ToList();
                    if (status == "PAID")
                        filteredAppointmentFeed = filteredAppointmentFeed.Where(p => p.IsPaid).ToList();
                    if (status == "UNPAID")
                        filteredAppointmentFeed = filteredAppointmentFeed.Where(p => !p.IsPaid).ToList();
                    if (status == "FAILED")
                        filteredAppointmentFeed = filteredAppointmentFeed.Where(p => p.IsFailed).ToList();
                    // These checks use the flags already on the feed entries; the
                    // SetAppointmentReminder call below runs only after this filtering.
                    if (reminder == "ON")
                        filteredAppointmentFeed = filteredAppointmentFeed.Where(p => p.IsReminderSet).ToList();
                    if (reminder == "OFF")
                        filteredAppointmentFeed = filteredAppointmentFeed.Where(p => !p.IsReminderSet).ToList();
                    groupedList = SetAppointmentReminder(filteredAppointmentFeed, dbPath);

                }
            }

            catch (Exception ex) { }
            return groupedList;
        }

        /// <summary>
        /// For a group booking, sets the flag on each listed feed id, rebuilds BookingList from the
        /// whole feed, then sets it on the group whose BookingId text equals AppointmentId.
        /// Otherwise AppointmentId is parsed as an int; a value that is not a number throws
        /// FormatException, which is caught and ignored, leaving nothing changed.
        /// </summary>
        public void UpdateReminder(string AppointmentId, bool isReminderSet, bool isGroupBooking, List<int> AppointmentIds)
        {
            try
            {
                if (isGroupBooking)
                {
                    foreach (var id in AppointmentIds)
                        BookingFeed.Where(c => c.Id == id).Select(c => { c.IsReminderSet = isReminderSet; return c; }).ToList();

                    BookingList = TalreRia.Core.AppointmentHelper.GroupAppointment(BookingFeed);
                    BookingList.Where(c => AppointmentId == c.BookingId.ToString()).Select(c => { c.IsReminderSet = isReminderSet; return c; }).ToList();
                }
                else
                {
                    BookingFeed.Where(c => c.Id == Convert.ToInt32(AppointmentId)).Select(c => { c.IsReminderSet = isReminderSet; return c; }).ToList();
                    BookingList = TalreRia.Core.AppointmentHelper.GroupAppointment(BookingFeed);
                }
            }
            catch (Exception ex) { }

        }
        /// <summary>
        /// Reads the local notification ids and compares them as strings with feed Id and group
        /// BookingId. It changes the caller's feed entries in place, then groups them, and for each
        /// marked group sets the flag on all of its appointments. Flags are only ever set to true.
        /// If the store is empty or null, it just groups; on an exception it returns an empty list.
        /// </summary>
        public List<Data.Models.Booking> SetAppointmentReminder(List<Data.Models.BookingFeed> appointmentFeedList, string dbPath)
        {
            var groupedList = new List<Data.Models.Booking>();
            try
            {
                var localNotification = Data.Services.AppointmentFeedService.GetOfflineLocalNotificationList(dbPath);
                if (localNotification != null && localNotification.Count > 0)
                {
                    var reminderIds = localNotification.Select(p => p.Id).ToList();

                    appointmentFeedList.Where(s => reminderIds.Contains(s.Id.ToString())).Select(x => { x.IsReminderSet = true; return x; }).ToList();
                    groupedList = TalreRia.Core.AppointmentHelper.GroupAppointment(appointmentFeedList);
                    if (groupedList != null && groupedList.Count > 0)
                    {
                        groupedList.Where(s => reminderIds.Contains(s.BookingId.ToString())).Select(x => { x.IsReminderSet = true; return x; }).ToList();
                        foreach (var app in groupedList)
                        {
                            if (app.IsReminderSet)
                            {
                                // The assignment returns true, so All keeps going and visits every
                                // appointment.
                                app.Appointments.All(x => x.IsReminderSet = true);
                            }
                        }
                    }

                }
                else
                {
                    groupedList = TalreRia.Core.AppointmentHelper.GroupAppointment(appointmentFeedList);
                }
            }
            catch (Exception ex) { }
            return groupedList;
        }

        public void GetNotificationCount()
        {
            try
            {
                // Unlike the other loaders, this takes no dbPath.
                Notification = Data.Services.NotificationService.GetNotification();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetBusinessSettings(string dbPath)
        {
            try
            {
                BusinessSetting = Data.Services.BusinessSettingService.GetBusinessSetting(dbPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetBusinessProfile(string dbPath)
        {
            try
            {
                BusinessProfile = Data.Services.BusinessSettingService.GetBusinessProfile(dbPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetStaffInfo(string dbPath)
        {
            try
            {
                StaffInfo = Data.Services.StaffService.GetStaffOffline(dbPath);

                // Refetches when there is no cached staff or the first entry's RegisteredDate is
                // before today. An empty cached list throws on the index, and that exception is
                // rethrown.
                if (StaffInfo == null || StaffInfo[0].RegisteredDate < DateTime.Today)
                {
                    StaffInfo = Data.Services.StaffService.GetAllStaff(dbPath, false);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void GetAllStaff(string dbPath, bool isDumpData, bool removeSuspended)
        {
            try
            {
                StaffList = Data.Services.StaffService.GetAllStaff(dbPath, isDumpData);
                // false sorts before true, so selected staff come first and the rest keep the
                // service's order.
                StaffList = StaffList.OrderBy(p => !p.IsSelected).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void GetAllServices(string dbPath, bool isDumpData, bool removeSuspended)
        {
            try
            {
                ServiceList = Data.Services.ServiceService.GetAllServices(dbPath, isDumpData);
                // Same selected-first ordering as for staff.
                ServiceList = ServiceList.OrderBy(p => !p.IsSelected).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Groups the cached feed without applying the local reminder marks.
        /// </summary>
        public void GetOfflineBookingFeed(string dbPath)
        {
            try
            {
                BookingFeed = Data.Services.AppointmentFeedService.GetOfflineBooking(dbPath);
                BookingList = TalreRia.Core.AppointmentHelper.GroupAppointment(BookingFeed);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Offline: the cached bookings that start within startDate..endDate, grouped; withReminder
        /// also marks those that have a local reminder.
        /// </summary>
        public void GetBookingList(string dbPath, DateTime startDate, DateTime endDate, bool withReminder)
        {
            try
            {
                BookingFeed = Data.Services.AppointmentFeedService.GetOfflineBooking(dbPath).Where(p => p.AppointmentStartTime.InRange(startDate, endDate)).ToList();
                // With withReminder, the local reminder flags are applied before grouping; without
                // it, the existing flags are grouped unchanged.
                BookingList = withReminder ? SetAppointmentReminder(BookingFeed, dbPath) : TalreRia.Core.AppointmentHelper.GroupAppointment(BookingFeed);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void GetBusinessSettingOffline(string dbPath)
        {
            try
            {
                // Reads the cached setting from the local database rather than calling
                // GetBusinessSetting.
                BusinessSetting = Data.Services.BusinessSettingService.GetBusinessSettingOffline(dbPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void GetBusinessProfileOffline(string dbPath)
        {
            try
            {
                // Reads the cached profile, the counterpart of GetBusinessProfile.
                BusinessProfile = Data.Services.BusinessSettingService.GetBusinessProfileOffline(dbPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
