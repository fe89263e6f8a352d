/*
 * Shows a month calendar and a grid of dates so the user can add or remove dates from today
 * onward, then returns the resulting list as JSON to the calling activity. The incoming list
 * arrives as a JSON string extra and is parsed on a worker thread; the grid adapter is attached on
 * the UI thread once parsing finishes. `dateList` is shared by the worker thread, the grid
 * adapter, the date-selection listener and the dot decorator, and the listener changes it in
 * place. Pressing Done serializes `dateList` into the result intent under the key "dateList".
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Dorberel.Materialcalendarview.Spans;
using MaterialCalendarLibrary;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Java.Util;
using Newtonsoft.Json;

namespace PrideRio.Droid
{
    /// <summary>
    /// Runs without a title bar; the layout's own top bar and back and done buttons take its place.
    /// </summary>
    [Activity(Label = "BlockDateActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class BlockDateActivity : Activity
    {
        MaterialCalendarView materialCalendar;
        Java.Util.Calendar _calendar;
        RelativeLayout loadingLayout;
        CustomAdapterForDateGridLayout adapter;
        /// <summary>
        /// True when the launching intent carried a non-empty "BlockDate" extra. It only decides
        /// which activity type the result intent is built with.
        /// </summary>
        bool isBlockDateActivity;
        Button BackButton;
        Button DoneButton;
        GridView gridView;
        TextView MonthYearLabel;
        /// <summary>
        /// Emptied in InitializeComponents; the Done handler removes duplicates and drops any date
        /// that is not after today.
        /// </summary>
        public List<DateTime> selectedDateList;
        /// <summary>
        /// Working list of chosen dates, kept at midnight so that `Contains` and `Remove` match the
        /// dates built by the listener. The worker thread in OnCreate replaces the instance created
        /// in InitializeComponents.
        /// </summary>
        public List<DateTime> dateList;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MaterialCalendarView);

            InitializeComponents();

            // Only whether this extra is empty matters; its text is not used.
            var strings = Intent.GetStringExtra("BlockDate");



            // The loading overlay stays up until the worker thread has parsed the list and the
            // adapter is attached.
            loadingLayout.Visibility = ViewStates.Visible;
            new Thread(new ThreadStart(() =>
            {
                // Parsing and adapter construction run off the UI thread. Until this finishes,
                // `adapter` is null, which is why the listener refreshes it with `?.`.
                var listString = Intent.GetStringExtra("listString");
                dateList = DeserializeListData(listString);


                adapter = new CustomAdapterForDateGridLayout(this, Resource.Layout.CustomBlockDateTimeGridCell, dateList);
                // Attaching the adapter and changing visibility touch views, so these steps are
                // posted back to the UI thread.
                RunOnUiThread(() =>
                {
                    gridView.Adapter = adapter;
                    gridView.Visibility = ViewStates.Visible;
                    loadingLayout.Visibility = ViewStates.Gone;
                });
            })).Start();



            if (!string.IsNullOrEmpty(strings))
            {
                isBlockDateActivity = true;
            }
            else
            {
                isBlockDateActivity = false;
            }


            //Events

            BackButton.Click += (s, e) =>
            {
                Finish();
            };

            DoneButton.Click += (s, e) =>
            {
                // `Distinct` runs before the filter. The filter uses a strict `>` against today's
                // date, so today itself is dropped here.
                selectedDateList = selectedDateList.Distinct().ToList();
                selectedDateList = selectedDateList.Where(x => x.Date > DateTime.Now.Date).ToList();
                // The result carries `dateList` as indented JSON, in the same format that
                // DeserializeListData reads.
                var jsonListString = SerializeListData(dateList);

                // Both branches put the same extra and return `Result.Ok`; only the component type
                // given to the intent differs.
                if (isBlockDateActivity)
                {
                    var intent = new Android.Content.Intent(this, typeof(BlockDateTimeActivity));
                    intent.PutExtra("dateList", jsonListString);
                    SetResult(Result.Ok, intent);
                    Finish();
                }
                else
                {
                    var intent = new Android.Content.Intent(this, typeof(BlockTimeActivity));
                    intent.PutExtra("dateList", jsonListString);
                    SetResult(Result.Ok, intent);
                    Finish();
                }
            };



            // Registered last, after the views and lists have been set up by InitializeComponents.
            materialCalendar.SetOnDateChangedListener(new MaterialCalendarDateChangeListener(this));
        }



        /// <summary>
        /// Newtonsoft writes each DateTime in its default ISO-style form, and DeserializeListData
        /// reads that form back.
        /// </summary>
        public string SerializeListData(List<DateTime> dateList)
        {
            var serializedString = JsonConvert.SerializeObject(dateList, Newtonsoft.Json.Formatting.Indented);
            return serializedString;
        }

        /// <summary>
        /// Expects a JSON array of dates, such as the output of SerializeListData.
        /// </summary>
        public List<DateTime> DeserializeListData(string dateString)
        {
            var serializedString = JsonConvert.DeserializeObject<List<DateTime>>(dateString);
            return serializedString;
        }

        public void InitializeComponents()
        {
            RequestedOrientation = ScreenOrientation.Portrait;

            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            // Both lists must exist before any handler or decorator reads them.
            selectedDateList = new List<DateTime>();
            dateList = new List<DateTime>();

            gridView = FindViewById<GridView>(Resource.Id.gridview);
            materialCalendar = FindViewById<MaterialCalendarView>(Resource.Id.calendarView);
            var topBarView = FindViewById<RelativeLayout>(Resource.Id.topBarView);
            topBarView.SetBackgroundColor(Color.White);
            topBarView.Visibility = ViewStates.Gone;
            MonthYearLabel = FindViewById<TextView>(Resource.Id.monthYear);

            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            _calendar = new Java.Util.GregorianCalendar();

            var display = WindowManager.DefaultDisplay;
            DisplayMetrics metrics = new DisplayMetrics();
            display.GetMetrics(metrics);
            var width = metrics.WidthPixels;
            var height = metrics.HeightPixels;



            BackButton = FindViewById<Button>(Resource.Id.backButton);
            DoneButton = FindViewById<Button>(Resource.Id.doneButton);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");


            // Reads the date as an OLE Automation double. The default value 0.0 stands for "not
            // supplied", so only a non-zero value moves the calendar.
            var date = Intent.GetDoubleExtra("SelectedDate", 0.0);
            if (Math.Abs(date) > 0.0)
            {
                var newDate = DateTime.FromOADate(date);
                _calendar.Set(Java.Util.CalendarField.DayOfMonth, 1);
                // Java calendar months start at 0 while DateTime months start at 1, so month 3
                // from DateTime becomes index 2 here.
                _calendar.Set(Java.Util.CalendarField.Month, newDate.Month - 1);
                _calendar.Set(Java.Util.CalendarField.Year, newDate.Year);
                materialCalendar.SetCurrentDate(_calendar);
            }

            // Runs whether or not a date was supplied, so `firstDayOfMonth` is day 1 of either the
            // supplied month or the current month.
            _calendar.Set(Java.Util.CalendarField.DayOfMonth, 1);
            var firstDayOfMonth = _calendar.Time;
            // This moves `_calendar` itself forward, so afterwards it points at day 1 of the
            // following month.
            _calendar.Add(Java.Util.CalendarField.Month, 1);
            _calendar.Set(Java.Util.CalendarField.DayOfMonth, 1);
            var lastDayOfMonth = _calendar.Time;


            // Converts the Java date to a .NET DateTime by formatting it as text and parsing it
            // with the same pattern under the invariant culture.
            var dateformat = new Java.Text.SimpleDateFormat("MM/dd/yyyy");
            var startDate = dateformat.Format(firstDayOfMonth);
            DateTime newDate1 = DateTime.ParseExact(startDate, "MM/dd/yyyy", CultureInfo.InvariantCulture);

            // The month name comes from the current culture, and the label puts it on one line
            // with the year below it.
            string monthName = newDate1.ToString("MMMM");
            string year = newDate1.ToString("yyyy");
            MonthYearLabel.Text = monthName + "\n" + year;

            if (MainApp.IsLollipop)
            {
                // statusBar Color
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                BackButton.SetBackgroundResource(Resource.Drawable.backbutton);
            }

            materialCalendar.SelectionMode = 1;
            materialCalendar.SetDateTextAppearance(Resource.Style.MyRobotoRegularStyle);
            materialCalendar.SetHeaderTextAppearance(Resource.Style.MyRobotoRegularStyle);
            materialCalendar.SetWeekDayTextAppearance(Resource.Style.MyRobotoRegularStyle);
            materialCalendar.ArrowColor = (int)Color.White;
            materialCalendar.AddDecorator(new CalendarDayDecorator());
            materialCalendar.SetBackgroundColor(Color.White);
            materialCalendar.SetTileHeightDp(40);
            var imageView = FindViewById<ImageView>(Resource.Id.titleImage);
            if (MainApp.ImageBitmap != null)
            {
                imageView.SetImageBitmap(MainApp.ImageBitmap);
            }

        }

        /// <summary>
        /// Colours the number of the tile for today. It compares day, month and year one field at a
        /// time with a fresh Calendar instance, so both sides must count months the same way.
        /// </summary>
        private class CalendarDayDecorator : Java.Lang.Object, IDayViewDecorator
        {
            public bool ShouldDecorate(CalendarDay p0)
            {
                var cal = Java.Util.Calendar.Instance;
                var day = cal.Get(CalendarField.DayOfMonth);
                var month = cal.Get(CalendarField.Month);
                var year = cal.Get(CalendarField.Year);

                if (p0.Day == day && p0.Month == month && p0.Year == year)
                {
                    return true;
                }

                return false;
            }

            public void Decorate(DayViewFacade p0)
            {
                p0.AddSpan(new Android.Text.Style.ForegroundColorSpan(Color.ParseColor("#17a2c4")));
            }
        }

        /// <summary>
        /// Its ShouldDecorate returns true for every tile, and each decorated tile's text is shrunk
        /// to three quarters of its size.
        /// </summary>
        private class CalendarAllDayDecorator : Java.Lang.Object, MaterialCalendarLibrary.IDayViewDecorator
        {
            public bool ShouldDecorate(MaterialCalendarLibrary.CalendarDay p0)
            {
                return true;
            }

            public void Decorate(MaterialCalendarLibrary.DayViewFacade p0)
            {
                p0.AddSpan(new RelativeSizeSpan(0.75f));
            }
        }

        /// <summary>
        /// Draws a small dot under each day that is currently in the activity's `dateList`. It
        /// reads the list live, so the result depends on the list's state when the calendar
        /// redraws.
        /// </summary>
        private class CalendarDotDecorator : Java.Lang.Object, MaterialCalendarLibrary.IDayViewDecorator
        {
            BlockDateActivity activity;
            public CalendarDotDecorator(BlockDateActivity activity)
            {
                this.activity = activity;
            }
            public bool ShouldDecorate(MaterialCalendarLibrary.CalendarDay p0)
            {
                var dateformat = new Java.Text.SimpleDateFormat("MM/dd/yyyy");
                var calendarString = dateformat.Format(p0.Date);
                // The "d" pattern under the invariant culture is MM/dd/yyyy, which matches the
                // format on the previous line. The result is a midnight DateTime.
                DateTime newDate1 = DateTime.ParseExact(calendarString, "d", CultureInfo.InvariantCulture);

                return activity.dateList.Contains(newDate1);
            }

            public void Decorate(MaterialCalendarLibrary.DayViewFacade p0)
            {
                p0.AddSpan(new DotSpan(4, Color.ParseColor("#17a2c4")));
            }
        }

        /// <summary>
        /// Places a grey dot on days 5, 14 and 25 of every month shown.
        /// </summary>
        private class CalendarDayViewDecorator : Java.Lang.Object, IDayViewDecorator
        {
            public bool ShouldDecorate(MaterialCalendarLibrary.CalendarDay p0)
            {
                if (p0.Day == 5 || p0.Day == 14 || p0.Day == 25)
                {
                    return true;
                }
                return false;
            }

            public void Decorate(MaterialCalendarLibrary.DayViewFacade p0)
            {
                p0.AddSpan(new DotSpan(5, Color.Gray));
            }
        }

        /// <summary>
        /// Toggles the tapped day in the activity's `dateList`. Past days are refused with a
        /// message.
        /// </summary>
        private class MaterialCalendarDateChangeListener : Java.Lang.Object, IOnDateSelectedListener
        {
            public BlockDateActivity activity;
            public MaterialCalendarDateChangeListener(BlockDateActivity activity)
            {
                this.activity = activity;
            }

            public void OnDateSelected(MaterialCalendarView p0, CalendarDay p1, bool p2)
            {
                var calendar = Java.Util.Calendar.Instance;
                var dateformat = new Java.Text.SimpleDateFormat("yyyyMMdd");
                var day1 = dateformat.Format(p1.Date);
                var currentDate = dateformat.Format(calendar.Time);
                // Both strings are fixed-width yyyyMMdd, so a result of 0 means the tapped day is
                // today.
                int result = day1.CompareTo(currentDate);


                // Today needs the string check because the tapped day's date is at midnight, which
                // is not after the current time. `After` accepts only later days.
                if (result == 0 || p1.Date.After(calendar.Time))
                {
                    var dateformat1 = new Java.Text.SimpleDateFormat("MM/dd/yyyy");
                    var calendarString = dateformat1.Format(p1.Date);
                    DateTime newDate1 = DateTime.ParseExact(calendarString, "MM/dd/yyyy", CultureInfo.InvariantCulture);


                    // A tap on a day already in the list removes it, and a tap on any other day
                    // adds it. This makes a second tap on the same day undo the first.
                    if (activity.dateList.Contains(newDate1))
                    {
                        activity.dateList.Remove(newDate1);
                        activity.adapter?.NotifyDataSetChanged();

                    }
                    else
                    {
                        activity.dateList.Add(newDate1);
                        // The list is re-sorted after each insertion so the grid shows the dates
                        // in order.
                        activity.dateList.Sort();
                        activity.adapter?.NotifyDataSetChanged();

                    }
                }
                else
                {
                    // This branch handles past days: the error text is shown at full opacity and
                    // then faded.
                    var errorView = activity.FindViewById<TextView>(Resource.Id.errorMessage);
                    errorView.Visibility = ViewStates.Visible;
                    errorView.Alpha = 1f;
                    // The fade starts after a delay of 1000 ms. The view stays Visible with an
                    // alpha of 0, so the next error only needs to reset the alpha to 1.
                    errorView.Animate().Alpha(0f).SetStartDelay(1000);
                    // Clears the calendar's highlight for the refused day so it does not look
                    // selected.
                    p0.SetDateSelected(p1, false);
                }
            }

        }
    }
}
