/*
 * Loads the home screen's bookings and business data for a window of days around today, either
 * from the server when online or from local SQLite storage when offline. It copies the loaded
 * business setting and profile into MainApp, schedules local reminders for upcoming bookings,
 * sorts today's bookings by start time, and posts logo, calendar and revenue updates with
 * RunOnUiThread. It then wires a NotificationListener whose booking, customer and review events
 * raise unread counts and blink a dot, and which can show a spinning refresh button.
 * FillCurrentDate must run before the fetch because it sets startDate and endDate. Date changes
 * reuse appointmentFeedList in memory while the chosen day stays inside that window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using PrideRio.Core.ViewModel;
using Square.Picasso;
using Java.Util;
using Java.Text;
using Android.Animation;
using MaterialCalendarLibrary;
using static Android.Views.View;
using Android.Graphics;
using System.Threading;
using Microsoft.AppCenter.Analytics;

namespace PrideRio.Droid
{
    public partial class HomeActivity : Activity
    {
        /// <summary>
        /// Holds the one dot animator currently running, so a new blink can cancel it instead of
        /// adding another infinite animator.
        /// </summary>
        private ObjectAnimator _blinkDotAnimator;

        /// <summary>
        /// Blinks the dot by cycling its text colour from red to green and back, one second each
        /// way, after a one-second delay, with no end until cancelled. ArgbEvaluator is needed
        /// because OfInt alone would interpolate the packed colour integers as plain numbers,
        /// giving unrelated in-between colours.
        /// </summary>
        void BlinkNotificationDot()
        {
            _blinkingDot.Visibility = ViewStates.Visible;
            // Cancelling first keeps at most one animator writing textColor when several
            // notifications arrive in a row.
            _blinkDotAnimator?.Cancel();
            ObjectAnimator anim = ObjectAnimator.OfInt(_blinkingDot, "textColor", Color.Red, Color.Green);
            anim.SetDuration(1000);
            anim.StartDelay = 1000;
            anim.SetEvaluator(new ArgbEvaluator());
            anim.RepeatCount = ObjectAnimator.Infinite;
            anim.RepeatMode = ValueAnimatorRepeatMode.Reverse;
            _blinkDotAnimator = anim;
            anim.Start();
        }

        void LoadAnimationOnRefresh()
        {
            StartRefreshAnimation();
        }

        private void StartRefreshAnimation()
        {
            // Both pivots at 0.5 relative to the button rotate it about its own centre. With
            // RepeatCount 100 it runs 101 one-second turns after a two-second offset, so it spins
            // about 101 seconds unless EndRefreshAnimation clears it. FillAfter holds the final
            // 360-degree angle, which looks the same as the start.
            var anim = new RotateAnimation(0, 360, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f);
            anim.RepeatCount = 100;
            anim.Duration = 1000;
            anim.StartOffset = 2000;
            anim.FillAfter = true;
            refreshListButton.StartAnimation(anim);
        }

        void EndRefreshAnimation()
        {
            refreshListButton.ClearAnimation();
        }

        /// <summary>
        /// With false nothing happens, so the notification handlers below keep their locally
        /// incremented counts without a server call. If the server call throws, the error is
        /// swallowed and the previous count stays.
        /// </summary>
        void GetNotifications(bool fetchDataFromServer = true)
        {
            if (fetchDataFromServer)
            {
                try
                {
                    Vm.GetNotificationCount();
                }
                catch { }
            }
        }

        /// <summary>
        /// Chooses the avatar. When a logo URL exists and the device is online, the logo goes into
        /// both image views and the letter views are hidden. Otherwise the first letter of the
        /// business name is shown, or nothing if the name is empty. A staff user's profile picture
        /// then replaces the image in the layout view. LoadData only calls this when
        /// MainApp.Businessprofile is set.
        /// </summary>
        private void GetImageFromUrl()
        {
            var isConnected = internetConnectionDetector.isConnectingToInternet();
            if (!string.IsNullOrEmpty(MainApp.Businessprofile.LogoImageURL) && isConnected)
            {
                try
                {
                    // Each target view gets its own Picasso request with the circle transform.
                    Picasso.With(this).Load(MainApp.Businessprofile.LogoImageURL).Transform(new CircleTransform()).Into(_logoImage);
                    Picasso.With(this).Load(MainApp.Businessprofile.LogoImageURL).Transform(new CircleTransform()).Into(_logoImageLayout);
                    _logoImageBorder.Visibility = ViewStates.Visible;
                    _logoImage.Visibility = ViewStates.Visible;
                    _logoImageLayout.Visibility = ViewStates.Visible;
                    _logoImageTextViewLayout.Visibility = ViewStates.Gone;
                    _logoImageTextView.Visibility = ViewStates.Gone;
                }
                catch { }
            }
            else if(MainApp.Businessprofile != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(MainApp.Businessprofile.BusinessName))
                    {
                        var bussinessName = MainApp.Businessprofile.BusinessName;
                        _logoImageTextViewLayout.Text = FormatHelper.FirstLetterString(bussinessName);
                        _logoImageTextView.Text = FormatHelper.FirstLetterString(bussinessName);
                        _logoImageTextViewLayout.Visibility = ViewStates.Visible;
                        _logoImageTextView.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        _logoImageTextViewLayout.Visibility = ViewStates.Gone;
                        _logoImageTextView.Visibility = ViewStates.Gone;
                    }                    
                    // In the letter fallback the border stays visible around the text, while both
                    // image views are hidden.
                    _logoImageBorder.Visibility = ViewStates.Visible;
                    _logoImage.Visibility = ViewStates.Gone;
                    _logoImageLayout.Visibility = ViewStates.Gone;
                }
                catch { }
            }
            // The staff photo is only used when StaffInfo holds at least one entry.
            if (Vm.GetRole().Trim() == "STAFF" && Vm.StaffInfo?.FirstOrDefault() != null && !string.IsNullOrEmpty(Vm.StaffInfo[0].ProfilePicture))
            {
                try
                {
                    // The no-cache network and memory policies make Picasso download the picture
                    // every time, so a changed staff photo is shown instead of a cached one. Only
                    // the layout view is replaced; _logoImage keeps whatever was set above.
                    Picasso.With(this).Load(Vm.StaffInfo[0].ProfilePicture).Transform(new CircleTransform()).NetworkPolicy(NetworkPolicy.NoCache).MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore).Into(_logoImageLayout);
                    _logoImageLayout.Visibility = ViewStates.Visible;
                    _logoImageTextViewLayout.Visibility = ViewStates.Gone;
                }
                catch { }
            }
        }

        /// <summary>
        /// The day name comes from the Java dayNameFormat, while the month name and the two-digit
        /// day come from .NET in the current culture. For day 5 the text is the upper-cased month
        /// name followed by "05". The month shown is also kept in lastMonthName.
        /// </summary>
        private void CalendarProperty()
        {
            try
            {
                Java.Util.Date date = new Java.Util.Date();
                string dayName = dayNameFormat.Format(date);
                _dayTextSwitcher.SetText(dayName.ToUpper());
                var monthName = System.DateTime.Now.ToString("MMMM");
                var year = System.DateTime.Now.ToString("yyyy");
                var Day = System.DateTime.Now.ToString("dd");
                lastMonthName = monthName;
                _monthTextSwitcher.SetText(monthName.ToUpper() + " " + Day.ToUpper());
            }
            catch { }
        }

        /// <summary>
        /// The round trip through DATE_FORMAT and ParseExact with the invariant "d" pattern
        /// (MM/dd/yyyy) drops the time of day, leaving midnight. It requires DATE_FORMAT to produce
        /// that pattern, or a FormatException is thrown. The window covers three days back and
        /// eleven days ahead: a selected day 10 gives day 7 to day 21.
        /// </summary>
        private void FillCurrentDate()
        {
            var currentDate = new Java.Util.Date();
            newSelectedDateString = DATE_FORMAT.Format(currentDate);
            _selectedDate = currentDate;
            _unselectedDate = currentDate;
            selectedDateTime = DateTime.ParseExact(newSelectedDateString, "d", System.Globalization.CultureInfo.InvariantCulture);
            startDate = selectedDateTime.AddDays(-3);
            endDate = selectedDateTime.AddDays(11);
        }

        /// <summary>
        /// Every view change is posted with RunOnUiThread, so this method can run off the UI
        /// thread.
        /// </summary>
        void LoadData()
        {            
            FillCurrentDate();

            var isConnected = internetConnectionDetector.isConnectingToInternet();
            try
            {
                if (isConnected)
                {
                    Vm.GetBatchforHome(SQLiteConnection.ConnectionString(),startDate,endDate);
                }
                else
                {
                    // Offline, the no-internet template is shown and settings, profile and
                    // bookings are read from local SQLite instead of the server batch.
                    RunOnUiThread(() => {
                        ShowNoInternetConnectionTemplate();
                        HideAddAppointmentHeaderButton();
                    });
                    Vm.GetBusinessSettingOffline(SQLiteConnection.ConnectionString());
                    Vm.GetBusinessProfileOffline(SQLiteConnection.ConnectionString());
                    Vm.GetOfflineBookingFeed(SQLiteConnection.ConnectionString());
                }


                if (Vm.BusinessSetting != null)
                {
                    MainApp.BusinessSetting = Vm.BusinessSetting;
                    // The currency symbol is replaced only by a non-empty value, so an earlier
                    // symbol survives a setting without localization.
                    if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.Localization != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.Localization.CurrencySymbol))
                    {
                        MainApp.CurrencySymbol = MainApp.BusinessSetting.Localization.CurrencySymbol;
                    }
                }
                if (Vm.BusinessProfile != null)
                {
                    MainApp.Businessprofile = Vm.BusinessProfile;
                    // The location key is written only while it is empty, so an existing key is
                    // never overwritten.
                    if (string.IsNullOrEmpty(Core.Helpers.Settings.LocationKEY))
                    {
                        Core.Helpers.Settings.LocationKEY = MainApp.Businessprofile.Id.ToString();
                    }
                }
                
                if (Vm.GetRole().Trim() == "STAFF")
                {
                    try
                    {
                        Vm.GetStaffInfo(SQLiteConnection.ConnectionString());
                        // If StaffInfo is empty, indexing throws and is caught, leaving
                        // MainApp.StaffInfo at its previous value.
                        MainApp.StaffInfo = Vm.StaffInfo[0];
                    }
                    catch { }
                }
                // Runs before the account check, so the analytics event is sent even when setup is
                // incomplete.
                SetEvent();
                if (MainApp.BusinessSetting != null && Vm.BusinessSetting != null)
                    {
                    // An unready account shows the setup dialog and returns from the whole method.
                    // That skips the booking list and reminders, leaves the loading layout as it
                    // is, and also skips the listener setup further down.
                    if (!Vm.BusinessSetting.IsAccountReady)
                    {
                        RunOnUiThread(() => ShowCompleteAccountSetupDialog());
                        isDialogShow = true;
                        return;
                    }
                    else
                    {
                        isDialogShow = false;
                    }
                }

                
                _appointmentList = FillData();
                // FillData returns null when _appointmentList was never set and the feed was
                // empty. An empty list keeps the sorting and counting below from failing.
                if (_appointmentList == null) { _appointmentList = new List<Booking>(); }                
                // Only hour and minute are compared, which is enough because FillData keeps
                // today's bookings only. Ties keep their feed order.
                _sortedList = _appointmentList.OrderBy(o => o.AppointmentStartTime.Hour).ThenBy(o => o.AppointmentStartTime.Minute).ToList();
                // An empty reminder lead time defaults to five minutes. A non-numeric value makes
                // Convert.ToInt32 throw inside the try below, which ends scheduling for all
                // remaining bookings.
                if (Settings.ReminderBeforeTimeKEY == "")
                    Settings.ReminderBeforeTimeKEY = "5";
                try
                {
                    foreach (var item in _sortedList)
                    {
                        // Only bookings starting after now plus the lead get a reminder. With a
                        // lead of 5 at 10:00, a 10:06 booking is scheduled and a 10:04 booking is
                        // skipped.
                        if (item.AppointmentStartTime > DateTime.Now.AddMinutes(Convert.ToInt32(Settings.ReminderBeforeTimeKEY)))
                        {
                            var model = new PrideRio.Core.LocalNotification();
                            model.ServiceName = item.Appointments[0].ServiceName;
                            model.StaffName = item.Appointments[0].StaffName;
                            model.AppointmentStartTime = item.Appointments[0].AppointmentStartTime;
                            var notificationId = 0;
                            // A booking with several appointments uses the hash of its BookingId
                            // as the notification id, a generic customer label and the booking's
                            // own reminder flag. A single appointment uses its numeric Id and its
                            // own flag. Both branches read Appointments[0].
                            if (item.AppointmentCount > 1)
                            {
                                notificationId = item.BookingId.GetHashCode();
                                model.Id = item.BookingId;
                                model.CustomerName = "1 or more people";
                                if(item.IsReminderSet)
                                    LocalNotification.ShowNotification(model, notificationId);
                            }
                            else
                            {
                                notificationId = item.Appointments[0].Id;
                                model.Id = item.Appointments[0].Id.ToString();
                                model.CustomerName = item.Appointments[0].CustomerFirstName + " " + item.Appointments[0].CustomerLastName;
                                if(item.Appointments[0].IsReminderSet)
                                    LocalNotification.ShowNotification(model, notificationId);
                            }
                        }
                    }
                }catch { }

                // reloadBookingList points to the same list instance as _sortedList.
                reloadBookingList = _sortedList;

                //create our adapter
                _customAdapter = new CustomAdapterForBookingFeed(this, _sortedList);
                RunOnUiThread(() =>
                {
                    if (MainApp.Businessprofile != null)
                    {
                        GetImageFromUrl();
                    }
                    // Adds a dot on every day that has bookings and a highlight over the loaded
                    // window. FillDataOnDateChange removes these decorators when a date outside
                    // the window is chosen.
                    materialCalendar.AddDecorator(new CalendarDotDecorator(appointmentDayList, this));
                    materialCalendar.AddDecorator(new RangeDecorator(startDate, endDate));
                    // The filter button and revenue appear only when today has at least one
                    // booking.
                    if (_sortedList.Count > 0)
                    {
                        filterButton.Visibility = ViewStates.Visible;
                        SetRevenue();
                    }

                    _loadingLayout.Visibility = ViewStates.Gone;
                });
            }
            catch (Exception ex)
            {
                // On any load failure the spinner is hidden, an alert shows the handled message
                // and the refresh button is hidden.
                exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", exceptionMessage);
                    refreshListButton.Visibility = ViewStates.Gone;
                });

            }

            try
            {
                // Listener setup runs whether or not the load above succeeded, except after the
                // early return for an unready account.
                _listener = new NotificationListener();
                //Auto Refresh
                _listener.NewBookingReceived += (sender, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        GetNotifications(false);
                        BlinkNotificationDot();
                        if (Vm.Notification != null)
                        {
                            Vm.Notification.NewBookings += 1;
                            CheckForUnReadNotication();
                        }
                        

                        // A set IsNewAppointmentAdded flag makes the next booking event skip the
                        // date check and clears the flag.
                        if (IsNewAppointmentAdded == true)
                        {
                            IsNewAppointmentAdded = false;
                        }
                        else
                        {
                            try
                            {
                                // For staff, the OrderId of each booking's first appointment is
                                // passed along with the user's id. Other roles pass 0 and null. If
                                // splitting throws, bookingDateList keeps its earlier value.
                                if (Vm.GetRole() == "STAFF")
                                {
                                    var newOrderId = new List<int>();
                                    var appointmentOrderdId = _sortedList.Select(p => p.Appointments).ToList();
                                    foreach (var item in appointmentOrderdId)
                                    {
                                        var id = item[0].OrderId;
                                        newOrderId.Add(id);
                                    }
                                    if (MainApp.Me != null)
                                    {
                                        bookingDateList = _listener.SplitNotificationMessage(e, MainApp.Me.Id, newOrderId);
                                    }
                                }
                                else
                                {
                                    bookingDateList = _listener.SplitNotificationMessage(e, 0, null);
                                }
                            }
                            catch { }
                            if (bookingDateList.Count > 0)
                            {
                                // The selected day is rebuilt from _selectedDate, so the check
                                // compares against the day being viewed, not today. Only a match
                                // there shows and spins the refresh button.
                                newSelectedDateString = DATE_FORMAT.Format(_selectedDate);
                                selectedDateTime = DateTime.ParseExact(newSelectedDateString, "d", System.Globalization.CultureInfo.InvariantCulture);
                                var selectedDate = bookingDateList.Where(x => x.Date == selectedDateTime.Date).ToList();
                                if (selectedDate.Count > 0)
                                {
                                    BlinkNotificationDot();
                                    refreshListButton.Visibility = ViewStates.Visible;
                                    LoadAnimationOnRefresh();
                                }
                            }
                            else
                            {
                                // No dates in the message hides the dot that this handler started
                                // blinking above.
                                _blinkingDot.Visibility = ViewStates.Gone;
                            }
                        }
                    });

                };
                _listener.NewCustomerReceived += (sender, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        GetNotifications(false);
                        BlinkNotificationDot();
                        if (Vm.Notification != null)
                        {
                            Vm.Notification.NewUsers += 1;
                            CheckForUnReadNotication();
                        }
                    });

                };
                _listener.NewReviewReceived += (sender, e) =>
                {
                    RunOnUiThread(() =>
                    {
                        GetNotifications(false);
                        BlinkNotificationDot();
                        if (Vm.Notification != null)
                        {
                            Vm.Notification.NewReviews += 1;
                            CheckForUnReadNotication();
                        }
                    });

                };
                // StartListening runs on a separate thread, so it does not hold up the caller. It
                // starts only when BusinessIdText is non-empty, although it listens on the numeric
                // Id. Failures there are swallowed.
                new Thread(new ThreadStart(delegate {
                    try
                    {
                        if (MainApp.Businessprofile != null)
                        {
                            if (!string.IsNullOrEmpty(MainApp.Businessprofile.BusinessIdText))
                            {
                                _listener.StartListening(MainApp.Businessprofile.Id);
                            }
                        }
                    }
                    catch { } }
                )).Start();
            }
            catch (Exception ex)
            {
                // A failure while wiring the handlers shows the connection dialog with the handled
                // message.
                exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                RunOnUiThread(() =>
                {
                    ShowIntrenetConnectionDialog(exceptionMessage, false);
                });
            }
        }
        /// <summary>
        /// Only admin roles see revenue, which is the sum of BookingCost over the sorted list.
        /// Costs of 20 and 15.5 show the symbol, a space and the formatted 35.5. The layout is
        /// hidden at zero, but the refresh button is shown in both cases.
        /// </summary>
        void SetRevenue()
        {
            if (Vm.GetRole() == "GLOBALADMIN" || Vm.GetRole() == "ADMIN")
            {
                var bookingcost = _sortedList.Select(x => x.BookingCost).Sum();
                ExpectedRevenueText.Text = MainApp.CurrencySymbol + " " + FormatHelper.SetDecimalFormat(bookingcost);
                if (bookingcost > 0)
                {
                    ExpectedRevenueLayout.Visibility = ViewStates.Visible;
                    refreshListButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    ExpectedRevenueLayout.Visibility = ViewStates.Gone;
                    refreshListButton.Visibility = ViewStates.Visible;
                }
            }
        }

        void SetEvent()
        {
            if (MainApp.Businessprofile != null)
            {
                var analyticsEvent = new System.Collections.Generic.Dictionary<string, string>();
                if (Vm.GetRole() == "GLOBALADMIN" || Vm.GetRole() == "ADMIN")
                {
                    // Admins send "ROLE:businessId", other roles "ROLE:businessId - userId". A
                    // non-admin with no MainApp.Me sends the event with an empty dictionary.
                    analyticsEvent.Add("UserDetail", Vm.GetRole() + ":" + MainApp.Businessprofile.Id.ToString() );
                }
                else if(MainApp.Me!=null)
                {
                    analyticsEvent.Add("UserDetail", Vm.GetRole() + ":" + MainApp.Businessprofile.Id + " - " + MainApp.Me.Id);
                }
                Analytics.TrackEvent("App Opened", analyticsEvent);
            }
        }
        /// <summary>
        /// Bookings are matched to today by comparing current-culture short-date strings. The day
        /// list is cleared first and then rebuilt from all distinct days in the feed. With an empty
        /// feed, the day list stays empty and the previous _appointmentList is returned unchanged.
        /// </summary>
        List<Booking> FillData()
        {

            try
            {
                appointmentFeedList = Vm.BookingList;
                appointmentDayList.Clear();

                if (appointmentFeedList != null && appointmentFeedList.Count > 0)
                {
                    _appointmentList = appointmentFeedList.Where(p => p.AppointmentStartTime.ToString("d") == DateTime.Now.ToString("d")).ToList();
                    appointmentDayList = appointmentFeedList.Select(p => p.AppointmentStartTime.Date).Distinct().ToList();
                }
            }
            catch { }
            return _appointmentList;
        }

        /// <summary>
        /// Rebuilds the sorted list, revenue and adapter from the current _appointmentList. It sets
        /// views and the adapter, so it belongs on the UI thread.
        /// </summary>
        void SetAdapter()
        {
            _sortedList = _appointmentList.OrderBy(o => o.AppointmentStartTime.Hour).ThenBy(o => o.AppointmentStartTime.Minute).ToList();
            reloadBookingList = _sortedList;
            SetRevenue();
            _customAdapter = new CustomAdapterForBookingFeed(this, _sortedList);
            _appointmentListView.Adapter = _customAdapter;
        }

        /// <summary>
        /// Every change of date resets all filters and disables navigation and the list. It then
        /// moves the calendar to the new date. Inside the loaded window, the bookings for that day
        /// are taken from appointmentFeedList in memory. Outside it, the decorators are removed and
        /// the loading layout covers the hidden list; this method itself loads no data for such
        /// dates.
        /// </summary>
        private void FillDataOnDateChange(Java.Util.Date date)
        {
            filterButton.SetTextColor(Color.White);
            _clearFilterButton.Visibility = ViewStates.Gone;
            FilterList.Clear();
            StaffFilterList.Clear();
            ServiceFilterList.Clear();
            filterArrivalStatus = 0;
            StatusType = null;
            filterReminderOption = null;
            isFilterList = false;
            viewModelObject.AppointmentStatus = null;
            viewModelObject.StaffList = null;
            viewModelObject.ReminderOption = null;
            viewModelObject.ServiceList = null;
            viewModelObject.ArrivalStatusList = null;

            _dateBackButton.Enabled = false;
            _addAppointmentButton.Enabled = false;
            _monthTextSwitcher.Enabled = false;
            _addAppointmentImageButton.Enabled = false;
            _dayTextSwitcher.Enabled = false;
            _menuButton.Enabled = false;
            _parentContainerRelativeLayout.Enabled = false;

            var currentDate1 = new Java.Util.Date();
            newSelectedDateString = DATE_FORMAT.Format(date);
            _selectedDate = date;

            _calendar.TimeInMillis = date.Time;
            materialCalendar.SetCurrentDate(_calendar);
            selectedDateTime = DateTime.ParseExact(newSelectedDateString, "d", System.Globalization.CultureInfo.InvariantCulture);
            _appointmentListView.Enabled = false;
            // Both bounds are inclusive and all three values are at midnight, so the first and
            // last days of the window both count as inside.
            if (selectedDateTime >= startDate && selectedDateTime <= endDate)
            {
                isInWeekDate = true;                
            }
            else
            {
                isInWeekDate = false;
                materialCalendar.RemoveDecorators();
            }

            try
            {
                if (!isInWeekDate)
                {
                    _loadingLayout.Visibility = ViewStates.Visible;
                    _loadingLayout.BringToFront();
                    _appointmentListView.Visibility = ViewStates.Gone;
                    _addAppointmentButton.Visibility = ViewStates.Gone;
                    listHeaderView.Visibility = ViewStates.Gone;
                }
                else
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (appointmentFeedList != null && appointmentFeedList.Count > 0)
                    {
                        _appointmentList = appointmentFeedList.Where(p => p.AppointmentStartTime.ToString("d") == selectedDateTime.ToString("d")).ToList();
                    }
                }
                // The no-internet template is hidden again once a connection is detected. A
                // missing connection leaves it unchanged.
                var isInternetPresent = internetConnectionDetector.isConnectingToInternet();
                if (isInternetPresent)
                {
                    HideInternetConnectionTemplate();
                }
            }
            catch { }
        }
    }
}
