/*
 * Loads and presents the quick view, a Sunday-to-Saturday grid of free appointment times.
 * GetAvailableTimesForQuickView queries AppointmentCreateVM on a worker thread for the week and
 * the staff and service ids that SetWeekDate has already stored. It then rebinds one adapter and
 * one empty view per day on the UI thread. Tapping a slot shrinks its row, and
 * QuickViewItemClickListener runs as the animation's end action to open the booking screen. The
 * screen receives the slot's date and time and, when the filter allows, a staff member and a
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core.Helpers;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TalreRia.Core;
using PrideRio;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using MaterialCalendarLibrary;
using Newtonsoft.Json;

namespace PrideRio.Droid
{
    public partial class CalendarViewActivity : Activity
    {
        /// <summary>
        /// The day lists are replaced before the worker thread starts, so the adapters always
        /// receive non-null lists, even if the query throws. The adapters are rebuilt and the empty
        /// views attached on the UI thread.
        /// </summary>
        void GetAvailableTimesForQuickView()
        {
            // Fresh lists replace the previous week's slots, so old times do not mix with the new
            // query. The ItemClick handlers in OnCreate index these same fields by position.
            AppointmentCreateVM.SunResultvalue = new List<SearchResultModel>();
            AppointmentCreateVM.MonResultvalue = new List<SearchResultModel>();
            AppointmentCreateVM.TuesResultvalue = new List<SearchResultModel>();
            AppointmentCreateVM.WedResultvalue = new List<SearchResultModel>();
            AppointmentCreateVM.ThursResultvalue = new List<SearchResultModel>();
            AppointmentCreateVM.FriResultvalue = new List<SearchResultModel>();
            AppointmentCreateVM.SatResultvalue = new List<SearchResultModel>();
            // The overlay stays visible until the UI-thread block at the end of the worker.
            LoadingLayout.Visibility = ViewStates.Visible;
            // The availability query runs on a background thread. Every view change below is
            // marshalled back with RunOnUiThread.
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                try
                {
                    // The query works from the week range and the staff and service ids that
                    // SetWeekDate stored. Each caller in this activity calls SetWeekDate first.
                    AppointmentCreateVM.GetQuickAvailableTimes();
                }
                catch
                {
                    // The catch does not return. After the overlay is hidden, the block below
                    // still runs and binds whatever the seven lists hold.
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                    });
                }
                RunOnUiThread(() =>
                {
                    // The month label comes from the Sunday of the shown week. A week that spans
                    // two months is therefore labelled with the earlier one.
                    QuickViewMonthLabel.Text = AppointmentCreateVM.weekDateRange[0].Date.ToString("MMMM");
                    // The range uses "d", with no leading zero, while the day headers below use
                    // the two-digit "dd".
                    QuickViewDateRangeLabel.Text = AppointmentCreateVM.weekDateRange[0].Date.ToString("d MMM yy") + " - " + AppointmentCreateVM.weekDateRange[6].Date.ToString("d MMM yy");
                    SundayDayText.Text = AppointmentCreateVM.weekDateRange[0].Date.ToString("dd");
                    MondayDayText.Text = AppointmentCreateVM.weekDateRange[1].Date.ToString("dd");
                    TuesdayDayText.Text = AppointmentCreateVM.weekDateRange[2].Date.ToString("dd");
                    WednesdayDayText.Text = AppointmentCreateVM.weekDateRange[3].Date.ToString("dd");
                    ThursdayDayText.Text = AppointmentCreateVM.weekDateRange[4].Date.ToString("dd");
                    FridayDayText.Text = AppointmentCreateVM.weekDateRange[5].Date.ToString("dd");
                    SaturdayDayText.Text = AppointmentCreateVM.weekDateRange[6].Date.ToString("dd");

                    // Every load creates a new adapter for each day. QuickViewClick and
                    // OnActivityResult later clear the TimeList of whichever adapters this call
                    // bound.
                    SundayAvailableTimeListCustomAdapter = new CustomAdapterForQuickViewAvailableTimeList(this, Resource.Layout.ListItemForQuickViewAvailableTime, AppointmentCreateVM.SunResultvalue);
                    MondayAvailableTimeListCustomAdapter = new CustomAdapterForQuickViewAvailableTimeList(this, Resource.Layout.ListItemForQuickViewAvailableTime, AppointmentCreateVM.MonResultvalue);
                    TuesdayAvailableTimeListCustomAdapter = new CustomAdapterForQuickViewAvailableTimeList(this, Resource.Layout.ListItemForQuickViewAvailableTime, AppointmentCreateVM.TuesResultvalue);
                    WednesdayAvailableTimeListCustomAdapter = new CustomAdapterForQuickViewAvailableTimeList(this, Resource.Layout.ListItemForQuickViewAvailableTime, AppointmentCreateVM.WedResultvalue);
                    ThursdayAvailableTimeListCustomAdapter = new CustomAdapterForQuickViewAvailableTimeList(this, Resource.Layout.ListItemForQuickViewAvailableTime, AppointmentCreateVM.ThursResultvalue);
                    FridayAvailableTimeListCustomAdapter = new CustomAdapterForQuickViewAvailableTimeList(this, Resource.Layout.ListItemForQuickViewAvailableTime, AppointmentCreateVM.FriResultvalue);
                    SaturdayAvailableTimeListCustomAdapter = new CustomAdapterForQuickViewAvailableTimeList(this, Resource.Layout.ListItemForQuickViewAvailableTime, AppointmentCreateVM.SatResultvalue);

                    SundayListView.Adapter = SundayAvailableTimeListCustomAdapter;
                    MondayListView.Adapter = MondayAvailableTimeListCustomAdapter;
                    TuesdayListView.Adapter = TuesdayAvailableTimeListCustomAdapter;
                    WednesdayListView.Adapter = WednesdayAvailableTimeListCustomAdapter;
                    ThursdayListView.Adapter = ThursdayAvailableTimeListCustomAdapter;
                    FridayListView.Adapter = FridayAvailableTimeListCustomAdapter;
                    SaturdayListView.Adapter = SaturdayAvailableTimeListCustomAdapter;

                    // Each day list shows its own empty view when its slot list has no entries.
                    SundayListView.EmptyView = SundayEmptyView;
                    MondayListView.EmptyView = MondayEmptyView;
                    TuesdayListView.EmptyView = TuesdayEmptyView;
                    WednesdayListView.EmptyView = WednesdayEmptyView;
                    ThursdayListView.EmptyView = ThursdayEmptyView;
                    FridayListView.EmptyView = FridayEmptyView;
                    SaturdayListView.EmptyView = SaturdayEmptyView;
                    // The overlay is hidden only after every list is bound.
                    LoadingLayout.Visibility = ViewStates.Gone;
                });
            });
            thread.Start();
        }

        /// <summary>
        /// Runs as the end action of a slot row's shrink animation and opens the booking screen for
        /// that slot.
        /// </summary>
        class QuickViewItemClickListener : Java.Lang.Object, Java.Lang.IRunnable
        {
            private CalendarViewActivity activity;
            /// <summary>
            /// The row to scale back once the launch code has run.
            /// </summary>
            private LinearLayout parentView;
            DateTime SelectedDate;
            SearchResultModel model;

            public QuickViewItemClickListener(LinearLayout parentView, CalendarViewActivity activity, SearchResultModel model)
            {
                this.activity = activity;
                this.parentView = parentView;
                // The slot model supplies the time and, through Data[0].Staff, the staff id used
                // for the lookup below.
                this.model = model;
                // The slot's start time gives both the date and the time extras. For example,
                // 14:30 is sent as "02:30pm".
                SelectedDate = model.StartTime;
            }

            public void Run()
            {

                try
                {
                    // The booking screen is started from the activity, so its result comes back to
                    // this activity's OnActivityResult.
                    Intent appointmentIntent = new Intent(activity, typeof(AddAppointmentActivity));
                    // The IsQuickView extra is set to true for every slot launch.
                    appointmentIntent.PutExtra("IsQuickView", true);
                    // The date uses the same MM/dd/yyyy layout as the add button.
                    appointmentIntent.PutExtra("date", SelectedDate.ToString("MM/dd/yyyy"));
                    appointmentIntent.PutExtra("time", SelectedDate.ToString(DateTimeHelper.PickedTimeFormat("hh:mmtt")).ToLower());
                    if (activity.FilterVm != null)
                    {
                        // Staff is taken from the filter's selection when there is one, and from
                        // FilterVm.Staffs otherwise. Both lookups use the slot's first staff id.
                        if (activity.FilterVm.SelectedStaff != null)
                        {
                            if (activity.FilterVm.SelectedStaff.Count > 0)
                            {
                                // The staff is matched on the first staff entry of the slot. First
                                // throws if no match is found, and the catch below then leaves the
                                // row shrunk.
                                var staff = activity.FilterVm.SelectedStaff.Where(p => p.Id == model.Data[0].Staff).First();
                                String staffString = JsonConvertionHelper.SerializeObjectOfStaff(staff);
                                appointmentIntent.PutExtra("staff", staffString);
                            }
                            else if (activity.FilterVm.Staffs != null)
                            {
                                if (activity.FilterVm.Staffs.Count > 0)
                                {
                                    var staff = activity.FilterVm.Staffs.Where(p => p.Id == model.Data[0].Staff).First();
                                    String staffString = JsonConvertionHelper.SerializeObjectOfStaff(staff);
                                    appointmentIntent.PutExtra("staff", staffString);
                                }
                            }

                        }
                        // All four conditions must hold before a service extra is added. Otherwise
                        // the booking screen gets no service.
                        if (activity.FilterVm.SelectedService != null)
                            if (activity.FilterVm.SelectedService.Count > 0)
                                if (activity.FilterVm.Services != null)
                                    if (activity.FilterVm.Services.Count > 0)
                                    {
                                        // Only the first selected service is passed on, looked up
                                        // in the full Services list.
                                        var service = activity.FilterVm.Services.Where(p => p.Id == activity.FilterVm.SelectedService[0].Id).First();
                                        String serviceString = JsonConvertionHelper.SerializeObjectOfService(service);
                                        appointmentIntent.PutExtra("service", serviceString);
                                    }
                        // The booking screen is started only when FilterVm is not null. Request
                        // code 1 makes the quick view refresh on FirstUser.
                        activity.StartActivityForResult(appointmentIntent, 1);
                    }
                    // This undoes the shrink applied by the day list's ItemClick handler.
                    parentView.Animate()
                       .ScaleX(1f)
                       .ScaleY(1f);
                }
                catch (Exception e)
                {
                }



            }
        }
    }
}
