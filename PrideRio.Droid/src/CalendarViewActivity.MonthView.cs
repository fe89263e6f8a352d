/*
 * Handles month-view loading and the calendar callbacks of the calendar activity. ReloadMonthData
 * fetches the month that holds SelectedDate on a worker thread, then either keeps month scope or
 * narrows to that day, and a UI-thread block binds the staff or service adapter and writes
 * DateLabel, RevenueText and TotalText. The nested listeners turn calendar taps into SelectedDate
 * through DATE_FORMAT and an invariant parse. They then call back into the activity's ClearFilter,
 * LoadMonthData, LoadWeekData or FilterMonthData, so they rely on fields set up in
 * InitializeComponents. The decorators mark today and the appointment days, and the click
 * listeners open a details screen for a BookingList row with request code 1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using TalreRia.Core;
using PrideRio;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using MaterialCalendarLibrary;
using Newtonsoft.Json;
using StickyListHeaders;

namespace PrideRio.Droid
{
    public partial class CalendarViewActivity : Activity
    {
        /// <summary>
        /// Reloads the month that holds SelectedDate. When a single day was being shown
        /// (IsMonthSelected is false), it narrows back to that day with FilterMonthData. The label
        /// and totals then show the day instead of the month.
        /// </summary>
        void ReloadMonthData()
        {
            // A connection check gates the whole reload. With no connection only the dialog in the
            // else branch appears, and Vm, the adapters and the labels keep their previous values.
            InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);

            Boolean isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                // The overlay is shown on the UI thread before the worker starts. Both exits of
                // the worker, the catch and the success path, hide it again through RunOnUiThread.
                LoadingLayout.Visibility = ViewStates.Visible;
                // Fetching and counting run on a plain background thread. Adapters may be
                // constructed here, but they are attached to views only inside RunOnUiThread,
                // because Android views must be touched from the UI thread.
                System.Threading.Thread thread = new System.Threading.Thread(() =>
                {
                    try
                    {
                        // This uses the same call and flags as LoadMonthData, so both methods
                        // leave Vm holding the same kind of month data.
                        Vm.GetAppointmentFeedForMonth(SelectedDate, SQLiteConnection.ConnectionString(), false, false, false);
                        // The scope survives the reload. With the whole month showing, counts are
                        // taken over the month feed. With a day showing, FilterMonthData rebuilds
                        // BookingFeeds for SelectedDate and recounts for that day only.
                        if (IsMonthSelected)
                            Vm.FillAppoiuntmentCount(Vm.MonthBookingFeed);
                        else
                            FilterMonthData();
                        // Only entries whose recount is above zero stay in the lists. A staff
                        // member or service without bookings in the current scope drops out of
                        // both adapters.
                        StaffList = Vm.StaffList.Where(x => x.AppointmentCount > 0).ToList();
                        ServiceList = Vm.ServiceList.Where(x => x.AppointmentCount > 0).ToList();
                        // Both adapters are rebuilt every time, so the staff and service buttons
                        // can swap between them without another fetch.
                        MonthViewCustomAdapter = new CustomAdapterForMonthViewStaffList(this, Resource.Layout.ListItemForMonthViewAppointment, StaffList);
                        MonthViewServiceCustomAdapter = new CustomAdapterForMonthViewServiceList(this, Resource.Layout.ListItemForMonthViewAppointment, ServiceList);
                    }
                    catch
                    {
                        // Any exception from the fetch or the counting ends here. The overlay is
                        // hidden and the worker returns, so the earlier adapters, labels and dots
                        // stay on screen.
                        RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;
                        });
                        return;
                    }
                    // All view updates happen in this one UI-thread block, after the worker has
                    // finished writing the adapter and list fields.
                    RunOnUiThread(() =>
                    {
                        // Revenue starts at 0. If both feeds are empty, the zero branch below
                        // prints an unformatted 0.
                        decimal Revenue = 0;
                        LoadingLayout.Visibility = ViewStates.Gone;
                        // IsMonthStaffView picks which of the two freshly built adapters the list
                        // shows.
                        if (IsMonthStaffView)
                            MonthStaffListView.Adapter = MonthViewCustomAdapter;
                        else
                            MonthStaffListView.Adapter = MonthViewServiceCustomAdapter;
                        // The ListView shows EmptyView whenever the chosen adapter has no rows,
                        // for example on a day with no bookings.
                        MonthStaffListView.EmptyView = EmptyView;
                        // This is the same slide-in as the staff and service buttons use, so every
                        // reload visibly replaces the list.
                        MonthListViewLayout.TranslationX = 1500;
                        MonthListViewLayout.Animate().TranslationX(0);
                        if (IsMonthSelected)
                        {
                            DateLabel.Text = SelectedDate.ToString("MMMM yyyy");
                            // Cancelled bookings add nothing to revenue but still count in
                            // TotalText. For example, bookings costing 20 and 30 plus a cancelled
                            // one of 50 show a revenue of 50 and a total of 3.
                            Revenue = Vm.MonthBookingFeed.Where(x => !(x.IsCancelled)).Select(x => x.Cost).ToList().Sum();
                            TotalText.Text = Vm.MonthBookingFeed.Count.ToString();
                        }
                        else
                        {
                            // In day scope the label shows the full date, the same format the date
                            // listener writes after a tap.
                            DateLabel.Text = SelectedDate.ToString("dddd, dd MMM, yyyy");
                            // BookingFeeds is the day slice that FilterMonthData just built on the
                            // worker thread.
                            Revenue = BookingFeeds.Where(x => !(x.IsCancelled)).Select(x => x.Cost).ToList().Sum();
                            TotalText.Text = BookingFeeds.Count.ToString();
                        }
                        if (Revenue == 0)
                            RevenueText.Text = MainApp.CurrencySymbol + Revenue;
                        else
                            RevenueText.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(Revenue);
                        // Dots are added again after each reload, from MonthBookingList.
                        FillAppointmentsInMonthViewCalendar();
                    });
                });
                thread.Start();
            }
            else
            {
                // Without a connection nothing is fetched. The user sees this dialog, and the
                // screen keeps its last data.
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect..\n are you connected to internet?\n\n Please Try Again.");
            }
        }

        /// <summary>
        /// Dots every day of the fetched month that has at least one grouped booking. Each call
        /// adds a new CalendarDotDecorator and does not remove the earlier ones.
        /// </summary>
        private void FillAppointmentsInMonthViewCalendar()
        {
            // This reads MonthBookingList, not MonthBookingFeed. A day gets a dot only when a
            // grouped booking there has appointments.
            AppointmentDaysList = Vm.MonthBookingList.Where(x => x.Appointments != null).Select(p => p.AppointmentStartTime.Date).Distinct().ToList();
            // The decorator keeps this list instance, so assigning a new list to
            // AppointmentDaysList later does not change the dots already added.
            MonthMaterialCalendar.AddDecorator(new CalendarDotDecorator(AppointmentDaysList, this));
        }

        /// <summary>
        /// Registered on the month calendar in OnCreate. It runs when the user pages to another
        /// month and reloads that month in full month scope.
        /// </summary>
        class MonthChangeListener : Java.Lang.Object, IOnMonthChangedListener
        {
            public CalendarViewActivity activity;
            public MonthChangeListener(CalendarViewActivity activity)
            {
                this.activity = activity;
            }
            /// <summary>
            /// The CalendarDay is formatted to "MM/dd/yyyy" with DATE_FORMAT and parsed back using
            /// the invariant short-date pattern "d". That pattern is the same MM/dd/yyyy layout, so
            /// a day such as 03/07 stays 7 March.
            /// </summary>
            public void OnMonthChanged(MaterialCalendarView p0, CalendarDay p1)
            {
                var dateStr = activity.DATE_FORMAT.Format(p1.Date);
                activity.SelectedDate = DateTime.ParseExact(dateStr, "d", System.Globalization.CultureInfo.InvariantCulture);
                // ClearFilter runs before LoadMonthData, so the new month opens unfiltered.
                // LoadMonthData then sets IsMonthSelected back to true.
                activity.ClearFilter();
                activity.LoadMonthData();
                //If Any Date is Selected Left Just Restore that date
                activity.MonthMaterialCalendar.SetDateSelected(activity.MonthMaterialCalendar.SelectedDate, false);
            }
        }
        /// <summary>
        /// Registered on the month calendar in OnCreate. It handles a tap on a single day.
        /// </summary>
        class MonthMaterialCalendarDateChangeListener : Java.Lang.Object, IOnDateSelectedListener
        {
            public CalendarViewActivity activity;
            public MonthMaterialCalendarDateChangeListener(CalendarViewActivity activity)
            {
                this.activity = activity;
            }
            /// <summary>
            /// A day outside the loaded month triggers a full reload. A day inside it only
            /// re-filters the cached feed and reuses the existing adapters. Those adapters must
            /// already exist, so this depends on LoadMonthData having run first.
            /// </summary>
            public void OnDateSelected(MaterialCalendarView p0, CalendarDay p1, bool p2)
            {
                var dateStr = activity.DATE_FORMAT.Format(p1.Date);
                activity.SelectedDate = DateTime.ParseExact(dateStr, "d", System.Globalization.CultureInfo.InvariantCulture);
                // The day label is written before either branch. When the day lies outside the
                // loaded month, LoadMonthData later overwrites it with the month label and shows
                // month totals instead.
                activity.DateLabel.Text = activity.SelectedDate.ToString("dddd, dd MMM, yyyy");
                if (!activity.SelectedDate.Date.InRange(activity.Vm.MonthStartDate, activity.Vm.MonthEndDate))
                {
                    // A day outside MonthStartDate and MonthEndDate needs a new fetch. The new
                    // month is then shown in month scope, not as the tapped day.
                    activity.ClearFilter();
                    activity.LoadMonthData();
                }
                else
                {

                    // The day view here is unfiltered. ClearFilter runs before FilterMonthData
                    // recounts Vm.StaffList and Vm.ServiceList for SelectedDate.
                    activity.ClearFilter();
                    activity.FilterMonthData();
                    activity.StaffList = activity.Vm.StaffList.Where(x => x.AppointmentCount > 0).ToList();
                    // The adapters are reused by swapping their StaffList. Reassigning Adapter
                    // below makes the ListView read the new rows. The service adapter's list is
                    // also named StaffList.
                    activity.MonthViewCustomAdapter.StaffList = activity.StaffList;
                    activity.ServiceList = activity.Vm.ServiceList.Where(x => x.AppointmentCount > 0).ToList();
                    activity.MonthViewServiceCustomAdapter.StaffList = activity.ServiceList;
                    if (CalendarViewActivity.IsMonthStaffView)
                        activity.MonthStaffListView.Adapter = activity.MonthViewCustomAdapter;
                    else
                        activity.MonthStaffListView.Adapter = activity.MonthViewServiceCustomAdapter;
                    activity.MonthListViewLayout.TranslationX = 1500;
                    activity.MonthListViewLayout.Animate().TranslationX(0);
					// Only bookings whose staff is still present in Vm.StaffList count towards
					// this day's revenue and total.
					var bookingfeeds = activity.BookingFeeds.Where(x => activity.Vm.StaffList.Exists(y => y.Id == x.StaffId)).ToList();
                    // Cancelled bookings are left out of the day revenue. The total below still
                    // includes them.
                    var Revenue = bookingfeeds.Where(x => !(x.IsCancelled)).Select(x => x.Cost).ToList().Sum();
					if (Revenue == 0)
						activity.RevenueText.Text = MainApp.CurrencySymbol + Revenue;
					else
						activity.RevenueText.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(Revenue);
					activity.TotalText.Text = bookingfeeds.Count.ToString();
				}
				
            }
        }
        /// <summary>
        /// Registered on the week calendar in OnCreate. It either reloads the week or scrolls the
        /// existing week list to the tapped day.
        /// </summary>
        class WeekMaterialCalendarDateChangeListener : Java.Lang.Object, IOnDateSelectedListener
        {
            public CalendarViewActivity activity;
            public WeekMaterialCalendarDateChangeListener(CalendarViewActivity activity)
            {
                this.activity = activity;
            }
            public void OnDateSelected(MaterialCalendarView p0, CalendarDay p1, bool p2)
            {
                var dateStr = activity.DATE_FORMAT.Format(p1.Date);
                // This is the same MM/dd/yyyy round trip as in the month listeners, and it yields
                // a midnight DateTime.
                activity.SelectedDate = DateTime.ParseExact(dateStr, "d", System.Globalization.CultureInfo.InvariantCulture);
                // A date outside the loaded week triggers a reload. A date inside it only scrolls
                // the list to that day.
                if (!activity.SelectedDate.Date.InRange(activity.Vm.StartDate, activity.Vm.EndDate))
                {
                    // ClearFilter before LoadWeekData means that moving to another week drops any
                    // active filter.
                    activity.ClearFilter();
                    activity.LoadWeekData();
                }
                else
                {
                    // WeekViewCustomAdapter stays null until the first LoadWeekData succeeds.
                    // Until then, a tap inside the range only updates SelectedDate.
                    if (activity.WeekViewCustomAdapter != null)
                        if (activity.WeekViewCustomAdapter.mlist != null)
                        {
                            int index = activity.WeekViewCustomAdapter.mlist.FindIndex(x => x.AppointmentStartTime.Date == activity.SelectedDate.Date);
                            // The list scrolls to the first row of the tapped day. No new data is
                            // fetched.
                            activity.WeekAppointmentListView.SetSelection(index);
                        }
                }
            }
        }
        /// <summary>
        /// Opens the details screen for a row of the week list. The chosen booking is looked up by
        /// position in the activity's BookingList.
        /// </summary>
        class ListViewItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            private CalendarViewActivity _activity;
            private Intent intent;
            private Booking item;

            public ListViewItemClickListener(CalendarViewActivity activity)
            {
                _activity = activity;
            }
            /// <summary>
            /// The position indexes BookingList. This holds as long as the adapter was built from
            /// that same list.
            /// </summary>
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                try
                {
                    // A position outside BookingList, or a placeholder row whose Appointments is
                    // null, throws below, and the empty catch then ignores the tap.
                    item = _activity.BookingList[position];
                    // The booking travels as a serialized string in the "object" extra.
                    var selectedBooking = JsonConvertionHelper.SerializeObjectOfBooking(item);
                    // The count is one per appointment, not per distinct OrderId. More than one
                    // appointment opens the group details screen.
                    var selcount = item.Appointments.Select(p => p.OrderId).Count();
                    if (selcount > 1)
                        intent = new Intent(Android.App.Application.Context, typeof(GroupAppointmentDetailsActivity));
                    else
                        intent = new Intent(Android.App.Application.Context, typeof(AppointmentDetailsActivity));
                    intent.PutExtra("object", selectedBooking);
                    // OnActivityResult answers request code 1. A FirstUser result reloads
                    // whichever view is active.
                    _activity.StartActivityForResult(intent, 1);
                }
                catch (Exception e) { }
            }
        }

        /// <summary>
        /// Uses the same launch rules as ListViewItemClickListener, but for taps on the sticky day
        /// headers of the week list.
        /// </summary>
        class ListViewHeaderClickListener : Java.Lang.Object, StickyListHeadersListView.IOnHeaderClickListener
        {
            private CalendarViewActivity _activity;
            private Intent intent;
            private Booking item;

            public ListViewHeaderClickListener(CalendarViewActivity activity)
            {
                _activity = activity;
            }

            public void OnHeaderClick(StickyListHeadersListView listView, View header, int itemPosition, long headerId, bool currentlySticky)
            {
                try
                {
                    // itemPosition indexes BookingList in the same way an item position does.
                    item = _activity.BookingList[itemPosition];
                    // Placeholder days have no appointments. Tapping their header does nothing.
                    if (item.Appointments == null) return;
                    var selectedBooking = JsonConvertionHelper.SerializeObjectOfBooking(item);
                    var selcount = item.Appointments.Select(p => p.OrderId).Count();
                    if (selcount > 1)
                        intent = new Intent(Android.App.Application.Context, typeof(GroupAppointmentDetailsActivity));
                    else
                        intent = new Intent(Android.App.Application.Context, typeof(AppointmentDetailsActivity));
                    intent.PutExtra("object", selectedBooking);
                    _activity.StartActivityForResult(intent, 1);
                }
                catch (Exception e) { }
            }
        }



        //For Week And Month Common Code
        class CalendarDayDecorator : Java.Lang.Object, IDayViewDecorator
        {
            /// <summary>
            /// Marks today in red. Java Calendar months are 0-based, which matches
            /// CalendarDay.Month.
            /// </summary>
            public bool ShouldDecorate(CalendarDay p0)
            {
                // A fresh Calendar instance is read on every call, so today is taken from the
                // device clock when each day cell is decorated.
                var cal = Java.Util.Calendar.Instance;
                var day = cal.Get(Java.Util.CalendarField.Date);
                var month = cal.Get(Java.Util.CalendarField.Month);
                var year = cal.Get(Java.Util.CalendarField.Year);
                // All three fields must match. CalendarField.Date is the day of the month.
                if ((p0.Day == day) && (p0.Month == month) && (p0.Year == year))
                    return true;
                else
                    return false;
            }

            public void Decorate(DayViewFacade p0)
            {
                // Today's number is drawn in red text. Other days keep the style set by
                // SetDateTextAppearance.
                p0.AddSpan(new ForegroundColorSpan(Android.Graphics.Color.Red));
            }


        }

        /// <summary>
        /// Puts a dot under each day in the list passed to the constructor. Both the week and month
        /// calendars use it.
        /// </summary>
        class CalendarDotDecorator : Java.Lang.Object, IDayViewDecorator
        {
            CalendarViewActivity activity;
            /// <summary>
            /// Holds midnight dates, as produced by the .Date projections in the fill methods.
            /// </summary>
            List<DateTime> appointmentDayList;
            public CalendarDotDecorator(List<DateTime> appointmentDayList, CalendarViewActivity activity)
            {
                this.appointmentDayList = appointmentDayList;
                this.activity = activity;
            }
            public bool ShouldDecorate(CalendarDay p0)
            {
                // The CalendarDay goes through the same MM/dd/yyyy round trip as in the listeners.
                // This yields a midnight DateTime that can equal a list entry.
                var dateStr = activity.DATE_FORMAT.Format(p0.Date);
                var date = DateTime.ParseExact(dateStr, "d", System.Globalization.CultureInfo.InvariantCulture);
                // Contains scans the whole list for each day cell that is checked.
                return appointmentDayList.Contains(date);
            }

            public void Decorate(DayViewFacade p0)
            {
                // Draws a dot of radius 4 in the same colour that marks the active tab.
                p0.AddSpan(new Com.Dorberel.Materialcalendarview.Spans.DotSpan(4, (int)Android.Graphics.Color.ParseColor("#17a2c4")));
            }
        }
    }
}
