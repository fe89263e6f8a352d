/*
 * Hosts the calendar screen, which shows one of three views at a time: week, month or quick view.
 * Static flags record which view is active. OnCreate inflates the layout, wires every click
 * handler and posts LoadData, which restores the view the flags name. Week data goes from
 * Vm.SetWeekDate through the fetch and FillEmptyDate into WeekViewCustomAdapter. Month data goes
 * from the month fetch through the appointment counts into the staff and service adapters.
 * ListFilterActivity and the booking and details screens are started with request codes, and
 * OnActivityResult reapplies a filter or reloads according to the code and result, while
 * ClearFilter resets the FilterVm and FilterList state all views share.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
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
using StickyListHeaders;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Service = PrideRio.Core.Data.Models.Service;
using static Android.Views.View;

namespace PrideRio.Droid
{
    [Activity(Label = "CalendarViewActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public partial class CalendarViewActivity : Activity
    {
        /// <summary>
        /// Holds the week and month feeds, the grouped bookings, the staff and service lists with
        /// their appointment counts, and the filtered feed. The week, month and filter paths all
        /// write into it, and the nested listeners read it.
        /// </summary>
        public HomeViewModel Vm;
        /// <summary>
        /// Holds the quick-view state: StartDate, weekDateRange and one slot list per weekday.
        /// </summary>
        public AppointmentCreateViewModel AppointmentCreateVM;
        /// <summary>
        /// Public so that the nested listener classes can reach the calendars through their
        /// activity reference.
        /// </summary>
        public MaterialCalendarView WeekMaterialCalendar, MonthMaterialCalendar;
        StickyListHeadersListView WeekAppointmentListView;
        ListView MonthStaffListView;
        /// <summary>
        /// The seven quick-view day columns.
        /// </summary>
        NonScrollListView SundayListView, MondayListView, TuesdayListView, WednesdayListView, ThursdayListView, FridayListView, SaturdayListView;

        /// <summary>
        /// BackButton finishes the activity. FilterButton and ClearFilterButton change colour and
        /// visibility with the filter state.
        /// </summary>
        Button BackButton, FilterButton, ClearFilterButton, AddButton;

        Button MonthViewStaffButton, MonthViewServiceButton;
        /// <summary>
        /// LoadingLayout is the overlay shown during background loads. QuickViewLayout holds the
        /// seven day columns.
        /// </summary>
        private RelativeLayout LoadingLayout, QuickViewLayout;

        /// <summary>
        /// Built from BookingList in LoadWeekData or in the week filter result. Its mlist is
        /// searched to scroll to SelectedDate.
        /// </summary>
        CustomAdapterForWeekViewAppointmentList WeekViewCustomAdapter;
        /// <summary>
        /// Rebuilt on each month load or month filter. The month date listener reuses the instances
        /// and swaps their lists.
        /// </summary>
        CustomAdapterForMonthViewStaffList MonthViewCustomAdapter;
        CustomAdapterForMonthViewServiceList MonthViewServiceCustomAdapter;


        //Quick View
        CustomAdapterForQuickViewAvailableTimeList SundayAvailableTimeListCustomAdapter;
        CustomAdapterForQuickViewAvailableTimeList MondayAvailableTimeListCustomAdapter;
        CustomAdapterForQuickViewAvailableTimeList TuesdayAvailableTimeListCustomAdapter;
        CustomAdapterForQuickViewAvailableTimeList WednesdayAvailableTimeListCustomAdapter;
        CustomAdapterForQuickViewAvailableTimeList ThursdayAvailableTimeListCustomAdapter;
        CustomAdapterForQuickViewAvailableTimeList FridayAvailableTimeListCustomAdapter;
        CustomAdapterForQuickViewAvailableTimeList SaturdayAvailableTimeListCustomAdapter;

        /// <summary>
        /// The day the screen works from. Tab switches and InitializeComponents set it to today,
        /// and calendar taps set it to the tapped day. Month and week loads take their range from
        /// it.
        /// </summary>
        public DateTime SelectedDate;
        /// <summary>
        /// The MM/dd/yyyy formatter shared by all the calendar listeners and the dot decorator.
        /// </summary>
        Java.Text.SimpleDateFormat DATE_FORMAT;
        /// <summary>
        /// Midnight dates that currently carry a dot. Each fill replaces the list.
        /// </summary>
        List<DateTime> AppointmentDaysList;
        /// <summary>
        /// RevenueText and TotalText are rewritten by every load and filter path. DateLabel shows
        /// either a month or a full day.
        /// </summary>
        TextView RevenueText, RevenueLabel, TotalLabel, TotalText, DateLabel, EmptyView;
        TextView WeekIcon, WeekText, MonthIcon, MonthText, QuickIcon, QuickText, QuickViewMonthLabel, QuickViewDateRangeLabel, LeftArrowView, RightArrowView;
        TextView SundayDayText, MondayDayText, TuesdayDayText, WednesdayDayText, ThursdayDayText, FridayDayText, SaturdayDayText;

        TextView SaturdayEmptyView, FridayEmptyView, ThursdayEmptyView, WednesdayEmptyView, TuesdayEmptyView, MondayEmptyView, SundayEmptyView;

        /// <summary>
        /// This is a field initializer, so the font is loaded from the application's assets when
        /// the activity object is constructed, before OnCreate.
        /// </summary>
        Typeface TextFont = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");

        /// <summary>
        /// Sent to ListFilterActivity as JSON and replaced by the deserialized result. A reference
        /// kept to the previous instance no longer reflects the filter.
        /// </summary>
        public FilterViewModel FilterVm;
        /// <summary>
        /// Result of the week filter query. ClearFilter empties it in place.
        /// </summary>
        public List<Booking> FilterList;
        /// <summary>
        /// The rows of the week list, including placeholder days. The week click listeners index it
        /// by position, so it must match the list the adapter was built from.
        /// </summary>
        public List<Booking> BookingList;
        /// <summary>
        /// True while a non-empty filter is applied. EndAnimationRunnable then reads
        /// Vm.filteredAppointmentFeed instead of the unfiltered feeds.
        /// </summary>
        bool IsFilter;
        /// <summary>
        /// False after FilterMonthData narrows to one day. ReloadMonthData, EndAnimationRunnable
        /// and the month filter result branch on it.
        /// </summary>
        bool IsMonthSelected;

        RelativeLayout EmptyLayout;
        RelativeLayout MonthListViewLayout;
        /// <summary>
        /// Staff with at least one appointment in the current scope, as shown by the staff adapter.
        /// </summary>
        List<Staff> StaffList;
        List<Service> ServiceList;
        /// <summary>
        /// The bookings of the selected day, sorted by start time, as built by FilterMonthData.
        /// </summary>
        List<BookingFeed> BookingFeeds;
        /// <summary>
        /// Inserted into the quick-view alert text.
        /// </summary>
        string ServiceAlias;
        Staff PreSelectedStaff;
        /// <summary>
        /// Which of the three views is active is held in static flags, so the state is shared by
        /// every instance of this activity and outlives a single screen. Exactly one of
        /// IsMonthView, IsWeekView and IsQuickView is set to true by each view switch.
        /// IsMonthStaffView picks the staff adapter (true) or the service adapter (false) for the
        /// month list.
        /// </summary>
        public static bool IsMonthView, IsQuickView, IsWeekView, IsMonthStaffView;
        /// <summary>
        /// Builds the calendar screen. LoadData is posted with a 100 ms delay rather than called
        /// here, so it runs after the layout has been inflated and attached. It then picks the view
        /// from the static flags left behind by the last visit.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The layout must be set before InitializeComponents, because every FindViewById there
            // looks in it.
            SetContentView(Resource.Layout.CalendarView);
            // InitializeComponents creates the view models and FilterVm. Every handler below
            // assumes they exist.
            InitializeComponents();


            // The runnable calls LoadData, which can start a ListFilterActivity for Quick View.
            // Starting that from inside OnCreate is avoided by this delay.
            new Handler().PostDelayed(new RunnableImplementation(this), 100);
            // A tap on the week calendar reloads or scrolls the week. A tap on the month calendar
            // narrows to a day, and paging the month calendar reloads.
            WeekMaterialCalendar.SetOnDateChangedListener(new WeekMaterialCalendarDateChangeListener(this));
            MonthMaterialCalendar.SetOnDateChangedListener(new MonthMaterialCalendarDateChangeListener(this));
            MonthMaterialCalendar.SetOnMonthChangedListener(new MonthChangeListener(this));
            // The request code tells OnActivityResult which view asked for the filter: 2 is week,
            // 3 is month and 4 is quick view. If more than one static flag were true, the filter
            // screen would be started once per flag.
            FilterButton.Click += delegate
            {
                // The current FilterVm is serialized into the "listString" extra, and the result
                // comes back in the same extra.
                Intent i = new Intent(this, typeof(ListFilterActivity));
                var str = SerializeObject(FilterVm);
                i.PutExtra("listString", str);
                if (IsWeekView)
                    StartActivityForResult(i, 2);
                if (IsMonthView)
                    StartActivityForResult(i, 3);
                if (IsQuickView)
                {
                    // The filter screen returns this extra so that OnActivityResult can tell a
                    // quick-view cancel apart from the others.
                    i.PutExtra("QuickView", true);
                    StartActivityForResult(i, 4);
                }
            };

            // ClearFilter runs first so that each reload below sees an empty FilterVm. Quick view
            // then re-queries with empty id lists, because ClearFilter has just replaced
            // SelectedStaff and SelectedService with new empty lists.
            ClearFilterButton.Click += delegate
            {
                ClearFilter();
                if (IsMonthView)
                    ReloadMonthData();
                if (IsWeekView)
                    LoadWeekData();
                if (IsQuickView)
                {
                    var SelectedStaffIds = FilterVm.SelectedStaff.Select(x => x.Id).ToList();
                    var SelectedServiceIds = FilterVm.SelectedService.Select(x => x.Id).ToList();
                    // Mode 0 keeps the current week (StartDate). The arrow handlers use 1 and 2 to
                    // move to another week.
                    AppointmentCreateVM.SetWeekDate(0, AppointmentCreateVM.StartDate, SelectedStaffIds, SelectedServiceIds);
                    GetAvailableTimesForQuickView();
                }
            };

            // Any error while preparing or starting the booking screen is swallowed by the empty
            // catch below.
            AddButton.Click += delegate
            {
                try
                {


                    // The booking screen gets the selected day and the first filter choices as
                    // extras.
                    Intent i = new Intent(this, typeof(AddAppointmentActivity));
                    // The date is sent only when it differs from today. The booking screen is left
                    // to use its own default when no date extra is given.
                    if (SelectedDate != DateTime.Today)
                    {
                        i.PutExtra("date", SelectedDate.ToString("MM/dd/yyyy"));
                    }
                    if (FilterVm != null)
                    {
                        // Only the first selected staff member and the first selected service are
                        // passed on, even when the filter holds several.
                        if (FilterVm.SelectedStaff != null && FilterVm.SelectedStaff.Count > 0)
                        {
                            String staff = JsonConvertionHelper.SerializeObjectOfStaff(FilterVm.SelectedStaff[0]);
                            i.PutExtra("staff", staff);
                        }
                        if (FilterVm.SelectedService != null && FilterVm.SelectedService.Count > 0)
                        {
                            String service = JsonConvertionHelper.SerializeObjectOfService(FilterVm.SelectedService[0]);
                            i.PutExtra("service", service);
                        }
                    }
                    // Request code 0 makes OnActivityResult clear the filter and reload the month
                    // data when the booking screen returns Ok or FirstUser.
                    StartActivityForResult(i, 0);

                }
                catch (Exception e)
                {
                }
            };


            // The row shrinks first, and the details screen opens in EndAnimationRunnable once the
            // animation ends. The end action restores the scale.
            MonthStaffListView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                // Month list rows must have a RelativeLayout root, or the cast fails.
                RelativeLayout itemBody = (RelativeLayout)e.View;

                // Starting from scale 1, the row ends at 0.93 wide and 0.9 high (1 - 0.07 and 1 -
                // 0.1) before EndAnimationRunnable runs.
                itemBody.Animate()
                .ScaleXBy(itemBody.ScaleX)
                .ScaleX(itemBody.ScaleX - 0.07f)
                .ScaleYBy(itemBody.ScaleY)
                .ScaleY(itemBody.ScaleY - 0.1f)
                .WithEndAction(new EndAnimationRunnable(itemBody, this, e.Position));

            };

            // MonthIcon and MonthText carry identical handlers. Any change to one must be made to
            // the other as well.
            MonthIcon.Click += delegate
            {


                // Tapping the tab that is already active does nothing.
                if (!IsMonthView)
                {
                    // The active tab icon takes the highlight colour, and the other two turn
                    // white.
                    WeekIcon.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));
                    MonthIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    QuickIcon.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));

                    // The staff button is drawn as selected and the service button greyed.
                    MonthViewStaffButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    MonthViewServiceButton.SetTextColor(Android.Graphics.Color.ParseColor("#BBBBBB"));

                    // Only the month calendar and the month list are visible. The week and quick
                    // views are hidden.
                    MonthMaterialCalendar.Visibility = Android.Views.ViewStates.Visible;
                    WeekMaterialCalendar.Visibility = Android.Views.ViewStates.Gone;
                    MonthListViewLayout.Visibility = Android.Views.ViewStates.Visible;
                    WeekAppointmentListView.Visibility = Android.Views.ViewStates.Gone;
                    QuickViewLayout.Visibility = Android.Views.ViewStates.Gone;

                    // Revenue and totals are shown again, because quick view hides them.
                    RevenueText.Visibility = Android.Views.ViewStates.Visible;
                    RevenueLabel.Visibility = Android.Views.ViewStates.Visible;
                    TotalText.Visibility = Android.Views.ViewStates.Visible;
                    TotalLabel.Visibility = Android.Views.ViewStates.Visible;

                    // Exactly one view flag ends up true.
                    IsMonthView = true; IsWeekView = false; IsQuickView = false;


                    SelectedDate = DateTime.Today;
                    // Clearing here also means the month list opens unfiltered.
                    ClearFilter();
                    // Month data is loaded here only when the calendar is showing the month before
                    // the current one. In every other case, SetCurrentDate below is left to fire
                    // MonthChangeListener, which does the load. When today is in January,
                    // Today.Month - 1 is 0, and this branch never runs.
                    if (MonthMaterialCalendar.CurrentDate.Month == DateTime.Today.Month - 1)
                        if (MonthMaterialCalendar.CurrentDate.Year == DateTime.Today.Year)
                        {
                            IsMonthStaffView = true;
                            LoadMonthData();
                        }
                    // Java Calendar.Instance holds the current date and time.
                    Java.Util.Calendar calendar = Java.Util.Calendar.Instance;
                    // Moving the calendar to the current month raises OnMonthChanged, which resets
                    // SelectedDate and reloads.
                    MonthMaterialCalendar.SetCurrentDate(MaterialCalendarLibrary.CalendarDay.From(calendar), true);
                    // This re-applies the existing selection with false. The month change does not
                    // add a selection of its own.
                    MonthMaterialCalendar.SetDateSelected(MonthMaterialCalendar.SelectedDate, false);
                }
            };

            MonthText.Click += delegate
            {


                if (!IsMonthView)
                {
                    WeekIcon.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));
                    MonthIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    QuickIcon.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));

                    MonthViewStaffButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    MonthViewServiceButton.SetTextColor(Android.Graphics.Color.ParseColor("#BBBBBB"));

                    MonthMaterialCalendar.Visibility = Android.Views.ViewStates.Visible;
                    WeekMaterialCalendar.Visibility = Android.Views.ViewStates.Gone;
                    MonthListViewLayout.Visibility = Android.Views.ViewStates.Visible;
                    WeekAppointmentListView.Visibility = Android.Views.ViewStates.Gone;
                    QuickViewLayout.Visibility = Android.Views.ViewStates.Gone;
                    RevenueText.Visibility = Android.Views.ViewStates.Visible;
                    RevenueLabel.Visibility = Android.Views.ViewStates.Visible;
                    TotalText.Visibility = Android.Views.ViewStates.Visible;
                    TotalLabel.Visibility = Android.Views.ViewStates.Visible;

                    IsMonthView = true; IsQuickView = false; IsWeekView = false;


                    SelectedDate = DateTime.Today;
                    ClearFilter();
                    if (MonthMaterialCalendar.CurrentDate.Month == DateTime.Today.Month - 1)
                        if (MonthMaterialCalendar.CurrentDate.Year == DateTime.Today.Year)
                        {
                            IsMonthStaffView = true;
                            LoadMonthData();
                        }
                    Java.Util.Calendar calendar = Java.Util.Calendar.Instance;
                    MonthMaterialCalendar.SetCurrentDate(MaterialCalendarLibrary.CalendarDay.From(calendar), true);
                    MonthMaterialCalendar.SetDateSelected(MonthMaterialCalendar.SelectedDate, false);
                }
            };

            // WeekIcon and WeekText carry identical handlers. The order matters: SelectedDate and
            // the calendar page are reset before ClearFilter and the reload, so LoadWeekData
            // builds the week around today.
            WeekIcon.Click += delegate
            {
                if (!IsWeekView)
                {
                    WeekIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    MonthIcon.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));
                    QuickIcon.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));

                    // The week calendar and the sticky week list replace the month and quick-view
                    // layouts.
                    MonthMaterialCalendar.Visibility = Android.Views.ViewStates.Gone;
                    WeekMaterialCalendar.Visibility = Android.Views.ViewStates.Visible;
                    MonthListViewLayout.Visibility = Android.Views.ViewStates.Gone;
                    WeekAppointmentListView.Visibility = Android.Views.ViewStates.Visible;
                    QuickViewLayout.Visibility = Android.Views.ViewStates.Gone;
                    RevenueText.Visibility = Android.Views.ViewStates.Visible;
                    RevenueLabel.Visibility = Android.Views.ViewStates.Visible;
                    TotalText.Visibility = Android.Views.ViewStates.Visible;
                    TotalLabel.Visibility = Android.Views.ViewStates.Visible;

                    IsMonthView = false; IsWeekView = true; IsQuickView = false;


                    SelectedDate = DateTime.Today;
                    // SetWeekCalendarDate moves the week calendar to today's page, with its
                    // version-dependent offset.
                    SetWeekCalendarDate();
                    ClearFilter();
                    LoadWeekData();
                }
            };

            WeekText.Click += delegate
            {
                if (!IsWeekView)
                {
                    WeekIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    MonthIcon.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));
                    QuickIcon.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));

                    MonthMaterialCalendar.Visibility = Android.Views.ViewStates.Gone;
                    WeekMaterialCalendar.Visibility = Android.Views.ViewStates.Visible;
                    MonthListViewLayout.Visibility = Android.Views.ViewStates.Gone;
                    WeekAppointmentListView.Visibility = Android.Views.ViewStates.Visible;
                    QuickViewLayout.Visibility = Android.Views.ViewStates.Gone;
                    RevenueText.Visibility = Android.Views.ViewStates.Visible;
                    RevenueLabel.Visibility = Android.Views.ViewStates.Visible;
                    TotalText.Visibility = Android.Views.ViewStates.Visible;
                    TotalLabel.Visibility = Android.Views.ViewStates.Visible;

                    IsMonthView = false; IsWeekView = true; IsQuickView = false;


                    SelectedDate = DateTime.Today;
                    SetWeekCalendarDate();
                    ClearFilter();
                    LoadWeekData();
                }
            };

            // Both quick-view tab controls go to QuickViewClick, and only when quick view is not
            // already active.
            QuickIcon.Click += delegate
            {

                if (!IsQuickView)
                {
                    QuickViewClick();
                }
            };
            QuickText.Click += delegate
            {

                if (!IsQuickView)
                {
                    QuickViewClick();
                }
            };
            // When no staff is selected, the quick view falls back to every staff member in
            // FilterVm.StaffList. If that list is null, the ids stay empty.
            LeftArrowView.Click += delegate
            {
                var SelectedStaffIds = FilterVm.SelectedStaff.Select(x => x.Id).ToList();
                var SelectedServiceIds = FilterVm.SelectedService.Select(x => x.Id).ToList();
                if (SelectedStaffIds.Count == 0)
                    if (FilterVm.StaffList != null)
                        SelectedStaffIds = FilterVm.StaffList.Select(x => x.Id).ToList();
                // The left arrow passes mode 1 and the right arrow passes mode 2, both from the
                // current AppointmentCreateVM.StartDate. The new range then feeds
                // GetAvailableTimesForQuickView.
                AppointmentCreateVM.SetWeekDate(1, AppointmentCreateVM.StartDate, SelectedStaffIds, SelectedServiceIds);
                GetAvailableTimesForQuickView();
            };

            RightArrowView.Click += delegate
            {
                var SelectedStaffIds = FilterVm.SelectedStaff.Select(x => x.Id).ToList();
                var SelectedServiceIds = FilterVm.SelectedService.Select(x => x.Id).ToList();
                if (SelectedStaffIds.Count == 0)
                    if (FilterVm.StaffList != null)
                        SelectedStaffIds = FilterVm.StaffList.Select(x => x.Id).ToList();
                AppointmentCreateVM.SetWeekDate(2, AppointmentCreateVM.StartDate, SelectedStaffIds, SelectedServiceIds);
                GetAvailableTimesForQuickView();
            };

            // The day lists share one pattern. The tapped position indexes into that day's
            // ResultValue list, which is the same list instance given to the day's adapter in
            // GetAvailableTimesForQuickView, so positions line up.
            SundayListView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
             {
                 // The slot is read from the field when the tap happens, so it comes from the
                 // latest load's list.
                 SearchResultModel model = AppointmentCreateVM.SunResultvalue[e.Position];

                 // Quick-view rows have a LinearLayout root, unlike the month list rows.
                 LinearLayout itemBody = (LinearLayout)e.View;

                 itemBody.Animate()
                 .ScaleXBy(itemBody.ScaleX)
                 .ScaleX(itemBody.ScaleX - 0.07f)
                 .ScaleYBy(itemBody.ScaleY)
                 .ScaleY(itemBody.ScaleY - 0.1f)
                 .WithEndAction(new QuickViewItemClickListener(itemBody, this, model));

             };
            MondayListView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                SearchResultModel model = AppointmentCreateVM.MonResultvalue[e.Position];

                LinearLayout itemBody = (LinearLayout)e.View;

                itemBody.Animate()
                .ScaleXBy(itemBody.ScaleX)
                .ScaleX(itemBody.ScaleX - 0.07f)
                .ScaleYBy(itemBody.ScaleY)
                .ScaleY(itemBody.ScaleY - 0.1f)
                .WithEndAction(new QuickViewItemClickListener(itemBody, this, model));

            };
            TuesdayListView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                SearchResultModel model = AppointmentCreateVM.TuesResultvalue[e.Position];

                LinearLayout itemBody = (LinearLayout)e.View;

                itemBody.Animate()
                .ScaleXBy(itemBody.ScaleX)
                .ScaleX(itemBody.ScaleX - 0.07f)
                .ScaleYBy(itemBody.ScaleY)
                .ScaleY(itemBody.ScaleY - 0.1f)
                .WithEndAction(new QuickViewItemClickListener(itemBody, this, model));

            };
            WednesdayListView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                SearchResultModel model = AppointmentCreateVM.WedResultvalue[e.Position];

                LinearLayout itemBody = (LinearLayout)e.View;

                itemBody.Animate()
                .ScaleXBy(itemBody.ScaleX)
                .ScaleX(itemBody.ScaleX - 0.07f)
                .ScaleYBy(itemBody.ScaleY)
                .ScaleY(itemBody.ScaleY - 0.1f)
                .WithEndAction(new QuickViewItemClickListener(itemBody, this, model));

            };
            ThursdayListView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                SearchResultModel model = AppointmentCreateVM.ThursResultvalue[e.Position];

                LinearLayout itemBody = (LinearLayout)e.View;

                itemBody.Animate()
                .ScaleXBy(itemBody.ScaleX)
                .ScaleX(itemBody.ScaleX - 0.07f)
                .ScaleYBy(itemBody.ScaleY)
                .ScaleY(itemBody.ScaleY - 0.1f)
                .WithEndAction(new QuickViewItemClickListener(itemBody, this, model));

            };
            FridayListView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                SearchResultModel model = AppointmentCreateVM.FriResultvalue[e.Position];

                LinearLayout itemBody = (LinearLayout)e.View;

                itemBody.Animate()
                .ScaleXBy(itemBody.ScaleX)
                .ScaleX(itemBody.ScaleX - 0.07f)
                .ScaleYBy(itemBody.ScaleY)
                .ScaleY(itemBody.ScaleY - 0.1f)
                .WithEndAction(new QuickViewItemClickListener(itemBody, this, model));

            };

            SaturdayListView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                SearchResultModel model = AppointmentCreateVM.SatResultvalue[e.Position];

                LinearLayout itemBody = (LinearLayout)e.View;

                itemBody.Animate()
                .ScaleXBy(itemBody.ScaleX)
                .ScaleX(itemBody.ScaleX - 0.07f)
                .ScaleYBy(itemBody.ScaleY)
                .ScaleY(itemBody.ScaleY - 0.1f)
                .WithEndAction(new QuickViewItemClickListener(itemBody, this, model));

            };

            // Only the adapter is swapped, and no data is fetched. Before the first month load
            // finishes, the adapter is null and the list shows nothing.
            MonthViewStaffButton.Click += delegate
            {
                MonthViewStaffButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                MonthViewServiceButton.SetTextColor(Android.Graphics.Color.ParseColor("#BBBBBB"));
                // The choice is kept in the static flag, so later month loads bind the staff
                // adapter.
                IsMonthStaffView = true;
                MonthStaffListView.Adapter = MonthViewCustomAdapter;
                // The list is pushed off-screen by 1500 px and slid back in, giving a swap
                // animation when the adapter changes.
                MonthListViewLayout.TranslationX = 1500;
                MonthListViewLayout.Animate().TranslationX(0);
            };
            MonthViewServiceButton.Click += delegate
            {
                MonthViewServiceButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                MonthViewStaffButton.SetTextColor(Android.Graphics.Color.ParseColor("#BBBBBB"));
                // Stored so that later loads and the date listener keep showing services.
                IsMonthStaffView = false;
                MonthStaffListView.Adapter = MonthViewServiceCustomAdapter;
                MonthListViewLayout.TranslationX = 1500;
                MonthListViewLayout.Animate().TranslationX(0);
            };
        }
        /// <summary>
        /// Switches to quick view for the week that contains today, with no filter. It also empties
        /// any time lists still showing, then opens the filter screen, because quick view needs a
        /// service chosen before it can show times.
        /// </summary>
        void QuickViewClick()
        {
            // Mode 0 is anchored on today, with empty staff and service lists, so the day labels
            // can be filled before any filter is chosen.
            AppointmentCreateVM.SetWeekDate(0, DateTime.Today, new List<int>(), new List<int>());
            // weekDateRange is read as seven days in order. Index 0 is Sunday and index 6 is
            // Saturday, matching the day labels.
            QuickViewMonthLabel.Text = AppointmentCreateVM.weekDateRange[0].Date.ToString("MMMM");
            QuickViewDateRangeLabel.Text = AppointmentCreateVM.weekDateRange[0].Date.ToString("d MMM yy") + " - " + AppointmentCreateVM.weekDateRange[6].Date.ToString("d MMM yy");
            SundayDayText.Text = AppointmentCreateVM.weekDateRange[0].Date.ToString("dd");
            MondayDayText.Text = AppointmentCreateVM.weekDateRange[1].Date.ToString("dd");
            TuesdayDayText.Text = AppointmentCreateVM.weekDateRange[2].Date.ToString("dd");
            WednesdayDayText.Text = AppointmentCreateVM.weekDateRange[3].Date.ToString("dd");
            ThursdayDayText.Text = AppointmentCreateVM.weekDateRange[4].Date.ToString("dd");
            FridayDayText.Text = AppointmentCreateVM.weekDateRange[5].Date.ToString("dd");
            SaturdayDayText.Text = AppointmentCreateVM.weekDateRange[6].Date.ToString("dd");

            // Only the quick-view tab is highlighted.
            WeekIcon.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));
            MonthIcon.SetTextColor(Android.Graphics.Color.ParseColor("#ffffff"));
            QuickIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));

            MonthMaterialCalendar.Visibility = Android.Views.ViewStates.Gone;
            WeekMaterialCalendar.Visibility = Android.Views.ViewStates.Gone;
            MonthListViewLayout.Visibility = Android.Views.ViewStates.Gone;
            WeekAppointmentListView.Visibility = Android.Views.ViewStates.Gone;
            QuickViewLayout.Visibility = Android.Views.ViewStates.Visible;
            // Revenue and totals are hidden in quick view.
            RevenueText.Visibility = Android.Views.ViewStates.Gone;
            RevenueLabel.Visibility = Android.Views.ViewStates.Gone;
            TotalText.Visibility = Android.Views.ViewStates.Gone;
            TotalLabel.Visibility = Android.Views.ViewStates.Gone;

            IsMonthView = false; IsWeekView = false; IsQuickView = true;


            SelectedDate = DateTime.Today;
            // ClearFilter resets FilterVm before it is serialized for the filter screen below, so
            // quick view starts with no staff or service chosen.
            ClearFilter();
            // The clear and notify steps run only for adapters that already exist. On the first
            // quick view they are all still null.
            if (SundayAvailableTimeListCustomAdapter != null)
                if (SundayAvailableTimeListCustomAdapter.TimeList != null)
                {
                    // The lists are cleared in place and the adapters notified, so the old week's
                    // times vanish while the filter screen is open.
                    SundayAvailableTimeListCustomAdapter.TimeList.Clear();
                    SundayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                }
            if (MondayAvailableTimeListCustomAdapter != null)
                if (MondayAvailableTimeListCustomAdapter.TimeList != null)
                {
                    MondayAvailableTimeListCustomAdapter.TimeList.Clear();
                    MondayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                }
            if (TuesdayAvailableTimeListCustomAdapter != null)
                if (TuesdayAvailableTimeListCustomAdapter.TimeList != null)
                {
                    TuesdayAvailableTimeListCustomAdapter.TimeList.Clear();
                    TuesdayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                }
            if (WednesdayAvailableTimeListCustomAdapter != null)
                if (WednesdayAvailableTimeListCustomAdapter.TimeList != null)
                {
                    WednesdayAvailableTimeListCustomAdapter.TimeList.Clear();
                    WednesdayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                }
            if (ThursdayAvailableTimeListCustomAdapter != null)
                if (ThursdayAvailableTimeListCustomAdapter.TimeList != null)
                {
                    ThursdayAvailableTimeListCustomAdapter.TimeList.Clear();
                    ThursdayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                }
            if (FridayAvailableTimeListCustomAdapter != null)
                if (FridayAvailableTimeListCustomAdapter.TimeList != null)
                {
                    FridayAvailableTimeListCustomAdapter.TimeList.Clear();
                    FridayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                }
            if (SaturdayAvailableTimeListCustomAdapter != null)
                if (SaturdayAvailableTimeListCustomAdapter.TimeList != null)
                {
                    SaturdayAvailableTimeListCustomAdapter.TimeList.Clear();
                    SaturdayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                }
            // Request code 4 brings the chosen filter back to OnActivityResult, which then loads
            // the times.
            Intent i = new Intent(this, typeof(ListFilterActivity));
            var str = SerializeObject(FilterVm);
            i.PutExtra("listString", str);
            i.PutExtra("QuickView", true);
            StartActivityForResult(i, 4);
        }
        /// <summary>
        /// Fetches the month that holds SelectedDate on a worker thread. It rebuilds both adapters,
        /// keeping only staff and services with at least one appointment. All view updates are
        /// marshalled back with RunOnUiThread.
        /// </summary>
        void LoadMonthData()
        {
            // Without a connection, only the dialog at the end is shown.
            InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);

            Boolean isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                // The overlay covers the screen while the month is fetched.
                LoadingLayout.Visibility = ViewStates.Visible;
                System.Threading.Thread thread = new System.Threading.Thread(() =>
                {
                    try
                    {
                        // The fetch goes through Vm.GetAppointmentFeedForMonth. The connection
                        // string comes from SQLiteConnection.ConnectionString(), and all three
                        // flags are passed as false.
                        Vm.GetAppointmentFeedForMonth(SelectedDate, SQLiteConnection.ConnectionString(), false, false, false);
                        // Counts are updated only when the feed came back. Otherwise Vm.StaffList
                        // keeps its previous counts.
                        if (Vm.MonthBookingFeed != null)
                            Vm.FillAppoiuntmentCount(Vm.MonthBookingFeed);
                        // Staff and services with no booking in the month are left out.
                        StaffList = Vm.StaffList.Where(x => x.AppointmentCount > 0).ToList();
                        ServiceList = Vm.ServiceList.Where(x => x.AppointmentCount > 0).ToList();
                        // Both adapters are built on the worker, but they are bound only in the UI
                        // block.
                        MonthViewCustomAdapter = new CustomAdapterForMonthViewStaffList(this, Resource.Layout.ListItemForMonthViewAppointment, StaffList);
                        MonthViewServiceCustomAdapter = new CustomAdapterForMonthViewServiceList(this, Resource.Layout.ListItemForMonthViewAppointment, ServiceList);
                    }
                    catch
                    {
                        // A failed fetch only hides the overlay. The earlier adapters and totals
                        // remain.
                        RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;

                        });
                        return;
                    }
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;

                        // The static flag decides which adapter is bound. Both adapters are ready
                        // either way.
                        if (IsMonthStaffView)
                            MonthStaffListView.Adapter = MonthViewCustomAdapter;
                        else
                            MonthStaffListView.Adapter = MonthViewServiceCustomAdapter;
                        MonthStaffListView.EmptyView = EmptyView;
                        // The list slides in from 1500 px back to 0.
                        MonthListViewLayout.TranslationX = 1500;
                        MonthListViewLayout.Animate().TranslationX(0);
                        // This marks the list as covering the whole month, not a single tapped
                        // day. EndAnimationRunnable and the filter handling read it.
                        IsMonthSelected = true;
                        // Revenue, total and dots are updated only when the feed exists. The date
                        // label is updated either way.
                        if (Vm.MonthBookingFeed != null)
                        {
                            var Revenue = Vm.MonthBookingFeed.Where(x => !(x.IsCancelled)).Select(x => x.Cost).ToList().Sum();
							// A zero total is shown without decimal formatting. Any other value goes
							// through FormatHelper. For example, 0 prints as the currency symbol
							// followed by 0, while 45.5 is formatted.
							if (Revenue == 0)
								RevenueText.Text = MainApp.CurrencySymbol + Revenue;
							else
								RevenueText.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(Revenue);
                            // The total counts every booking in the month feed, cancelled ones
                            // included.
                            TotalText.Text = Vm.MonthBookingFeed.Count.ToString();
                            FillAppointmentsInMonthViewCalendar();
                        }
                        DateLabel.Text = SelectedDate.ToString("MMMM yyyy");
                    });
                });
                thread.Start();
            }
            else
            {
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect..\n are you connected to internet?\n\n Please Try Again.");
            }
        }

        /// <summary>
        /// Sets the week range around SelectedDate on the UI thread, then fetches on a worker
        /// thread. It groups the results, fills in days that have no appointments, and scrolls to
        /// the selected day.
        /// </summary>
        void LoadWeekData()
        {
            // Same connection guard as the month loaders.
            InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);

            Boolean isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                // Vm.SetWeekDate must run before the fetch, because the feed and FillEmptyDate
                // both use the week range it sets.
                Vm.SetWeekDate(SelectedDate);
                LoadingLayout.Visibility = ViewStates.Visible;
                // The fetch, the grouping and the adapter creation run on a background thread.
                System.Threading.Thread thread = new System.Threading.Thread(() =>
                {
                    try
                    {
                        // Fetches the feed for the range SetWeekDate just stored, into
                        // Vm.BookingFeed.
                        Vm.GetAppointmentFeedForDate(SQLiteConnection.ConnectionString(), false, false, false);
                        // FillEmptyDate runs on the worker thread. It replaces Vm.BookingList and
                        // the BookingList field before the adapter is built.
                        FillEmptyDate();
                        // The adapter is built from the padded BookingList, the same list the week
                        // click listeners index.
                        WeekViewCustomAdapter = new CustomAdapterForWeekViewAppointmentList(this, BookingList);
                    }
                    catch
                    {
                        RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;

                        });
                        return;
                    }
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        // The adapter is attached here, on the UI thread.
                        WeekAppointmentListView.Adapter = WeekViewCustomAdapter;
                        // The scroll target is searched for in the adapter's mlist.
                        if (WeekViewCustomAdapter != null)
                            if (WeekViewCustomAdapter.mlist != null)
                            {
                                // FindIndex returns -1 when no row falls on the selected day.
                                // FillEmptyDate adds a row for every day in the week, so the
                                // selected day is normally found.
                                int index = WeekViewCustomAdapter.mlist.FindIndex(x => x.AppointmentStartTime.Date == SelectedDate.Date);
                                WeekAppointmentListView.SetSelection(index);
                            }
                        // Cancelled bookings are left out of revenue. The count still includes
                        // them.
                        var Revenue = Vm.BookingFeed.Where(item => !(item.IsCancelled)).Sum(item => item.Cost);
						if (Revenue == 0)
							RevenueText.Text = MainApp.CurrencySymbol + Revenue;
						else
							RevenueText.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(Revenue);
						TotalText.Text = Vm.BookingFeed.Count.ToString();
                        // Adds dots for the week's booked days.
                        FillAppointmentsInWeekViewCalendar();
                    });
                });
                thread.Start();
            }
            else
            {
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect..\n are you connected to internet?\n\n Please Try Again.");
            }
        }

        /// <summary>
        /// Puts a dot under each day that has at least one grouped booking. Each call adds a new
        /// decorator without removing the old one.
        /// </summary>
        private void FillAppointmentsInWeekViewCalendar()
        {
            // Placeholder days from FillEmptyDate have no Appointments, so only real bookings
            // produce a dot.
            AppointmentDaysList = Vm.BookingList.Where(x => x.Appointments != null).Select(p => p.AppointmentStartTime.Date).Distinct().ToList();
            WeekMaterialCalendar.AddDecorator(new CalendarDotDecorator(AppointmentDaysList, this));
        }

        /// <summary>
        /// Groups the raw feed into bookings. It then adds a placeholder Booking, with only a start
        /// time set, for each day of the week that has none. Sticky headers can then show every
        /// day; for example, a week with bookings only on Tuesday ends up with seven dated entries.
        /// The list is sorted by start time.
        /// </summary>
        private void FillEmptyDate()
        {
            // GroupAppointment turns feed entries into Booking groups. Vm.BookingList keeps the
            // grouped list without placeholders.
            Vm.BookingList = TalreRia.Core.AppointmentHelper.GroupAppointment(Vm.BookingFeed);
            // ToList makes a copy, so the placeholders added below go into BookingList only and
            // not into Vm.BookingList.
            BookingList = Vm.BookingList.ToList();

            foreach (var date in Vm.weekDateRange)
            {
                // Matching is by the booking's date part against each weekDateRange entry as it
                // stands. An entry that carries a time of day would match nothing and get a
                // placeholder.
                var SelectedAppointments = BookingList.Where(x => x.AppointmentStartTime.Date == date).ToList();
                if (SelectedAppointments.Count == 0)
                {
                    // The placeholder sets only AppointmentStartTime. The header listener and the
                    // dot fill skip entries whose Appointments is null.
                    BookingList.Add(new Booking() { AppointmentStartTime = date });
                }
            }
            // Sorting by start time puts each placeholder in its day's position. OrderBy keeps
            // entries with equal times in their existing order.
            BookingList = BookingList.OrderBy(o => o.AppointmentStartTime).ToList();
        }

        /// <summary>
        /// Resets the filter state and the UI. SelectedStaff and SelectedService are replaced with
        /// empty lists rather than null, because the callers use .Select and .Count on them right
        /// away.
        /// </summary>
        void ClearFilter()
        {
            // Clears the flag that EndAnimationRunnable checks before it reads the filtered feed.
            IsFilter = false;
            // The clear button disappears, and the filter button returns to white.
            ClearFilterButton.Visibility = Android.Views.ViewStates.Gone;
            FilterButton.SetTextColor(Android.Graphics.Color.White);
            // FilterList is emptied in place rather than replaced.
            FilterList.Clear();
            // The optional criteria and the staff and service catalogues on FilterVm stay dropped
            // until the filter screen returns a new FilterVm.
            FilterVm.AppointmentStatus = null;
            FilterVm.ServiceList = null;
            FilterVm.ArrivalStatusList = null;
            FilterVm.StaffList = null;
            FilterVm.ReminderOption = null;
            FilterVm.SelectedStaff = new List<Staff>();
            FilterVm.SelectedService = new List<Service>();
        }
        /// <summary>
        /// Narrows the loaded month feed to the selected day and recounts appointments per staff
        /// and service for that day. IsMonthSelected is set to false, so the totals and list now
        /// refer to one day.
        /// </summary>
        void FilterMonthData()
        {
            if (Vm.MonthBookingFeed != null)
            {
                // Matching uses the date part only, so every booking on SelectedDate is kept
                // whatever its time. The result is sorted by start time.
                BookingFeeds = Vm.MonthBookingFeed.Where(p => p.AppointmentStartTime.Date == SelectedDate.Date).OrderBy(p => p.AppointmentStartTime).ToList();

                // After this call, the counts on Vm.StaffList and Vm.ServiceList are per day. The
                // date listener and ReloadMonthData then filter on those counts.
                Vm.FillAppoiuntmentCount(BookingFeeds);
            }
            // This is set even when the month feed is null, in which case BookingFeeds keeps its
            // previous content.
            IsMonthSelected = false;
        }
        /// <summary>
        /// Restores the view recorded in the static flags. It runs from the delayed runnable in
        /// OnCreate.
        /// </summary>
        void LoadData()
        {
            // Each flag is checked on its own. When all three are false, nothing is loaded.
            if (IsMonthView)
            {

                MonthIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                MonthMaterialCalendar.Visibility = Android.Views.ViewStates.Visible;
                WeekMaterialCalendar.Visibility = Android.Views.ViewStates.Gone;
                MonthListViewLayout.Visibility = Android.Views.ViewStates.Visible;
                WeekAppointmentListView.Visibility = Android.Views.ViewStates.Gone;
                QuickViewLayout.Visibility = Android.Views.ViewStates.Gone;


                // The month view reopens on the staff list.
                IsMonthStaffView = true;
                LoadMonthData();

            }
            if (IsWeekView)
            {
                WeekIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                MonthMaterialCalendar.Visibility = Android.Views.ViewStates.Gone;
                WeekMaterialCalendar.Visibility = Android.Views.ViewStates.Visible;
                MonthListViewLayout.Visibility = Android.Views.ViewStates.Gone;
                WeekAppointmentListView.Visibility = Android.Views.ViewStates.Visible;
                QuickViewLayout.Visibility = Android.Views.ViewStates.Gone;
                // SelectedDate is still today here, as InitializeComponents set it.
                LoadWeekData();
            }
            if (IsQuickView)
            {
                // Same preparation as QuickViewClick, except that the filter is not cleared and no
                // time lists are emptied. In a new activity, FilterVm is fresh and no day adapters
                // exist yet.
                AppointmentCreateVM.SetWeekDate(0, DateTime.Today, new List<int>(), new List<int>());
                QuickViewMonthLabel.Text = AppointmentCreateVM.weekDateRange[0].Date.ToString("MMMM");
                QuickViewDateRangeLabel.Text = AppointmentCreateVM.weekDateRange[0].Date.ToString("d MMM yy") + " - " + AppointmentCreateVM.weekDateRange[6].Date.ToString("d MMM yy");
                SundayDayText.Text = AppointmentCreateVM.weekDateRange[0].Date.ToString("dd");
                MondayDayText.Text = AppointmentCreateVM.weekDateRange[1].Date.ToString("dd");
                TuesdayDayText.Text = AppointmentCreateVM.weekDateRange[2].Date.ToString("dd");
                WednesdayDayText.Text = AppointmentCreateVM.weekDateRange[3].Date.ToString("dd");
                ThursdayDayText.Text = AppointmentCreateVM.weekDateRange[4].Date.ToString("dd");
                FridayDayText.Text = AppointmentCreateVM.weekDateRange[5].Date.ToString("dd");
                SaturdayDayText.Text = AppointmentCreateVM.weekDateRange[6].Date.ToString("dd");

                QuickIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                QuickViewLayout.Visibility = ViewStates.Visible;
                MonthMaterialCalendar.Visibility = ViewStates.Gone;
                WeekMaterialCalendar.Visibility = ViewStates.Gone;
                MonthListViewLayout.Visibility = ViewStates.Gone;
                WeekAppointmentListView.Visibility = ViewStates.Gone;
                RevenueText.Visibility = ViewStates.Gone;
                RevenueLabel.Visibility = ViewStates.Gone;
                TotalText.Visibility = ViewStates.Gone;
                TotalLabel.Visibility = ViewStates.Gone;
                //Open Filter here
                Intent i = new Intent(this, typeof(ListFilterActivity));
                var str = SerializeObject(FilterVm);
                i.PutExtra("listString", str);
                i.PutExtra("QuickView", true);
                // The times are loaded only after the filter screen returns with request code 4.
                StartActivityForResult(i, 4);
            }
        }
        void InitializeComponents()
        {
            // The screen is locked to portrait.
            RequestedOrientation = ScreenOrientation.Portrait;
            // Translucent status is cleared and system bar backgrounds are enabled, so that
            // SetStatusBarColor below takes effect.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);

            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            // SetStatusBarColor exists only from Lollipop on, so the call is guarded.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#212121"));
            }
            // Each activity instance starts with new view models and an empty filter. Only the
            // static view flags carry over.
            Vm = new HomeViewModel();
            AppointmentCreateVM = new AppointmentCreateViewModel();

            SelectedDate = DateTime.Today;
            FilterVm = new FilterViewModel();
            AppointmentDaysList = new List<DateTime>();
            FilterList = new List<Booking>();
            BookingList = new List<Booking>();
            StaffList = new List<Staff>();
            ServiceList = new List<Service>();
            BookingFeeds = new List<BookingFeed>();
            WeekMaterialCalendar = FindViewById<MaterialCalendarView>(Resource.Id.weekMaterialCalendar);
            // 1 is single-selection mode, as the inline note says.
            WeekMaterialCalendar.SelectionMode = 1;//SELECTION_MODE_SINGLE;
            // Both calendars use small AppCompat text for dates, header and weekday names.
            WeekMaterialCalendar.SetDateTextAppearance(Resource.Style.TextAppearance_AppCompat_Small);
            WeekMaterialCalendar.SetHeaderTextAppearance(Resource.Style.TextAppearance_AppCompat_Small);
            WeekMaterialCalendar.SetWeekDayTextAppearance(Resource.Style.TextAppearance_AppCompat_Small);
            // The arrow colour is the same value as the calendar background.
            WeekMaterialCalendar.ArrowColor = (int)Android.Graphics.Color.ParseColor("#212121");
            // Tiles are 40 dp tall on both calendars.
            WeekMaterialCalendar.SetTileHeightDp(40);
            WeekMaterialCalendar.SetBackgroundColor(Android.Graphics.Color.ParseColor("#212121"));
            // CalendarDayDecorator marks today on both calendars.
            WeekMaterialCalendar.AddDecorator(new CalendarDayDecorator());
            WeekMaterialCalendar.SetClipToPadding(true);
            // The week calendar starts on the page SetWeekCalendarDate picks.
            SetWeekCalendarDate();


            MonthMaterialCalendar = FindViewById<MaterialCalendarView>(Resource.Id.monthMaterialCalendar);
            MonthMaterialCalendar.SelectionMode = 1;//SELECTION_MODE_SINGLE;
            MonthMaterialCalendar.SetDateTextAppearance(Resource.Style.TextAppearance_AppCompat_Small);
            MonthMaterialCalendar.SetHeaderTextAppearance(Resource.Style.TextAppearance_AppCompat_Small);
            MonthMaterialCalendar.SetWeekDayTextAppearance(Resource.Style.TextAppearance_AppCompat_Small);
            MonthMaterialCalendar.ArrowColor = (int)Android.Graphics.Color.ParseColor("#212121");
            MonthMaterialCalendar.SetBackgroundColor(Android.Graphics.Color.ParseColor("#212121"));
            MonthMaterialCalendar.AddDecorator(new CalendarDayDecorator());
            MonthMaterialCalendar.SetClipToPadding(true);
            MonthMaterialCalendar.SetTileHeightDp(40);
            // The month calendar shows whole months and starts weeks on Monday.
            MonthMaterialCalendar.InvokeState().Edit()
               .SetCalendarDisplayMode(CalendarMode.Months)
               .SetFirstDayOfWeek(Java.Util.Calendar.Monday)
               .Commit();

            // The week list supports sticky day headers.
            WeekAppointmentListView = FindViewById<StickyListHeadersListView>(Resource.Id.listView);
            MonthStaffListView = FindViewById<ListView>(Resource.Id.monthViewStaffListView);
            SundayListView = FindViewById<NonScrollListView>(Resource.Id.sundayTimesListView);
            MondayListView = FindViewById<NonScrollListView>(Resource.Id.mondayTimesListView);
            TuesdayListView = FindViewById<NonScrollListView>(Resource.Id.tuesdayTimesListView);
            WednesdayListView = FindViewById<NonScrollListView>(Resource.Id.wednesdayTimesListView);
            ThursdayListView = FindViewById<NonScrollListView>(Resource.Id.thursdayTimesListView);
            FridayListView = FindViewById<NonScrollListView>(Resource.Id.fridayTimesListView);
            SaturdayListView = FindViewById<NonScrollListView>(Resource.Id.saturdayTimesListView);

            // The day columns have no dividers between slots.
            SundayListView.Divider = null;
            MondayListView.Divider = null;
            TuesdayListView.Divider = null;
            WednesdayListView.Divider = null;
            ThursdayListView.Divider = null;
            FridayListView.Divider = null;
            SaturdayListView.Divider = null;

            BackButton = FindViewById<Button>(Resource.Id.backButton);
            FilterButton = FindViewById<Button>(Resource.Id.filterButton);
            ClearFilterButton = FindViewById<Button>(Resource.Id.clearFilterButton);
            BackButton.SetTextColor(Android.Graphics.Color.White);

            AddButton = FindViewById<Button>(Resource.Id.addButton);
            MonthViewStaffButton = FindViewById<Button>(Resource.Id.monthViewStaffsButton);
            MonthViewServiceButton = FindViewById<Button>(Resource.Id.monthViewServiceButton);

            // Back simply finishes the activity.
            BackButton.Click += delegate
            {
                Finish();
            };

            // The icon font draws these buttons' text as glyphs.
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            FilterButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            // This is created before OnCreate registers any listener, and every listener formats
            // through it.
            DATE_FORMAT = new Java.Text.SimpleDateFormat("MM/dd/yyyy");

            RevenueText = FindViewById<TextView>(Resource.Id.revenueText);
            TotalText = FindViewById<TextView>(Resource.Id.totalText);

            RevenueLabel = FindViewById<TextView>(Resource.Id.revenueLabel);

            TotalLabel = FindViewById<TextView>(Resource.Id.totalLabel);

            WeekIcon = FindViewById<TextView>(Resource.Id.weekIcon);
            WeekIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            WeekText = FindViewById<TextView>(Resource.Id.weekText);
            MonthIcon = FindViewById<TextView>(Resource.Id.monthIcon);
            MonthIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            MonthText = FindViewById<TextView>(Resource.Id.monthText);
            QuickIcon = FindViewById<TextView>(Resource.Id.quickIcon);
            QuickIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            QuickText = FindViewById<TextView>(Resource.Id.quickText);
            //For Quick View Month Month and Date Range label
            QuickViewMonthLabel = FindViewById<TextView>(Resource.Id.quickViewMonthLabel);
            // Initial month label. QuickViewClick and the quick-view load replace it.
            QuickViewMonthLabel.Text = DateTime.Today.ToString("MMMM");
            QuickViewDateRangeLabel = FindViewById<TextView>(Resource.Id.quickViewDateRange);
            LeftArrowView = FindViewById<TextView>(Resource.Id.quickViewLeftArrowText);
            LeftArrowView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            RightArrowView = FindViewById<TextView>(Resource.Id.quickViewRightArrowText);
            RightArrowView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            SundayDayText = FindViewById<TextView>(Resource.Id.weekDayTextSun);
            MondayDayText = FindViewById<TextView>(Resource.Id.weekDayTextMon);
            TuesdayDayText = FindViewById<TextView>(Resource.Id.weekDayTextTue);
            WednesdayDayText = FindViewById<TextView>(Resource.Id.weekDayTextWed);
            ThursdayDayText = FindViewById<TextView>(Resource.Id.weekDayTextThu);
            FridayDayText = FindViewById<TextView>(Resource.Id.weekDayTextFri);
            SaturdayDayText = FindViewById<TextView>(Resource.Id.weekDayTextSat);
            DateLabel = FindViewById<TextView>(Resource.Id.dateLabel);
            EmptyView = FindViewById<TextView>(Resource.Id.emptyView);
            SaturdayEmptyView = FindViewById<TextView>(Resource.Id.SaturdayEmptyView);
            FridayEmptyView = FindViewById<TextView>(Resource.Id.FridayEmptyView);
            ThursdayEmptyView = FindViewById<TextView>(Resource.Id.ThursdayEmptyView);
            WednesdayEmptyView = FindViewById<TextView>(Resource.Id.WednesdayEmptyView);
            TuesdayEmptyView = FindViewById<TextView>(Resource.Id.TuesdayEmptyView);
            MondayEmptyView = FindViewById<TextView>(Resource.Id.MondayEmptyView);
            SundayEmptyView = FindViewById<TextView>(Resource.Id.SundayEmptyView);

            RevenueText.Typeface = TextFont;
            RevenueLabel.Typeface = TextFont;
            TotalText.Typeface = TextFont;
            TotalLabel.Typeface = TextFont;
            WeekText.Typeface = TextFont;
            MonthText.Typeface = TextFont;
            QuickText.Typeface = TextFont;
            QuickViewMonthLabel.Typeface = TextFont;
            MondayDayText.Typeface = TextFont;
            TuesdayDayText.Typeface = TextFont;
            WednesdayDayText.Typeface = TextFont;
            ThursdayDayText.Typeface = TextFont;
            FridayDayText.Typeface = TextFont;
            SaturdayDayText.Typeface = TextFont;
            SundayDayText.Typeface = TextFont;
            SundayEmptyView.Typeface = TextFont;
            MondayEmptyView.Typeface = TextFont;
            TuesdayEmptyView.Typeface = TextFont;
            WednesdayEmptyView.Typeface = TextFont;
            ThursdayEmptyView.Typeface = TextFont;
            FridayEmptyView.Typeface = TextFont;
            SaturdayEmptyView.Typeface = TextFont;
            DateLabel.Typeface = TextFont;

            var param = SaturdayEmptyView.LayoutParameters;
            // The Saturday empty view is stretched to the display height. Saturday is the last day
            // in the quick-view list.
            param.Height = WindowManager.DefaultDisplay.Height;
            MonthListViewLayout = FindViewById<RelativeLayout>(Resource.Id.monthViewAppointmentListLayout);
            EmptyLayout = (RelativeLayout)LayoutInflater.Inflate(Resource.Layout.EmptyView, null, false);
            QuickViewLayout = FindViewById<RelativeLayout>(Resource.Id.quickViewLayout);
            // ServiceAlias stays null unless a plural alias is set. The alert text in
            // OnActivityResult then ends up with "a  first".
            if (MainApp.BusinessSetting != null)
                if (MainApp.BusinessSetting.ServiceAlias != null)
                    if (!string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
                    {
                        ServiceAlias = MainApp.BusinessSetting.ServiceAlias.plural;
                    }

        }

        //For Week And Month
        void SetWeekCalendarDate()
        {
            Java.Util.Calendar calendar = Java.Util.Calendar.Instance;
			// On release "6.0", or an SDK level of 24 or 25 read through GetHashCode of the
			// version enum, the page is set seven days past today. On other versions it shows
			// today's page.
			if (Android.OS.Build.VERSION.Release == "6.0" || Android.OS.Build.VERSION.SdkInt.GetHashCode() == 24 || Android.OS.Build.VERSION.SdkInt.GetHashCode() == 25)
			{
				calendar.Add(Java.Util.CalendarField.Date, 7);
				WeekMaterialCalendar.SetCurrentDate(CalendarDay.From(calendar), true);
			}
			else
			{
				WeekMaterialCalendar.SetCurrentDate(CalendarDay.From(calendar), true);
			} 
        }

        /// <summary>
        /// The filter state is passed to and from ListFilterActivity as indented JSON in the
        /// "listString" extra.
        /// </summary>
        string SerializeObject(FilterViewModel modelObject)
        {
            // Produces indented JSON of the whole FilterViewModel, including its staff and service
            // lists.
            var str = Newtonsoft.Json.JsonConvert.SerializeObject(modelObject, Newtonsoft.Json.Formatting.Indented);
            return str;
        }

        FilterViewModel DeserializeObject(string modelObjectString)
        {
            // Newtonsoft creates a new FilterViewModel, and each caller replaces FilterVm with it.
            var filterViewModel = Newtonsoft.Json.JsonConvert.DeserializeObject<FilterViewModel>(modelObjectString);
            return filterViewModel;
        }

        /// <summary>
        /// Handles results by request code. A quick-view cancel returns early. Code 0 is a new
        /// booking, 1 is a details screen or a quick-view booking, 2 is the week filter, 3 is the
        /// month filter and 4 is the quick-view filter.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // A cancel from the quick-view filter comes back with data. When the returned
            // "Selected Service" extra is 0, the filter and the time lists are cleared. With no
            // service selected, an alert is shown and nothing reloads.
            if (resultCode == Result.Canceled && data != null)
            {
                // A cancel without the QuickView extra falls through. Codes 2, 3 and 4 below test
                // only the data, not the result code.
                bool isQuickView = data.GetBooleanExtra("QuickView", false);
                if (isQuickView)
                {
                    if (FilterVm.SelectedService != null)
                    {
                        if (data != null)
                        {
                            // The call returns -1 when the extra is missing, so only an explicit 0
                            // clears the filter and the time lists.
                            int selectedService = data.GetIntExtra("Selected Service", -1);
                            if (selectedService == 0)
                            {
                                ClearFilter();
                                if (SundayAvailableTimeListCustomAdapter != null)
                                    if (SundayAvailableTimeListCustomAdapter.TimeList != null)
                                    {
                                        SundayAvailableTimeListCustomAdapter.TimeList.Clear();
                                        SundayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                                    }
                                if (MondayAvailableTimeListCustomAdapter != null)
                                    if (MondayAvailableTimeListCustomAdapter.TimeList != null)
                                    {
                                        MondayAvailableTimeListCustomAdapter.TimeList.Clear();
                                        MondayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                                    }
                                if (TuesdayAvailableTimeListCustomAdapter != null)
                                    if (TuesdayAvailableTimeListCustomAdapter.TimeList != null)
                                    {
                                        TuesdayAvailableTimeListCustomAdapter.TimeList.Clear();
                                        TuesdayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                                    }
                                if (WednesdayAvailableTimeListCustomAdapter != null)
                                    if (WednesdayAvailableTimeListCustomAdapter.TimeList != null)
                                    {
                                        WednesdayAvailableTimeListCustomAdapter.TimeList.Clear();
                                        WednesdayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                                    }
                                if (ThursdayAvailableTimeListCustomAdapter != null)
                                    if (ThursdayAvailableTimeListCustomAdapter.TimeList != null)
                                    {
                                        ThursdayAvailableTimeListCustomAdapter.TimeList.Clear();
                                        ThursdayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                                    }
                                if (FridayAvailableTimeListCustomAdapter != null)
                                    if (FridayAvailableTimeListCustomAdapter.TimeList != null)
                                    {
                                        FridayAvailableTimeListCustomAdapter.TimeList.Clear();
                                        FridayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                                    }
                                if (SaturdayAvailableTimeListCustomAdapter != null)
                                    if (SaturdayAvailableTimeListCustomAdapter.TimeList != null)
                                    {
                                        SaturdayAvailableTimeListCustomAdapter.TimeList.Clear();
                                        SaturdayAvailableTimeListCustomAdapter.NotifyDataSetChanged();
                                    }
                            }
                        }
                        // The alert and early return happen whenever no service is selected,
                        // whether or not the lists were cleared.
                        if (FilterVm.SelectedService.Count == 0)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a " + ServiceAlias + " first");
                            return;
                        }
                    }
                    else
                    {
                        // A null SelectedService shows the same alert.
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a " + ServiceAlias + " first");
                    }
                    return;
                }
            }
            // Code 0 covers both the add button and the month appointment list screen. Either one
            // reloads the month, whichever view is active.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                ClearFilter();
                ReloadMonthData();
            }
            // FirstUser is a user-defined result code, which the booking screen also returns. It
            // is handled the same as Ok.
            if (requestCode == 0 && resultCode == Result.FirstUser)
            {
                ClearFilter();
                ReloadMonthData();
            }
            // After a details screen or a quick-view booking screen returns FirstUser, the active
            // view reloads. Other results change nothing.
            if (requestCode == 1 && resultCode == Result.FirstUser)
            {
                if (IsMonthView)
                {
                    ClearFilter();
                    ReloadMonthData();
                }
                if (IsWeekView)
                {
                    ClearFilter();
                    LoadWeekData();
                }
                if (IsQuickView)
                {
                    // Quick view queries again with the same filter and the same week.
                    var SelectedStaffIds = FilterVm.SelectedStaff.Select(x => x.Id).ToList();
                    var SelectedServiceIds = FilterVm.SelectedService.Select(x => x.Id).ToList();
                    if (SelectedStaffIds.Count == 0)
                        if (FilterVm.StaffList != null)
                            SelectedStaffIds = FilterVm.StaffList.Select(x => x.Id).ToList();
                    AppointmentCreateVM.SetWeekDate(0, AppointmentCreateVM.StartDate, SelectedStaffIds, SelectedServiceIds);
                    GetAvailableTimesForQuickView();
                }
            }
            // Week filter result, applied only when the filter screen returned a non-empty
            // listString.
            if (requestCode == 2 && data != null && !string.IsNullOrEmpty(data.GetStringExtra("listString")))
            {
                FilterVm = DeserializeObject(data.GetStringExtra("listString"));
                // The filter counts as empty when no status, staff, reminder, service or arrival
                // status is set. Arrival status 0 is treated as unset.
                if (string.IsNullOrEmpty(FilterVm.SelectedStatus) && FilterVm.SelectedStaff.Count == 0 && FilterVm.SelectedReminder == null && FilterVm.SelectedService.Count == 0 && FilterVm.SelectedArrivalStatus == 0)
                {
                    // An empty week filter reloads the week with no filter.
                    ClearFilter();
                    LoadWeekData();
                }
                else
                {
                    // A non-empty filter highlights the filter button and shows the clear button.
                    FilterButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    IsFilter = true;
                    ClearFilterButton.Visibility = Android.Views.ViewStates.Visible;
                    try
                    {
                        var SelectedStaffIds = FilterVm.SelectedStaff.Select(x => x.Id).ToList();
                        var SelectedServiceIds = FilterVm.SelectedService.Select(x => x.Id).ToList();
                        // The week filter query runs on the UI thread with SelectedDate and the
                        // flags true, false. The month branch passes false, true.
                        FilterList = Vm.FilterData(FilterVm.SelectedStatus, SelectedStaffIds, SelectedServiceIds, FilterVm.SelectedArrivalStatus, FilterVm.SelectedReminder, SelectedDate, SQLiteConnection.ConnectionString(), true, false);
                        // The filtered list is padded with placeholder days the same way as in
                        // FillEmptyDate. The week list then still shows all seven days.
                        BookingList = FilterList.ToList();

                        foreach (var date in Vm.weekDateRange)
                        {
                            var SelectedAppointments = BookingList.Where(x => x.AppointmentStartTime.Date == date).ToList();
                            if (SelectedAppointments.Count == 0)
                            {
                                BookingList.Add(new Booking() { AppointmentStartTime = date });
                            }
                        }
                        BookingList = BookingList.OrderBy(o => o.AppointmentStartTime).ToList();
                        // A new week adapter is bound directly, without the overlay or a worker
                        // thread.
                        WeekViewCustomAdapter = new CustomAdapterForWeekViewAppointmentList(this, BookingList);
                        WeekAppointmentListView.Adapter = WeekViewCustomAdapter;
                        if (WeekViewCustomAdapter != null)
                            if (WeekViewCustomAdapter.mlist != null)
                            {
                                int index = WeekViewCustomAdapter.mlist.FindIndex(x => x.AppointmentStartTime.Date == SelectedDate.Date);
                                WeekAppointmentListView.SetSelection(index);
                            }
                        // The filtered week revenue sums BookingCost, including cancelled
                        // bookings. The unfiltered paths skip those.
                        var Revenue = FilterList.Select(x => x.BookingCost).ToList().Sum();
                        if (Revenue == 0)
                            RevenueText.Text = MainApp.CurrencySymbol + Revenue;
                        else
                            RevenueText.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(Revenue);
                        // The total comes from Vm.filteredAppointmentFeed, which FilterData fills,
                        // while revenue comes from the returned FilterList.
                        TotalText.Text = Vm.filteredAppointmentFeed.Count.ToString();
                    }
                    catch
                    {
                    }
                }
            }
            // Month filter result. It is handled the same way, but the counts and adapters are
            // rebuilt from the filtered feed.
            if (requestCode == 3 && data != null && !string.IsNullOrEmpty(data.GetStringExtra("listString")))
            {
                FilterVm = DeserializeObject(data.GetStringExtra("listString"));
                if (string.IsNullOrEmpty(FilterVm.SelectedStatus) && FilterVm.SelectedStaff.Count == 0 && FilterVm.SelectedReminder == null && FilterVm.SelectedService.Count == 0 && FilterVm.SelectedArrivalStatus == 0)
                {
                    ClearFilter();
                    // An empty filter reloads whichever of month or week is active.
                    if (IsMonthView)
                        ReloadMonthData();
                    if (IsWeekView)
                        LoadWeekData();
                }
                else
                {
                    FilterButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    IsFilter = true;
                    ClearFilterButton.Visibility = Android.Views.ViewStates.Visible;
                    try
                    {
                        var SelectedStaffIds = FilterVm.SelectedStaff.Select(x => x.Id).ToList();
                        var SelectedServiceIds = FilterVm.SelectedService.Select(x => x.Id).ToList();
                        // When the whole month is showing, MinValue is passed instead of a date.
                        // Otherwise the filter is applied to the selected day.
                        if (IsMonthSelected)
                            Vm.FilterData(FilterVm.SelectedStatus, SelectedStaffIds, SelectedServiceIds, FilterVm.SelectedArrivalStatus, FilterVm.SelectedReminder, DateTime.MinValue, SQLiteConnection.ConnectionString(), false, true);
                        else
                            Vm.FilterData(FilterVm.SelectedStatus, SelectedStaffIds, SelectedServiceIds, FilterVm.SelectedArrivalStatus, FilterVm.SelectedReminder, SelectedDate, SQLiteConnection.ConnectionString(), false, true);
                        // A null filtered feed becomes an empty list, so every count drops to zero
                        // and both lists end up empty.
                        if (Vm.filteredAppointmentFeed == null)
                            Vm.filteredAppointmentFeed = new List<BookingFeed>();
                        // The counts on Vm.StaffList and Vm.ServiceList are recomputed from the
                        // filtered feed only.
                        Vm.FillAppoiuntmentCount(Vm.filteredAppointmentFeed);
                        StaffList = Vm.StaffList.Where(x => x.AppointmentCount > 0).ToList();
                        ServiceList = Vm.ServiceList.Where(x => x.AppointmentCount > 0).ToList();
                        // New adapters are created here, unlike in the date listener, which reuses
                        // them.
                        MonthViewCustomAdapter = new CustomAdapterForMonthViewStaffList(this, Resource.Layout.ListItemForMonthViewAppointment, StaffList);
                        MonthViewServiceCustomAdapter = new CustomAdapterForMonthViewServiceList(this, Resource.Layout.ListItemForMonthViewAppointment, ServiceList);
                        if (IsMonthStaffView)
                            MonthStaffListView.Adapter = MonthViewCustomAdapter;
                        else
                            MonthStaffListView.Adapter = MonthViewServiceCustomAdapter;
                        // Revenue skips cancelled bookings in the filtered feed, as the unfiltered
                        // month path does.
                        var Revenue = Vm.filteredAppointmentFeed.Where(x => !(x.IsCancelled)).Select(x => x.Cost).ToList().Sum();
                        if (Revenue == 0)
                            RevenueText.Text = MainApp.CurrencySymbol + Revenue;
                        else
                            RevenueText.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(Revenue);
                        TotalText.Text = Vm.filteredAppointmentFeed.Count.ToString();
                    }
                    catch
                    {
                    }
                }
            }
            // Quick-view filter result. Data must be present.
            if (requestCode == 4 && data != null)
            {
                // The quick-view result is applied without checking "listString". It is
                // deserialized straight into FilterVm.
                FilterVm = DeserializeObject(data.GetStringExtra("listString"));
                var SelectedStaffIds = FilterVm.SelectedStaff.Select(x => x.Id).ToList();
                var SelectedServiceIds = FilterVm.SelectedService.Select(x => x.Id).ToList();
                // When no staff is picked, every staff member in the returned StaffList is
                // queried.
                if (SelectedStaffIds.Count == 0)
                    if (FilterVm.StaffList != null)
                        SelectedStaffIds = FilterVm.StaffList.Select(x => x.Id).ToList();
                // StartDate is MinValue before the first week is set, so the selected date seeds
                // it.
                if (AppointmentCreateVM.StartDate == DateTime.MinValue)
                    AppointmentCreateVM.StartDate = SelectedDate;
                // Mode 0 builds the week from StartDate with the returned staff and service ids.
                AppointmentCreateVM.SetWeekDate(0, AppointmentCreateVM.StartDate, SelectedStaffIds, SelectedServiceIds);
                // With neither staff nor service chosen, ClearFilter resets the filter indicators.
                // The times are still loaded below.
                if (FilterVm.SelectedStaff.Count == 0 && FilterVm.SelectedService.Count == 0)
                {
                    ClearFilter();
                    ClearFilterButton.Visibility = Android.Views.ViewStates.Gone;
                }
                else
                {
                    FilterButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    IsFilter = true;
                    ClearFilterButton.Visibility = Android.Views.ViewStates.Visible;
                }
                // Loads the times for the week that SetWeekDate set above.
                GetAvailableTimesForQuickView();
            }
        }

        /// <summary>
        /// Posted from OnCreate to run LoadData on the UI thread after a delay.
        /// </summary>
        class RunnableImplementation : Java.Lang.Object, Java.Lang.IRunnable
        {
            /// <summary>
            /// The activity the runnable calls back into.
            /// </summary>
            CalendarViewActivity CalendarViewActivity;
            public RunnableImplementation(CalendarViewActivity CalendarViewActivity)
            {
                this.CalendarViewActivity = CalendarViewActivity;
            }
            public void Run()
            {
                // Runs on the UI thread, because the Handler in OnCreate was created there.
                CalendarViewActivity.LoadData();
            }
        }

        /// <summary>
        /// Runs when the row-shrink animation ends. It collects the bookings for the tapped staff
        /// member or service in the selected month and opens the month appointment list.
        /// </summary>
        class EndAnimationRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            /// <summary>
            /// The tapped row, restored to full scale after the launch.
            /// </summary>
            RelativeLayout parentView;
            /// <summary>
            /// Position in the bound adapter's list, used to find the staff or service id.
            /// </summary>
            int itemPosition;
            CalendarViewActivity activity;
            List<BookingFeed> bookings ;
            public EndAnimationRunnable(RelativeLayout parentView, CalendarViewActivity activity, int itemPosition)
            {
                this.parentView = parentView;
                this.itemPosition = itemPosition;
                this.activity = activity;
                bookings = new List<BookingFeed>();
            }
            public void Run()
            {
                try
                {
                    // The target screen receives its bookings through a static field, set just
                    // before the launch.
                    Intent intent = new Intent(activity, typeof(MonthViewAppointmentListActivity));
                   
                    // Month scope reads the month feed. Day scope reads BookingFeeds, which
                    // FilterMonthData has already narrowed to one day. With a filter active, both
                    // read filteredAppointmentFeed. The month match compares "MM/yyyy" strings, so
                    // the year must match too.
                    if (activity.IsMonthSelected)
                    {
                        if (activity.IsFilter)
                        {
                            
                            // itemPosition indexes the list of the adapter that matches
                            // IsMonthStaffView. The service adapter's list is also named
                            // StaffList.
                            if (CalendarViewActivity.IsMonthStaffView)
                                bookings = activity.Vm.filteredAppointmentFeed.Where(p => p.AppointmentStartTime.ToString("MM/yyyy") == activity.SelectedDate.ToString("MM/yyyy")).Where(p => p.StaffId == activity.MonthViewCustomAdapter.StaffList[itemPosition].Id).OrderBy(p => p.AppointmentStartTime).ToList();
                            else
                                bookings = activity.Vm.filteredAppointmentFeed.Where(p => p.AppointmentStartTime.ToString("MM/yyyy") == activity.SelectedDate.ToString("MM/yyyy")).Where(p => p.ServiceId == activity.MonthViewServiceCustomAdapter.StaffList[itemPosition].Id).OrderBy(p => p.AppointmentStartTime).ToList();
                        }
                        else
                        {

                            // Unfiltered month scope: the bookings of this staff member or service
                            // across the month feed, sorted by start time.
                            if (CalendarViewActivity.IsMonthStaffView)
                                bookings = activity.Vm.MonthBookingFeed.Where(p => p.AppointmentStartTime.ToString("MM/yyyy") == activity.SelectedDate.ToString("MM/yyyy")).Where(p => p.StaffId == activity.MonthViewCustomAdapter.StaffList[itemPosition].Id).OrderBy(p => p.AppointmentStartTime).ToList();
                            else
                                bookings = activity.Vm.MonthBookingFeed.Where(p => p.AppointmentStartTime.ToString("MM/yyyy") == activity.SelectedDate.ToString("MM/yyyy")).Where(p => p.ServiceId == activity.MonthViewServiceCustomAdapter.StaffList[itemPosition].Id).OrderBy(p => p.AppointmentStartTime).ToList();
                        }
                         
                    }
                    else
                    {
                        if (activity.IsFilter)
                        {
               
                           
                            // In day scope with a filter, the filtered feed is matched by month
                            // only, not by day.
                            if (CalendarViewActivity.IsMonthStaffView)
                                bookings = activity.Vm.filteredAppointmentFeed.Where(p => p.AppointmentStartTime.ToString("MM/yyyy") == activity.SelectedDate.ToString("MM/yyyy")).Where(p => p.StaffId == activity.MonthViewCustomAdapter.StaffList[itemPosition].Id).OrderBy(p => p.AppointmentStartTime).ToList();
                            else
                                bookings = activity.Vm.filteredAppointmentFeed.Where(p => p.AppointmentStartTime.ToString("MM/yyyy") == activity.SelectedDate.ToString("MM/yyyy")).Where(p => p.ServiceId == activity.MonthViewServiceCustomAdapter.StaffList[itemPosition].Id).OrderBy(p => p.AppointmentStartTime).ToList();
                        }
                        else
                        {
                             
                            // Unfiltered day scope reads BookingFeeds, which is already limited to
                            // SelectedDate, so the month test always matches.
                            if (CalendarViewActivity.IsMonthStaffView)
                                bookings = activity.BookingFeeds.Where(p => p.AppointmentStartTime.ToString("MM/yyyy") == activity.SelectedDate.ToString("MM/yyyy")).Where(p => p.StaffId == activity.MonthViewCustomAdapter.StaffList[itemPosition].Id).OrderBy(p => p.AppointmentStartTime).ToList();
                            else
                                bookings = activity.BookingFeeds.Where(p => p.AppointmentStartTime.ToString("MM/yyyy") == activity.SelectedDate.ToString("MM/yyyy")).Where(p => p.ServiceId == activity.MonthViewServiceCustomAdapter.StaffList[itemPosition].Id).OrderBy(p => p.AppointmentStartTime).ToList();
 
                        }
                        
                    }
                    // The bookings go through a static field instead of the intent.
                    MonthViewAppointmentListActivity.BookingFeeds = bookings;
                    // Request code 0 makes OnActivityResult clear the filter and reload the month
                    // when this screen returns Ok or FirstUser.
                    activity.StartActivityForResult(intent, 0);
                }
                catch (Exception e) { }
                // Whether the launch succeeds or not, the row scale is restored.
                parentView.Animate()
                .ScaleX(1f)
                .ScaleY(1f);
            }
        }
    }
}
